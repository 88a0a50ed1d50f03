/*
 * Turns drags over the object's collider into a value from -1 to 1. OnMouseDrag sets a clamped
 * target, and Update eases scaledOutput toward it, or toward 0 after release, then slides the
 * stick along its local x. The whole object is disabled unless the slide control scheme is chosen.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SlideController : MonoBehaviour {
	
	public SettingsManager settingsManager;
	
	public Transform stick;
	
	public float roughOutput;
	public float scaledOutput;	
	
	public float springDamping = 1f;
	
	private float realWidth;
	private float pixelWidth;
	
	private bool isDragged;
	
	private float internalScaledOutput; //this is used to correctly scale external movement
	private bool touchEnabled = false;
	
	private int myTouch = -1;
	
	public void Awake () {
		settingsManager.Awake();
		
		if(settingsManager.iControlsScheme == ControlSchemes.slide) {
			gameObject.SetActiveRecursively(true);
			
			CalculatePixelWidth();
		}
		else gameObject.SetActiveRecursively(false);
		
	}
	
	public void Update () {
		
		if(touchEnabled)
		if(Input.touchCount <= 0) {
			isDragged = false;
			myTouch = -1;
		}
		
		if(!isDragged) {
			// Both outputs decay toward 0 each frame by a fraction of deltaTime times
			// springDamping of the remaining distance.
			roughOutput = Mathf.Lerp(roughOutput, 0, Time.deltaTime * springDamping);
			scaledOutput = Mathf.Lerp(scaledOutput, 0, Time.deltaTime * springDamping);
		} else {
			scaledOutput = Mathf.Lerp(scaledOutput, internalScaledOutput, Time.deltaTime * springDamping);
		}
		
		// With a collider 2 units wide and scaledOutput 0.5, the stick sits at local x 2.5.
		var realInput = realWidth * 2.5f * scaledOutput;
		var stickPosition = stick.localPosition;
		stickPosition.x = realInput;
		stick.localPosition = stickPosition;
		
	}
	
	public void OnMouseDrag () {
		isDragged = true;
		
		var deltaPosition = 0.0f;
		
		if(Input.touchCount > 0) {
			touchEnabled = true;
			if(myTouch == -1) {
				for(var i = 0; i < Input.touchCount; i++) {
					myTouch = i;
				}
			}
			
			deltaPosition = Input.GetTouch(myTouch).position.x - Camera.main.WorldToScreenPoint(transform.position).x;	
		}
		else deltaPosition = Input.mousePosition.x - Camera.main.WorldToScreenPoint(transform.position).x;
		
		// A pointer move of more than 60 pixels from the last accepted value in one drag event is
		// ignored.
		if(Mathf.Abs(deltaPosition - roughOutput) <= 60)
			roughOutput = deltaPosition;
		
		// For example, roughOutput 100 with pixelWidth 400 gives 0.5.
		internalScaledOutput = roughOutput * 2/pixelWidth;
		
		internalScaledOutput = Mathf.Clamp(internalScaledOutput, -1, 1);
	}
	
	public void OnMouseUp () {
		if(touchEnabled && myTouch >= 0 && myTouch < Input.touchCount)
		if(Input.GetTouch(myTouch).phase != TouchPhase.Ended) return;
		
		isDragged = false;
		myTouch = -1;
	}
	
	public void CalculatePixelWidth () {
		realWidth = collider.bounds.size.x;
		
		var center = transform.position;
			center.x += realWidth/2;
		
		pixelWidth = Camera.main.WorldToScreenPoint(center).x;
	}
	
}
