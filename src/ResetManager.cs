/*
 * Wipes saved progress when the reset confirmation fires. It clears stats, objectives, upgrades
 * and perks, plus settings and craft skins when assigned, then sets "alreadyPlayed" to 0. Its
 * collaborators are looked up on its own GameObject in Awake.
 */
using UnityEngine;

[System.Serializable]
public class ResetManager : MonoBehaviour
{	
	/// <summary>
	/// Not serialized, so these four always come from Awake's lookups.
	/// </summary>
	[System.NonSerialized]
	public OverallGameStats overallStats;
	[System.NonSerialized]
	public ObjectivesManager objectivesManager;
	[System.NonSerialized]
	public UpgradeManager upgradeManager;
	[System.NonSerialized]
	public PerksManager perksManager;
	public SettingsManager settingsManager;
	public CraftSkinManager craftSkinManager;
	
	public virtual void Awake()
	{
		overallStats = GetComponent<StatsManager>().overallStats;
		objectivesManager = GetComponent<ObjectivesManager>();
		upgradeManager = GetComponent<UpgradeManager>();
		perksManager = GetComponent<PerksManager>();
	}
	
	public virtual void OnButtonUp(string buttonID)
	{
		switch (buttonID)
		{
		case "reset_yes":
			overallStats.ClearStats();
			objectivesManager.Clear();
			upgradeManager.Clear();
			perksManager.Clear();
			
			// These two are inspector references and may be unassigned.
			if (settingsManager)
				settingsManager.Clear();
			
			if (craftSkinManager)
				craftSkinManager.Clear();
			
			PlayerPrefs.SetInt("alreadyPlayed", 0);
			break;
		}
	}
}
