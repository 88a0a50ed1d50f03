/*
 * Tracks one progress goal that has several difficulty levels. It reads the current value from
 * race statistics and stores completion per level in PlayerPrefs. AwakeMe must run first, because
 * it allocates the per-level arrays and captures the stats source. Every per-level call goes
 * through currentLevel, which an objectives set assigns. UpdateCurrentValue samples the stat
 * chosen by id, marks the level completed when the value reaches goalValue, and saves at that
 * moment.
 */
using UnityEngine;

[System.Serializable]
public class Objective
{
	/// <summary>
	/// Captured in AwakeMe and read only by the parameterless UpdateCurrentValue.
	/// </summary>
	private SingleRaceStats raceStats;
	public int id;
	public string desc1;
	public string desc2;
	/// <summary>
	/// Sizes every per-level array, so goalValue needs at least this many entries and currentLevel
	/// must stay below it or indexing throws.
	/// </summary>
	public int levels = 3;
	public float[] goalValue;
	
	protected float[] currentValue;
	protected bool[] isCompleted;
	/// <summary>
	/// Holds the value recorded when a level was completed; it is shown instead of live stats from
	/// then on.
	/// </summary>
	private float[] completingValue;
	/// <summary>
	/// Zero-based index into all per-level arrays, assigned through SetCurrentLevel.
	/// </summary>
	private int currentLevel;
	
	public virtual void AwakeMe(StatsManager _statsManager)
	{
		raceStats = _statsManager.raceStats;
		// The arrays are recreated here, so calling AwakeMe again drops any loaded completion
		// state until LoadForAllLevels runs.
		currentValue = new float[levels];
		completingValue = new float[levels];
		isCompleted = new bool[levels];
		
		for (int i = 0; i < levels; i++)
		{
			isCompleted[i] = false;
		}
	}
	
	/// <summary>
	/// Stores a value supplied from outside; for an id without a case below, this stored value is
	/// what the parameterless overload compares with the goal.
	/// </summary>
	public virtual void UpdateCurrentValue(float val)
	{
		currentValue[currentLevel] = val;
	}
	
	public virtual void UpdateCurrentValue()
	{
		// A completed level is frozen: the else branch shows the completing value, so a later race
		// with lower stats cannot undo completion.
		if (!isCompleted[currentLevel])
		{
			switch (id)
			{
				case 0:
					currentValue[currentLevel] = raceStats.GetMaxSpeedMultiplied();
					break;
				case 1:
					currentValue[currentLevel] = raceStats.GetScore();
					break;	
				case 2:
					currentValue[currentLevel] = raceStats.GetEnergyCells();
					break;	
				case 3:
					// Divided by 60 so the goal is compared in those larger units, e.g. 150
					// becomes 2.5, which meets a goal of 2 but not 3.
					currentValue[currentLevel] = raceStats.GetTime() / 60;
					break;	
				case 4:
					// Rounded, so both the comparison and the progress text use whole numbers.
					currentValue[currentLevel] = Mathf.Round(raceStats.GetSecondsInDash());
					break;	
				case 5:
					currentValue[currentLevel] = Mathf.Round(raceStats.GetSecondsInSlomo());
					break;
				case 6:
					currentValue[currentLevel] = raceStats.GetBarriersInDash();
					break;
				case 7:
					currentValue[currentLevel] = raceStats.GetGoodBarriers();
					break;
				case 8:
					currentValue[currentLevel] = raceStats.GetEvilBarriers();
					break;
				case 9:
					currentValue[currentLevel] = raceStats.GetDashCount();
					break;
				case 10:
					currentValue[currentLevel] = raceStats.GetSlomoCount();
					break;
				case 11:
					currentValue[currentLevel] = raceStats.GetNearMissCount();
					break;
				case 12:
					currentValue[currentLevel] = raceStats.GetEnergyCellsFocusMax();
					break;
				case 13:
					currentValue[currentLevel] = raceStats.GetGoodBarriersInRowMax();
					break;
				// Ids outside 0 to 13 keep whatever currentValue already holds, such as a value
				// set through the float overload.
				default:
					break;
			}
			
			// The comparison is inclusive, so reaching the goal exactly completes the level.
			if (currentValue[currentLevel] >= goalValue[currentLevel])
			{
				isCompleted[currentLevel] = true;
				completingValue[currentLevel] = currentValue[currentLevel];
				
				// Saves at the moment of completion, so the result persists without any later Save
				// call.
				SaveForLevel();
			}
			else
			{
				isCompleted[currentLevel] = false;
			}
		}
		else
		{
			currentValue[currentLevel] = completingValue[currentLevel];
		}
	}
	
