/*
 * On deactivation, hides the renderer of each direct child and stops track movement. Awake simply
 * defers to the base class.
 */
using UnityEngine;

[RequireComponent(typeof(MoveAlongTrack))]

public class ObstacleBirthController : BastardBirthController {

	public override void Awake()
	{
		base.Awake();
	}

	public override void OnDeactivate()
	{
		foreach(Transform child in transform)
		{
			if(child.renderer)
			{
				child.renderer.enabled = false;
			}
		}
		moveAlongTrack.isActive = false;
	}
}
