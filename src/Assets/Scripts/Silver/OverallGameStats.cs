/*
 * Keeps lifetime player statistics and persists them in PlayerPrefs, one key per field. AwakeMe
 * loads them once. Other code, such as the per-race stats, adds to them through the Add and TrySet
 * methods. UpdateMe writes everything once each time the game enters the end or pause state.
 * ClearStats zeroes the stored values and reloads them so memory and storage agree.
 */
using UnityEngine;



[System.Serializable]
public class OverallGameStats
{

    private int freeKions;
	public GameStateManager gameStateManager;
	public SideCaptionsController sideCaptionsController;
    /// <summary>
    /// Set after a save so UpdateMe writes only once per end or pause; cleared when play resumes.
    /// </summary>
    private bool wasSaved;
    /// <summary>
    /// While true, a new high score shows no caption.
    /// </summary>
    private bool hiScoreInfoWasShown;
    private bool wasAwaken;
    private int sumScore;
    private int hiScore;
    private int energyCells;
    /// <summary>
    /// Highest race top speed, already scaled and rounded by SingleRaceStats.
    /// </summary>
    private float maxSpeedMultiplied;
    private int barriers;
    private int craftCrashes;
    private float minutesInDash;
    private float minutesInSlomo;
    private int objectivesSets;
    /// <summary>
    /// Denominator for GetObjectivesProgress; set from outside and saved like the other fields.
    /// </summary>
    private int totalObjectivesSets;
    private int myCredits;
    private float playHours;
    private float shouldersMinutes;
    private float craftRepairs;
    private int upgradesCount;
	
	/// <summary>
	/// The body runs only once per instance, even if AwakeMe is called again.
	/// </summary>
	public virtual void AwakeMe()
	{
        if (!wasAwaken)
        {
            LoadStats();
            // A nonzero freeKions replaces the loaded credits.
            if (freeKions != 0) myCredits = freeKions;
            // With no stored high score, the first record raises no caption; the caption appears
            // only when an earlier record is beaten.
            if (hiScore == 0) hiScoreInfoWasShown = true;
            wasAwaken = true;
        }
    }
	
	public virtual void UpdateMe()
	{
        // Saving on pause as well as at the end writes stats to storage even when a run is never
        // finished.
        if (gameStateManager.GetGameState() == GameStates.endgame || gameStateManager.GetGameState() == GameStates.pause)
        {
            if (!wasSaved)
            {
                SaveStats();
                wasSaved = true;
            }
        }
        else
        {
            // Re-arms saving once the game leaves the end and pause states.
            if (gameStateManager.GetGameState() != GameStates.endgame && gameStateManager.GetGameState() != GameStates.pause && wasSaved)
            {
                wasSaved = false;
            }
        }
	}
	
	/// <summary>
	/// PlayerPrefs returns 0 for missing keys, so a first run starts with every statistic at zero.
	/// </summary>
	public virtual void LoadStats()
	{
		sumScore = PlayerPrefs.GetInt("sumScore");
		hiScore = PlayerPrefs.GetInt("hiScore");
		energyCells = PlayerPrefs.GetInt("energyCells");
		maxSpeedMultiplied = PlayerPrefs.GetFloat("maxSpeedMultiplied");
		barriers = PlayerPrefs.GetInt("barriers");
		craftCrashes = PlayerPrefs.GetInt("craftCrashes");
		minutesInDash = PlayerPrefs.GetFloat("minutesInDash");
		minutesInSlomo = PlayerPrefs.GetFloat("minutesInSlomo");
        objectivesSets = PlayerPrefs.GetInt("objectivesSets");
        totalObjectivesSets = PlayerPrefs.GetInt("totalObjectivesSets");
        myCredits = PlayerPrefs.GetInt("myCredits");
        playHours = PlayerPrefs.GetFloat("playHours");
        shouldersMinutes = PlayerPrefs.GetFloat("shouldersMinutes");
        // craftRepairs is a float held under an int key, so it loads as a whole number.
        craftRepairs = PlayerPrefs.GetInt("craftRepairs");
        upgradesCount = PlayerPrefs.GetInt("upgradesCount");
    }
	
	public virtual void SaveStats()
	{
		PlayerPrefs.SetInt("sumScore", sumScore);
		PlayerPrefs.SetInt("hiScore", hiScore);
		PlayerPrefs.SetInt("energyCells", energyCells);
		PlayerPrefs.SetFloat("maxSpeedMultiplied", maxSpeedMultiplied);
		PlayerPrefs.SetInt("barriers", barriers);
		PlayerPrefs.SetInt("craftCrashes", craftCrashes);
		PlayerPrefs.SetFloat("minutesInDash", minutesInDash);
		PlayerPrefs.SetFloat("minutesInSlomo", minutesInSlomo);
        PlayerPrefs.SetInt("objectivesSets", objectivesSets);
        PlayerPrefs.SetInt("totalObjectivesSets", totalObjectivesSets);
        PlayerPrefs.SetInt("myCredits", myCredits);
        PlayerPrefs.SetFloat("playHours", playHours);
        PlayerPrefs.SetFloat("shouldersMinutes", shouldersMinutes);
        // The cast drops any fraction; AddCraftRepairs adds only whole numbers, so the value stays
        // whole.
        PlayerPrefs.SetInt("craftRepairs", (int) craftRepairs);
        PlayerPrefs.SetInt("upgradesCount", upgradesCount);
    }
	
