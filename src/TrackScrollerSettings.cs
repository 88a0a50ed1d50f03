using UnityEngine;

/// <summary>
/// TrackScroller reads this multiplier only in its Awake, so later changes have no effect.
/// </summary>
[System.Serializable]
public class TrackScrollerSettings : MonoBehaviour {
	
	//this class' purpose is to store additional values relative to track scroller class. No need to modify it
	
	public float scrollSpeedMultiplier=1;
	
	public void Update()
	{
		
	}
	
	
	
}
