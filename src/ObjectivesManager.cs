/*
 * Drives a chain of objectives sets. On Awake it initializes every objective, restores the active
 * set index and per-level progress from PlayerPrefs, and binds the active set to its objectives.
 * During play UpdateCurrentObjectives polls the set and grants its reward once. If the set is
 * already fully completed at Awake, the index moves one step forward and is saved.
 */
using UnityEngine;

[System.Serializable]
public class ObjectivesManager : MonoBehaviour
{
	private StatsManager statsManager;
	public GameStateManager gameStateManager;
	public Objective[] objectives;
	public ObjectivesSet[] objectivesSets;
	public int currentObjectivesSet;
	
	/// <summary>
	/// Keeps the reward to one grant per component lifetime, even though the set keeps reporting
	/// completed on every later poll.
	/// </summary>
	private bool statsUpdated = false;
	
	public virtual void Awake()
	{
		statsManager = gameStateManager.statsManager;
		
		for (int i = 0; i < objectives.Length; i++)
		{
			objectives[i].AwakeMe(statsManager);
		}
		
		// Must follow AwakeMe, which allocates the arrays Load fills, and precede the set's
		// AwakeMe, which reads the loaded index.
		Load();
		
		objectivesSets[currentObjectivesSet].AwakeMe(objectives);
		statsManager.Awake();
		statsManager.overallStats.SetTotalObjectivesSets(objectivesSets.Length);
		
		// Advances only when all three objectives are done and a next set exists, e.g. with 4 sets
		// index 3 stays; at most one step per Awake.
		if (objectivesSets[currentObjectivesSet].GetObjective1().GetIsCompleted()
		 && objectivesSets[currentObjectivesSet].GetObjective2().GetIsCompleted()
		 && objectivesSets[currentObjectivesSet].GetObjective3().GetIsCompleted()
		 && objectivesSets.Length > (currentObjectivesSet+1))
		{
			currentObjectivesSet++;
			objectivesSets[currentObjectivesSet].AwakeMe(objectives);
			
			Save();
		}
	}
	
	public virtual void Update()
	{
	}

	public virtual void UpdateCurrentObjectives()
	{
		bool completed = objectivesSets[currentObjectivesSet].UpdateSet();
		
		if (completed && !statsUpdated)
		{
			// Keeps the completed-sets counter from exceeding the number of sets.
			if (gameStateManager.statsManager.overallStats.GetObjectivesSets() < objectivesSets.Length)
			{
				gameStateManager.statsManager.overallStats.AddObjectivesSets();
				gameStateManager.statsManager.overallStats.AddMyCredits(objectivesSets[currentObjectivesSet].GetReward());
				
				statsUpdated = true;
			}
		}
	}
	
	public virtual bool IsLastSet()
	{
		// True at or past the last index, e.g. with 5 sets an index of 4 returns true.
		return currentObjectivesSet < objectivesSets.Length-1 ? false : true;
	}

	public virtual void Save()
	{
		PlayerPrefs.SetInt("currentObjectivesSet", currentObjectivesSet);
		
		for (int i = 0; i < objectives.Length; i++)
		{
			objectives[i].SaveForAllLevels();
		}
	}
	
	public virtual void Load()
	{
		// A missing key reads as 0, so a fresh profile starts at the first set.
		currentObjectivesSet = PlayerPrefs.GetInt("currentObjectivesSet");
		
		for (int i = 0; i < objectives.Length; i++)
		{
			objectives[i].LoadForAllLevels();
		}
	}
	
	public virtual void Clear()
	{
		PlayerPrefs.SetInt("currentObjectivesSet", 0);
		
		for (int i = 0; i < objectives.Length; i++)
		{
			objectives[i].ClearForAllLevels();
		}
		
		// Reloads so in-memory objectives and the index match the cleared keys.
		Load();
	}
}