	/// <summary>
	/// Writes zeros under every key and then reloads, so the fields become zero too. wasAwaken,
	/// wasSaved and the caption flag keep their values.
	/// </summary>
	public virtual void ClearStats()
	{
		PlayerPrefs.SetInt("sumScore", 0);
		PlayerPrefs.SetInt("hiScore", 0);
		PlayerPrefs.SetInt("energyCells", 0);
		PlayerPrefs.SetFloat("maxSpeedMultiplied", 0);
		PlayerPrefs.SetInt("barriers", 0);
		PlayerPrefs.SetInt("craftCrashes", 0);
		PlayerPrefs.SetFloat("minutesInDash", 0);
		PlayerPrefs.SetFloat("minutesInSlomo", 0);
        PlayerPrefs.SetInt("objectivesSets", 0);
        PlayerPrefs.SetInt("totalObjectivesSets", 0);
        PlayerPrefs.SetInt("myCredits", 0);
        PlayerPrefs.SetFloat("playHours", 0);
        PlayerPrefs.SetFloat("shouldersMinutes", 0);
        PlayerPrefs.SetInt("craftRepairs", 0);
        PlayerPrefs.SetInt("upgradesCount", 0);
        LoadStats();
	}
	
	public virtual void AddSumScore(int _s)
	{
		sumScore += _s;
	}
	
	public virtual int GetSumScore()
	{
		return sumScore;
	}
	
	/// <summary>
	/// Only a strictly greater score replaces the record and returns true; an equal score returns
	/// false. The caption appears at most once per instance.
	/// </summary>
	public virtual bool TrySetHiScore(int _s)
	{
		if ((_s > hiScore))
		{
			hiScore = _s;
            if (!hiScoreInfoWasShown && sideCaptionsController)
            {
                sideCaptionsController.SetCaption("hiscore", 5);
                hiScoreInfoWasShown = true;
            }
            return true;
		}
		return false;
	}
	
	public virtual int GetHiScore()
	{
		return hiScore;
	}
	
	public virtual int GetEnergyCells()
	{
		return energyCells;
	}
	
	public virtual void AddEnergyCells(int _e)
	{
		energyCells += _e;
	}
	
	public virtual float GetMaxSpeedMultiplied()
	{
		return maxSpeedMultiplied;
	}
	
	/// <summary>
	/// Keeps the largest value seen; SingleRaceStats passes its scaled, rounded race maximum.
	/// </summary>
	public virtual void TrySetMaxSpeedMultiplied(float _s)
	{
		if ((_s > maxSpeedMultiplied))
		{
			maxSpeedMultiplied = _s;
		}
	}
	
	public virtual int GetBarriers()
	{
		return barriers;
	}
	
	public virtual void AddBarriers(int _b)
	{
		barriers += _b;
	}
	
	public virtual int GetCraftCrashes()
	{
		return craftCrashes;
	}
	
	public virtual void AddCraftCrashes(int _c)
	{
		craftCrashes += _c;
	}
	
	public virtual void AddCraftCrashes()
	{
		AddCraftCrashes(1);
	}

	public virtual float GetMinutesInSlomo()
	{
		return minutesInSlomo;
	}
	
	public virtual void AddMinutesInSlomo(float _m)
	{
		minutesInSlomo += _m;
	}
	
	public virtual float GetMinutesInDash()
	{
		return minutesInDash;
	}
	
	public virtual void AddMinutesInDash(float _m)
	{
		minutesInDash += _m;
	}

    public virtual int GetObjectivesSets()
	{
		return objectivesSets;
	}
	
	public virtual void AddObjectivesSets(int _o)
	{
		objectivesSets += _o;
	}
	
	public virtual void AddObjectivesSets()
	{
		AddObjectivesSets(1);
	}
	
	public virtual void SetTotalObjectivesSets(int _t)
	{
		totalObjectivesSets = _t;
	}
	
	/// <summary>
	/// Percentage of objective sets done, rounded: 1 of 3 gives 33. Either count at zero returns 0,
	/// which also avoids dividing by zero.
	/// </summary>
	public virtual float GetObjectivesProgress()
	{
        return (totalObjectivesSets != 0 && objectivesSets != 0) ? (Mathf.Round((100f * objectivesSets) / totalObjectivesSets)) : 0;
	}

	public virtual int GetMyCredits()
	{
		return myCredits;
	}
	
	/// <summary>
	/// Overwrites the value instead of accumulating it; AddMyCredits goes through here.
	/// </summary>
	public virtual void SetMyCredits(int _c)
	{
		myCredits = _c;
	}
	
	public virtual void AddMyCredits(int _c)
	{
		SetMyCredits(myCredits + _c);
	}
	
	public virtual float GetPlayHours()
	{
		return playHours;
	}
	
	/// <summary>
	/// Hours, fed each frame by SingleRaceStats as seconds / 3600.
	/// </summary>
	public virtual void AddPlayHours(float _h)
	{
		playHours += _h;
	}
	
	public virtual float GetShouldersMinutes()
	{
		return shouldersMinutes;
	}
	
	public virtual void AddShouldersMinutes(float _m)
	{
		shouldersMinutes += _m;
	}
	
	public virtual float GetCraftRepairs()
	{
		return craftRepairs;
	}
	
	public virtual void AddCraftRepairs(int _r)
	{
		craftRepairs += _r;
	}
	
	public virtual void AddCraftRepairs()
	{
		AddCraftRepairs(1);
	}
	
	public virtual int GetUpgradesCount()
	{
		return upgradesCount;
	}
	
	public virtual void AddUpgradesCount(int _u)
	{
		upgradesCount += _u;
	}
	
	public virtual void AddUpgradesCount()
	{
		AddUpgradesCount(1);
	}

}
