/*
 * Counts statistics for a single race and forwards most increments to the lifetime
 * OverallGameStats passed to AwakeMe, which must be called before any forwarding method. Streaks,
 * focus counts, dash and slow motion counts and in-dash barriers stay local. Barriers, energy
 * cells, play time, mode time and top speed also go to the lifetime totals, converted to minutes
 * or hours where needed.
 */
using UnityEngine;


[System.Serializable]
public class SingleRaceStats
{
    /// <summary>
    /// Scale for reporting top speed: a raw maximum of 1.5 reads as Mathf.Round(1.5 * 90) = 135.
    /// </summary>
    public float speedMultiplier = 90;
    public GameStateManager gameStateManager;
    private OverallGameStats overallStats;
    private int score;
    private float speed;
    private float maxSpeed;
    private int barriers;
    private int goodBarriers;
    private int evilBarriers;
    private int energyCells;
    private float time;
    private float secondsInDash;
    private float secondsInSlomo;
    private int barriersInDash;
    private int evilBarriersInDash;
    private int dashCount;
    private int slomoCount;
    private int nearMissCount;
    private int energyCellsFocusCount;
    private int energyCellsFocusMax;
    private int goodBarriersInRowCount;
    private int goodBarriersInRowMax;
    private int creditsForOrbs;
	
	public virtual void AwakeMe(OverallGameStats _overallStats)
	{
		overallStats = _overallStats;
	}
	
	/// <summary>
	/// Race time runs only in play states. Each frame's seconds are also added to lifetime hours;
	/// 0.02 s adds about 0.0000056 h.
	/// </summary>
	public virtual void UpdateMe()
	{
        if (gameStateManager.GetGameState() != GameStates.startgame && gameStateManager.GetGameState() != GameStates.endgame && gameStateManager.GetGameState() != GameStates.pause && gameStateManager.GetGameState() != GameStates.menu)
        {
            time += Time.deltaTime;
            overallStats.AddPlayHours(Time.deltaTime / 3600f);
        }
    }
	
	public virtual int GetScore()
	{
		return score;
	}
	
	public virtual void SetScore(int _s)
	{
		score = _s;
	}
	
	public virtual void AddScore(int _s)
	{
		score += _s;
	}
	
	public virtual float GetSpeed()
	{
		return speed;
	}
	
	/// <summary>
	/// A new maximum goes straight to the lifetime stats in scaled, rounded form, and the lifetime
	/// side keeps it only if higher.
	/// </summary>
	public virtual void SetSpeed(float _s)
	{
		speed = _s;
		if ((speed > maxSpeed))
		{
			maxSpeed = speed;
			overallStats.TrySetMaxSpeedMultiplied(GetMaxSpeedMultiplied());
		}
	}
	
	public virtual float GetMaxSpeed()
	{
		return maxSpeed;
	}
	
	public virtual float GetMaxSpeedMultiplied()
	{
		return Mathf.Round(maxSpeed * speedMultiplier);
	}
	
	public virtual int GetGoodBarriers()
	{
		return goodBarriers;
	}
	
	/// <summary>
	/// A good barrier counts toward the total, the current streak and its best, and toward the dash
	/// count while dashing. The streak resets only through ResetGoodBarriersInRowCount, not here or
	/// in AddEvilBarriers.
	/// </summary>
	public virtual void AddGoodBarriers(int _b)
	{
		goodBarriers += _b;
        AddBarriers(_b);
        goodBarriersInRowCount += _b;
        if (goodBarriersInRowCount > goodBarriersInRowMax) goodBarriersInRowMax = goodBarriersInRowCount;
        if (gameStateManager.GetGameState() == GameStates.dash) AddBarriersInDash(_b);
    }
	
	public virtual int GetEvilBarriers()
	{
		return evilBarriers;
	}
	
	/// <summary>
	/// An evil barrier adds to the total and, while dashing, to both dash counters, but leaves the
	/// good streak untouched.
	/// </summary>
	public virtual void AddEvilBarriers(int _b)
	{
		evilBarriers += _b;
		AddBarriers(_b);
        if (gameStateManager.GetGameState() == GameStates.dash)
        {
            AddBarriersInDash(_b);
            AddEvilBarriersInDash(_b);
        }
    }
	
	public virtual int GetBarriers()
	{
		return barriers;
	}
	
