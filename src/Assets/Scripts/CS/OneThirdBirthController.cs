using UnityEngine;

public class OneThirdBirthController : BastardBirthController {

	/// <summary>
	/// Left empty so the base offset and death handling never run.
	/// </summary>
	public override void SetHorizOffset(float trackWidth)
	{
		//do nothing!
	}

	public override void OnDeath()
	{
		//do nothing!
	}
}
