/*
 * Keeps every spawned item on the track centre line at offset 0, and makes deactivation do
 * nothing.
 */
using UnityEngine;

[RequireComponent(typeof(MoveAlongTrack))]
public class TripletBirthController : BastardBirthController {

	public override void SetHorizOffset(float trackWidth)
	{
		moveAlongTrack.horizontalOffset = 0;
	}
	
	public override void OnDeactivate()
	{
		//do nothing
	}
}
