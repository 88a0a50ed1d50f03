/*
 * Unity GUI component whose OnGUI checks whether an assigned game state manager reports endgame.
 */
using UnityEngine;

public class TwoDeGUIController : MonoBehaviour {
	public GameStateManager gameStateManager;
	
	private float alpha;
	
	public virtual void Update(){
	}
	public virtual void OnGUI(){
		if (gameStateManager && gameStateManager.GetGameState() == GameStates.endgame){
		}
	}
}
