/*
 * Places spawned items in a weaving zigzag across the track. The static fields are shared by every
 * instance, so consecutive spawns continue one path. Death and deactivation also disable any
 * MagnetMovement.
 */
using UnityEngine;

[RequireComponent(typeof(MoveAlongTrack))]

public class ShredBirthController : BastardBirthController {

	//DECLARATIONS
	private static float prevHorizontalOffset = 0;
	private static bool toRight = true;
	private static int lastDirChange = 0;

	public override void Awake()
	{
		base.Awake();
	}
	
	public override void DecideHorizOffset(float trackWidth)
	{
		float currentHO;
		if(toRight)
		{
			// Each step moves 0.3 to 0.5 units away from the previous offset, in the current
			// direction.
			currentHO = Random.Range(prevHorizontalOffset + 0.3f, prevHorizontalOffset + 0.5f);
		}
		else
		{
			currentHO = Random.Range(prevHorizontalOffset - 0.5f, prevHorizontalOffset - 0.3f);
		}
		
		// Random.Range(1,12) yields 1 to 11, so a flip has about a 1-in-11 chance. It is allowed
		// only after at least three spawns since the last flip.
		if(Random.Range(1,12) == 4 && lastDirChange >= 3) 
		{
			toRight = !toRight;
			lastDirChange = 0;
		}
		else lastDirChange ++;
		
		// Runs after the random flip and overrides it. With trackWidth 10, an offset below -4
		// forces the next steps rightward. The current offset itself is not clamped.
		if(currentHO < -trackWidth/2 + 1) toRight = true;
		else if(currentHO > trackWidth/2 - 1) toRight = false;
		
		prevHorizontalOffset = currentHO;
		moveAlongTrack.horizontalOffset = currentHO;
	}
	
	public override void OnDeath()
	{
		base.OnDeath();
		if(GetComponent<MagnetMovement>()) GetComponent<MagnetMovement>().enabled = false;
	}
	
	public override void OnDeactivate()
	{
		base.OnDeactivate();
		if(GetComponent<MagnetMovement>()) GetComponent<MagnetMovement>().enabled = false;
	}
}