	/// <summary>
	/// Both good and evil additions pass through here, so the lifetime barrier count includes both
	/// kinds.
	/// </summary>
	public virtual void AddBarriers(int _b)
	{
		barriers += _b;
		overallStats.AddBarriers(_b);
	}
	
	public virtual void AddEnergyCells(int _e)
	{
		energyCells += _e;
		overallStats.AddEnergyCells(_e);
	}
	
	public virtual int GetEnergyCells()
	{
		return energyCells;
	}
	
	public virtual float GetTime()
	{
		return time;
	}


    public virtual float GetSecondsInDash()
	{
		return secondsInDash;
	}
	
	public virtual void SetSecondsInDash(float _s)
	{
		secondsInDash = _s;
	}
	
	/// <summary>
	/// Lifetime stats keep minutes, so seconds are divided by 60: 3 seconds adds 0.05 minutes.
	/// SetSecondsInDash changes only the race value.
	/// </summary>
	public virtual void AddSecondsInDash(float _s)
	{
		secondsInDash += _s;
		overallStats.AddMinutesInDash(_s / 60);
	}
	
	public virtual float GetSecondsInSlomo()
	{
		return secondsInSlomo;
	}
	
	public virtual void SetSecondsInSlomo(float _s)
	{
		secondsInSlomo = _s;
	}
	
	/// <summary>
	/// Same conversion as AddSecondsInDash, feeding lifetime slow-motion minutes.
	/// </summary>
	public virtual void AddSecondsInSlomo(float _s)
	{
		secondsInSlomo += _s;
		overallStats.AddMinutesInSlomo(_s / 60);
	}
	
	public virtual int GetBarriersInDash()
	{
		return barriersInDash;
	}
	
	public virtual void SetBarriersInDash(int _g)
	{
		barriersInDash = _g;
	}
	
	public virtual void AddBarriersInDash(int _g)
	{
		barriersInDash += _g;
	}
	
	public virtual int GetEvilBarriersInDash()
	{
		return evilBarriersInDash;
	}
	
	public virtual void SetEvilBarriersInDash(int _g)
	{
		evilBarriersInDash = _g;
	}
	
	public virtual void AddEvilBarriersInDash(int _g)
	{
		evilBarriersInDash += _g;
	}
	
	public virtual int GetDashCount()
	{
		return dashCount;
	}
	
	public virtual void SetDashCount(int _d)
	{
		dashCount = _d;
	}
	
	public virtual void AddDashCount(int _d)
	{
		dashCount += _d;
	}
	
	public virtual int GetSlomoCount()
	{
		return slomoCount;
	}
	
	public virtual void SetSlomoCount(int _d)
	{
		slomoCount = _d;
	}
	
	public virtual void AddSlomoCount(int _d)
	{
		slomoCount += _d;
	}
	
	public virtual int GetNearMissCount()
	{
		return nearMissCount;
	}
	
	public virtual void SetNearMissCount(int _d)
	{
		nearMissCount = _d;
	}
	
	public virtual void AddNearMissCount(int _d)
	{
		nearMissCount += _d;
	}
	
	/// <summary>
	/// Tracks the best focus count reached; lowering the count keeps the maximum.
	/// </summary>
	public virtual void SetEnergyCellsFocusCount(int _e)
	{
		energyCellsFocusCount = _e;
		if (energyCellsFocusCount > energyCellsFocusMax) energyCellsFocusMax = energyCellsFocusCount;
	}
	
	public virtual void AddEnergyCellsFocusCount(int _e)
	{
        SetEnergyCellsFocusCount(energyCellsFocusCount + _e);
    }
	
	public virtual int GetEnergyCellsFocusMax()
	{
		return energyCellsFocusMax;
	}
	
	/// <summary>
	/// Clears the current streak only; the best streak stays.
	/// </summary>
	public virtual void ResetGoodBarriersInRowCount()
	{
		goodBarriersInRowCount = 0;
	}
	
	public virtual int GetGoodBarriersInRowMax()
	{
		return goodBarriersInRowMax;
	}
	
	public virtual int GetCreditsForOrbs()
	{
		return creditsForOrbs;
	}
	
	public virtual void SetCreditsForOrbs(int _c)
	{
		creditsForOrbs = _c;
	}
	
	/// <summary>
	/// Goes through SetCreditsForOrbs; nothing is forwarded to lifetime credits here.
	/// </summary>
	public virtual void AddCreditsForOrbs(int _c)
	{
		SetCreditsForOrbs(creditsForOrbs + _c);
	}

}
