/*
 * Turns screen touches into a smoothed horizontal input from -1 to 1 and toggles left and right
 * icons to show which side is pressed. All the work happens inside GetTouchInput, whose smoothing
 * advances by Time.deltaTime on each call.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TouchMovement : MonoBehaviour {
	
	public Transform iconLeftActive;
	public Transform iconLeftOver;
	
	public Transform iconRightActive;
	public Transform iconRightOver;
	
	public float marginTopPercent; //Percent of screen height from top that we should ignore (treat as zero).
	public float marginBottomPercent; //Percent of screen height from bottom that we should ignore (treat as zero).
	
	public float damping = 1f;
	
	private float currentInput;
	private float previousInput;
	private float touchInput;
	
	private float inputCounter;
	
	public void Awake () {
		iconLeftActive.gameObject.active = false;
		iconLeftOver.gameObject.active = false;
		
		iconRightActive.gameObject.active = false;
		iconRightOver.gameObject.active = false;
	}
	
	public float GetTouchInput () {
		
		var oldTouchInput = touchInput;
		
		// Scans from the last touch down; the first began, moved or stationary touch inside the
		// vertical band wins, and each skipped touch resets touchInput to 0.
		for(var i = Input.touchCount - 1; i >= 0; i = i - 1) {
			if((Input.GetTouch(i).phase == TouchPhase.Began) || (Input.GetTouch(i).phase == TouchPhase.Moved) || (Input.GetTouch(i).phase == TouchPhase.Stationary)) {
				var y = Input.GetTouch(i).position.y;
				
				// With a view 1000 pixels high and margins of 10 percent at the bottom and 20
				// percent at the top, only y between 100 and 800 counts.
				if((y > Camera.main.pixelHeight * (marginBottomPercent/100)) && (y < Camera.main.pixelHeight - Camera.main.pixelHeight * (marginTopPercent/100))) {
				touchInput = Input.GetTouch(i).position.x;
			
				// On a view 800 pixels wide, x 600 becomes (600 - 400) / 400 = 0.5.
				touchInput -= Camera.main.pixelWidth/2;
				touchInput /= Camera.main.pixelWidth/2;
				break;
				} else touchInput = 0;
				
			} else touchInput = 0;
		}
		
		if(Input.touchCount <= 0) {
			touchInput = 0;
		}
		
		if(oldTouchInput != touchInput) {
			previousInput = currentInput;
			inputCounter = 0;
		}
			
		// A changed target restarts the blend from the current value. Lerp clamps its factor, so
		// after 1/damping seconds the output equals the target and the blend resets.
		currentInput = Mathf.Lerp(previousInput, touchInput, inputCounter);
		inputCounter += Time.deltaTime * damping;
		
		if(currentInput == touchInput) {
			previousInput = currentInput;
			inputCounter = 0;
		}
		
		//icons handling
		
		if(touchInput < 0) {
			iconLeftActive.gameObject.active = false;
			iconLeftOver.gameObject.active = true;
			
			iconRightActive.gameObject.active = true;
			iconRightOver.gameObject.active = false;
		}
		else if(touchInput > 0) {
			iconLeftActive.gameObject.active = true;
			iconLeftOver.gameObject.active = false;
			
			iconRightActive.gameObject.active = false;
			iconRightOver.gameObject.active = true;
		}
		else {
			iconLeftActive.gameObject.active = true;
			iconLeftOver.gameObject.active = false;
			
			iconRightActive.gameObject.active = true;
			iconRightOver.gameObject.active = false;
		}
		
		return currentInput;
	}
	
}
