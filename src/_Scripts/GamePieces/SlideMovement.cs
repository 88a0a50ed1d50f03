/*
 * Returns the slide controller's smoothed scaledOutput as movement input.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SlideMovement : MonoBehaviour {
	
	public SlideController slideController;
	
	public float GetSlideInput () {
		return slideController.scaledOutput;
	}
	
}