	/// <summary>
	/// Keys combine id and level, e.g. id 2 at level 1 gives "objective2_lvl1.isCompleted" and
	/// "objective2_lvl1.completingValue"; completion is stored as 1 or 0.
	/// </summary>
	public virtual void SaveForLevel(int lvl)
	{
		if (isCompleted[lvl])
			PlayerPrefs.SetInt("objective" + id + "_lvl" + lvl + ".isCompleted", 1);
		else 
			PlayerPrefs.SetInt("objective" + id + "_lvl" + lvl + ".isCompleted", 0);
		
		PlayerPrefs.SetFloat("objective" + id + "_lvl" + lvl + ".completingValue", completingValue[lvl]);
	}
	
	public virtual void SaveForLevel()
	{
		SaveForLevel(currentLevel);
	}
	
	public virtual void SaveForAllLevels()
	{
		for (int i = 0; i < levels; i++)
		{
			SaveForLevel(i);
		}
	}
	
	public virtual void LoadForLevel(int lvl)
	{
		// PlayerPrefs returns 0 for a missing key, so a level that was never saved loads as not
		// completed with a completing value of 0.
		int completed = PlayerPrefs.GetInt("objective" + id + "_lvl" + lvl + ".isCompleted");
		
		if (completed > 0)
			isCompleted[lvl] = true;
		else
			isCompleted[lvl] = false;
		
		completingValue[lvl] = PlayerPrefs.GetFloat("objective" + id + "_lvl" + lvl + ".completingValue");
	}
	
	public virtual void LoadForLevel()
	{
		LoadForLevel(currentLevel);
	}
	
	public virtual void LoadForAllLevels()
	{
		for (int i = 0; i < levels; i++)
		{
			LoadForLevel(i);
		}
	}
	
	public virtual void ClearForLevel(int lvl)
	{
		PlayerPrefs.SetInt("objective" + id + "_lvl" + lvl + ".isCompleted", 0);
		PlayerPrefs.SetFloat("objective" + id + "_lvl" + lvl + ".completingValue", 0);
		// Reloads after writing zeros so the in-memory flags and values match storage;
		// currentValue is left unchanged.
		LoadForLevel(lvl);
	}
	
	public virtual void ClearForLevel()
	{
		ClearForLevel(currentLevel);
	}
	
	public virtual void ClearForAllLevels()
	{
		for (int i = 0; i < levels; i++)
		{
			ClearForLevel(i);
		}
	}
	
	
	public virtual string GetWholeDesc()
	{
		// With a goal of 50 this yields desc1 + " 50 " + desc2.
		return desc1 + " " + goalValue[currentLevel] + " " + desc2;
	}
	
	public virtual string GetFormatProgress()
	{
		// Id 3 holds time divided by 60, so it is multiplied back for Helpers.GetFormatTime and
		// the goal gets ":00" appended, e.g. ".../3:00"; other ids show "current/goal".
		if (id == 3)
			return (Helpers.GetFormatTime((currentValue[currentLevel] * 60))) + "/" + goalValue[currentLevel] + ":00";
		else
			return currentValue[currentLevel] + "/" + goalValue[currentLevel];
	}
	
	public virtual int GetCurrentLevel()
	{
		return currentLevel;
	}
	
	public virtual void SetCurrentLevel(int _l)
	{
		// Not range-checked; a value at or beyond levels makes the next per-level call throw.
		currentLevel = _l;
	}
	
	public virtual bool GetIsCompleted(int level)
	{
		return isCompleted[level];
	}
	
	public virtual bool GetIsCompleted()
	{
		return GetIsCompleted(currentLevel);
	}
	
	public virtual void SetIsCompleted(int level, bool isC)
	{
		isCompleted[level] = isC;
	}
	
	public virtual void SetIsCompleted(bool isC)
	{
		SetIsCompleted(currentLevel, isC);
	}
	
	public virtual float GetCompletingValue(int level)
	{
		return completingValue[level];
	}
	
	public virtual float GetCompletingValue()
	{
		return GetCompletingValue(currentLevel);
	}
	
	public virtual void SetCompletingValue(int level, float val)
	{
		completingValue[level] = val;
	}
	
	public virtual void SetCompletingValue(float val)
	{
		SetCompletingValue(currentLevel, val);
	}
}
