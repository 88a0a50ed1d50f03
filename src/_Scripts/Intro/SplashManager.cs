/*
 * When a SplashBlocker object exists, switches the PanelFader off at once; otherwise switches it
 * on and plays the camera animation. After visibleTime seconds it fades out and crossfades the
 * camera, and it deactivates the object once the fader reports zero.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SplashManager : MonoBehaviour {
	
	public float visibleTime;
	
	public Texture aTexture;
	
	private PanelFader myFader;
	
	private float myCounter;
	
	public SplashManager() {
		visibleTime = 1.5f;
	}
	
	public void Start () {		
		myFader = (PanelFader)GetComponent(typeof(PanelFader));
		
		if(GameObject.Find("SplashBlocker")) myFader.SetOff();
		else {
			Camera.main.animation.Play("camera_superdefault");
			myFader.SetOn();
		}
	}
	
	public void Update () {		
		
		if(myFader.IsZero()) gameObject.active = false;
		else {
			if(!Camera.main.animation.IsPlaying("camera_superdefault")) Camera.main.animation.Play("camera_superdefault");
			
			myCounter += Time.deltaTime;		
			if(myCounter >= visibleTime) {
				myFader.FadeOut();
				// Resetting the counter keeps FadeOut from being called again every frame while
				// the fade runs.
				myCounter = 0;
				Camera.main.animation.CrossFade("menucamera_standard", 0.1f);
			}
		}
	}
	
	public void OnGUI () {
		if(!aTexture) UnityEngine.Debug.LogError("Assign a Texture in the inspector.");
	}
	
}
