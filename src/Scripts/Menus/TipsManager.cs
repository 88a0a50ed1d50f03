/*
 * Fills the text mesh with a tip on wake: a random tip in the menu state, with its index saved to
 * player prefs, otherwise the tip saved last, so the same tip shows again outside the menu.
 */
using UnityEngine;

[System.Serializable]
public class TipsManager : MonoBehaviour {
	public string[] tips;
	public TextMesh tipsText;
	public MainMenuManager mainMenuManager;
	private GameStateManager gameStateManager;

	public virtual void Awake () {
		gameStateManager = (GameStateManager) GameObject.Find("GameManager").GetComponent(typeof(GameStateManager));
		if (mainMenuManager) {
			mainMenuManager.Awake();
		}
		if (gameStateManager.GetGameState() == GameStates.menu) {
			tipsText.text = this.GetRandomTip();
		}
		else {
			tipsText.text = this.GetLastTip();
		}
	}
	public virtual void Update () {
	}
	public virtual string GetRandomTip () {
		// The integer overload excludes the upper bound, so the index runs from 0 to tips.Length -
		// 1.
		int index = Random.Range(0, tips.Length);
		PlayerPrefs.SetInt("lastTipIndex", index);
		return tips[index];
	}
	public virtual string GetLastTip () {
		// With no saved index, GetInt returns 0 and the first tip is shown.
		int index = PlayerPrefs.GetInt("lastTipIndex");
		return tips[index];
	}
	public virtual void Main () {
	}
}
