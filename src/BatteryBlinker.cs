using UnityEngine;

[System.Serializable]
public class BatteryBlinker : MonoBehaviour {
	
//*****************
//this script handles battery icon blinking at accelerometer control configuration button.
	
	// TRANSFORMS **************************************************************
	// batteryIcon		public				It's an image of battery
	
	// VARIABLES ***************************************************************
	// visibleTime		private				Visible battery icon (in sec)
	// invisibleTime	private				Invisible battery icon (in sec)
	// counter			local				Time tracker
    // blinkerToSynchronize public			Sync - have the same image as parameter

public Transform batteryIcon;
	
public BatteryBlinker blinkerToSynchronize;
	
private float visibleTime=0.6f;
private float invisibleTime=0.2f;
private float counter=0; //synonim for timer
	
private TriDeButton myButton;
	
public virtual void Awake () {
		
	myButton=GetComponent (typeof (TriDeButton)) as TriDeButton;
		
}

/// <summary>
/// The counter only advances while the button is inactive and is not reset on leaving that state.
/// </summary>
public virtual void Update () {
		
	if( myButton.GetButtonState() == ButtonStates.inactive)
	{
		
		if(blinkerToSynchronize==null)
		{
			
			counter+=Time.deltaTime;
			
			// One cycle lasts 0.8 s: hidden for the first 0.2 s, then shown until 0.8 s, then
			// hidden again. At exactly 0.8 the first branch wins.
			if(counter>=invisibleTime  && counter<=(visibleTime+invisibleTime))
			{
				
				batteryIcon.gameObject.active=true;
				
			}else if(counter>=(visibleTime+invisibleTime))
			{
				
				batteryIcon.gameObject.active=false;
				counter=0;
			}
			
		
		}else{
			// Copies the other blinker's icon state, so both icons blink in step on its timing.
			batteryIcon.gameObject.active=blinkerToSynchronize.batteryIcon.gameObject.active;
		}
		

		
		
	}else{
		
		batteryIcon.gameObject.active=false;
		
	}
		
}
	
}
