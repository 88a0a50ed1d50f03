/*
 * Builds a segmented energy bar from this object's direct children, each worth 10 states.
 * SetupEnergyBar must be called before SetEnergy. It hides the segments beyond localMax, and
 * SetEnergy then shows the level by shifting each segment's texture offset vertically.
 */
using System;
using UnityEngine;

[Serializable]
public class EnergyBarController : MonoBehaviour
{
	private Transform[] singleBars;
	private int howManyStates;
	private int singleBarStates;
	private float texSingleOffset;
	private float max;
	private float localMax;
	private int localMaxIndex;
	private bool wasAwaken;

	public EnergyBarController()
	{
		howManyStates = 40;
		singleBarStates = 10;
		texSingleOffset = -0.0235f;

	}

	public virtual void Awake()
	{
		singleBars = new Transform[transform.childCount];
		int i = 0;
		foreach(Transform t in transform)
		{
			singleBars[i] = t;
			i = checked(i + 1);
		}
		// For example, 4 children give 40 states.
		howManyStates = checked(singleBars.Length * singleBarStates);
		wasAwaken = true;
	}

	public virtual void Update()
	{
	}

	public virtual void SetupEnergyBar(float _max, float _localMax)
	{
		if(!wasAwaken)
		{
			Awake();
		}

		max = _max;
		localMax = _localMax;

		// Example: with 4 bars, max 100 and localMax 50, round(0.5*40) gives 20 states, so
		// localMaxIndex is 2 and bars 2 and 3 are deactivated.
		int localMaxStates = checked((int) Mathf.Round(localMax / max * howManyStates));

		localMaxIndex = localMaxStates / singleBarStates;

		for(int i = localMaxIndex; i < singleBars.Length; i = checked(i + 1))
		{
			singleBars[i].gameObject.active = false;
		}
	}

	public virtual void SetEnergy(float current)
	{
		// Expects current between 0 and max. Example: current 37 of 100 gives round(14.8) = 15
		// states, so bar 0 is full and bar 1 holds 5 states.
		int currentStates = checked((int) Mathf.Round(current / max * howManyStates));
		int numberOfFullBars = currentStates / singleBarStates;

		for(int i = 0; i < numberOfFullBars; i = checked(i + 1))
		{
			Vector2 offset = singleBars[i].renderer.material.mainTextureOffset;
			offset.y = 0;
			singleBars[i].renderer.material.mainTextureOffset = offset;
		}
		if(numberOfFullBars < singleBars.Length)
		{
			Vector2 offset = singleBars[numberOfFullBars].renderer.material.mainTextureOffset;
			// The offset is texSingleOffset times (9 minus the filled states). It is 0 when full,
			// -0.094 with 5 filled, and -0.2115 with 0 filled, which matches the empty look.
			offset.y = texSingleOffset * checked(singleBarStates - currentStates % singleBarStates) - texSingleOffset;
			singleBars[numberOfFullBars].renderer.material.mainTextureOffset = offset;
		}
		for(int i = checked(numberOfFullBars + 1); i < localMaxIndex; i = checked(i + 1))
		{
			Vector2 offset = singleBars[i].renderer.material.mainTextureOffset;
			// Every visible bar after the partial one gets the empty offset of nine steps.
			offset.y = texSingleOffset * checked(singleBarStates - 1);
			singleBars[i].renderer.material.mainTextureOffset = offset;
		}
	}

	public virtual void Main()
	{
	}
}
