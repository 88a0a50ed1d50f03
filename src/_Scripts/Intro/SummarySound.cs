/*
 * Once the panel animator reports present, calls hideBan1 and showBan2 a single time, if
 * externalManagerIngame is assigned. After soundDelay seconds of presence, plays sound 23 once.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SummarySound : MonoBehaviour {
	
	public float soundDelay;
	
	private MusicPlayer musicPlayer;
	
	private UIPanelAnimator myPanelAnimator;
	
	private bool wasSoundPlayed;
	
	private bool wasBannerHidden;
	
	private float delayCounter;
	
	public ExternalManagerIngame externalManagerIngame;
	
	public SummarySound() {
		soundDelay = 1;
	}
	
	public void Start () 
	{		
		if(GameObject.Find("MusicPlayer")) musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));		
		
		myPanelAnimator = (UIPanelAnimator)GetComponent(typeof(UIPanelAnimator));
	}
	
	public void Update () 
	{		
		if(myPanelAnimator.IsPresent() && !wasSoundPlayed)
			delayCounter = delayCounter + Time.deltaTime;
		
		if(myPanelAnimator.IsPresent() && !wasBannerHidden) {
			wasBannerHidden = true;
			if(externalManagerIngame) {
				externalManagerIngame.hideBan1();
				externalManagerIngame.showBan2();
			}
		}
		
		// After the sound plays, the counter is reset and no longer grows, so this runs once as
		// long as soundDelay is above zero.
		if(delayCounter >= soundDelay) {
			delayCounter = 0;
			wasSoundPlayed = true;
			// Looks up the music player again in case it did not exist at Start.
			if(!musicPlayer && GameObject.Find("MusicPlayer"))
				musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
			
			
			if(musicPlayer) musicPlayer.PlaySound(23);
		}
	}
	
}
