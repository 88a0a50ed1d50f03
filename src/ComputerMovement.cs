/*
 * Turns keyboard axes into craft control: horizontal gives steering, while vertical up and down
 * request dash and slow motion from the special states manager.
 */
using UnityEngine;

[System.Serializable]
public class ComputerMovement : MonoBehaviour {
	
	//this script returns keyboard values ONLY - you dont need to modify it
	
	public SpecialStatesManager specialStatesManager;	
	
	private bool dashButtonWasPressed=false;
	private bool slomoButtonWasPressed=false;
	
	public virtual float GetStandardInput () {
		
		return Input.GetAxis("Horizontal");
	
	}
	
	/// <summary>
	/// A true request repeats every frame the axis is held; the pressed flag makes sure only one
	/// false request is sent, on the first frame after release.
	/// </summary>
	public virtual void ApplyBoostControls () {
		
		if(Input.GetAxisRaw("Vertical")>0)
		{
			
			specialStatesManager.DashSwitchTry(true);
			dashButtonWasPressed=true;
			
		}
		
		if(!(Input.GetAxisRaw("Vertical")>0) && dashButtonWasPressed)
		{
			
			specialStatesManager.DashSwitchTry(false);
			dashButtonWasPressed=false;
			
	
		}
		
		
		
		if(Input.GetAxisRaw("Vertical")<0)
		{
			
			specialStatesManager.SlomoSwitchTry(true);
			slomoButtonWasPressed=true;
			
		}
		
		if(!(Input.GetAxisRaw("Vertical")<0) && slomoButtonWasPressed)
		{
			
			specialStatesManager.SlomoSwitchTry(false);
			slomoButtonWasPressed=false;
			
		}
		
		
	}

}
