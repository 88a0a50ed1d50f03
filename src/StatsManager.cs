using System;
using UnityEngine;

[System.Serializable]
public class StatsManager : MonoBehaviour {
	public SingleRaceStats raceStats;
	public OverallGameStats overallStats;

	public virtual void  Awake (){
		// Overall stats are awakened first because race stats are handed them.
		overallStats.AwakeMe();
		raceStats.AwakeMe(overallStats);
	}
	
	public virtual void  Update (){
		raceStats.UpdateMe();
		overallStats.UpdateMe();
	}
}
