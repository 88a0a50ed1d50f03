using UnityEngine;

[System.Serializable]
public class AccelerometerMovement : MonoBehaviour {
	
	//this script returns accelerometer values ONLY - you dont need to modify it
	
	public float accel_y_zero=0;
	public float sensitiveness=1;
	
	public float AccelerometerUpdateInterval=1.0f/60f; //this is default adjustment
	public float LowPassKernelWidthInSeconds=1.0f;
	
	private float accel=0;
	
	private float LowPassFilterFactor;
	
	private Vector3 lowPassValue = Vector3.zero;
	
	private cs_ExternalManager csScript; //this script stores all info about flipped/unflipped accelerometer
	
	public virtual void Awake () {
		
		csScript=GetComponent(typeof(cs_ExternalManager)) as cs_ExternalManager;
		
		//filters
		lowPassValue=Input.acceleration;
		// With the defaults, (1/60)/1 gives about 0.0167, so each call moves the filtered value
		// roughly 1.7% of the way toward the raw reading.
		LowPassFilterFactor=AccelerometerUpdateInterval/LowPassKernelWidthInSeconds;
	}
	
	public virtual float GetAccelerometerInput () {
	
		float prevAccel=accel;
		
		accel=-LowPassFilterAccelerometer().y*sensitiveness+accel_y_zero;
	
		if(accel>1)
		{
			accel=1;
		}
		
		if(accel< - 1)
		{
			accel=-1;
		}
		
		
		// Clamping happens before the flip, so the returned value stays within -1 to 1 either way.
		int flipped=csScript.checkFlipped();
		if(flipped==-1)
		{
			accel*=(-1);
		}
		
		return accel;
		
	}
	
	
	public virtual Vector3 LowPassFilterAccelerometer () {
		
		lowPassValue=Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		return lowPassValue;
	}
	
}
