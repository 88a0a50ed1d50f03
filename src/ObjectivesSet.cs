/*
 * Groups three objectives, each picked by id and given its own level, and reports whether all
 * three are completed. AwakeMe must run before UpdateSet or the getters, because it links the
 * objective instances.
 */
using UnityEngine;

[System.Serializable]
public class ObjectivesSet
{
	public int id1;
	public int id2;
	public int id3;
	public int lvl1;
	public int lvl2;
	public int lvl3;
	public int reward;
	
	private Objective objective1;
	private Objective objective2;
	private Objective objective3;
	private bool isSet1 = false;
	private bool isSet2 = false;
	private bool isSet3 = false;

	public virtual void AwakeMe(Objective[] objs)
	{
		// This only warns; with duplicate ids two slots share one Objective, and the later slot's
		// level assignment wins.
		if (id1 == id2 || id1 == id3 || id2 == id3)
			UnityEngine.Debug.LogWarning("All objectives in a set must have different ID");
		
		for (int i = 0; i < objs.Length; i++)
		{
			if (id1 == objs[i].id)
			{
				objective1 = objs[i];
				// Changes the shared Objective's level, so every later per-level call on that
				// objective uses this set's level.
				objective1.SetCurrentLevel(lvl1);
				isSet1 = true;
			}
				
			if (id2 == objs[i].id)
			{
				objective2 = objs[i];
				objective2.SetCurrentLevel(lvl2);
				isSet2 = true;
			}
				
			if (id3 == objs[i].id)
			{
				objective3 = objs[i];
				objective3.SetCurrentLevel(lvl3);
				isSet3 = true;
			}
		}
		
		// This only warns; an unmatched slot stays null until a later match.
		if (!isSet1 || !isSet2 || !isSet3)
			UnityEngine.Debug.LogWarning("One of the IDs for objectives set is invalid");
	}

	public virtual Objective GetObjective1()
	{
		return objective1;
	}
	
	public virtual Objective GetObjective2()
	{
		return objective2;
	}
	
	public virtual Objective GetObjective3()
	{
		return objective3;
	}
	
	public virtual int GetReward()
	{
		return reward;
	}
	
	public virtual bool UpdateSet()
	{
		// All three are refreshed before the check, so the result reflects current race stats.
		objective1.UpdateCurrentValue();
		objective2.UpdateCurrentValue();
		objective3.UpdateCurrentValue();
		
		if (objective1.GetIsCompleted() 
		 && objective2.GetIsCompleted() 
		 && objective3.GetIsCompleted())
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
}
