using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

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
		howManyStates = checked(((System.Array) singleBars).Length * singleBarStates);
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

		int int1 = checked((int) Mathf.Round(localMax / max * howManyStates));

		localMaxIndex = int1 / singleBarStates;

		for(int i = localMaxIndex; i < ((System.Array) singleBars).Length; i = checked(i + 1))
		{
			singleBars[i].gameObject.active = false;
		}
	}

	public virtual void SetEnergy(float current)
	{
		int int1 = checked((int) Mathf.Round(current / max * howManyStates));
		int numberOfFullBars = int1 / singleBarStates;

		for(int i = 0; i < numberOfFullBars; i = checked(i + 1))
		{
			int num = 0;
			Vector2 val = singleBars[i].renderer.material.mainTextureOffset;
			val.y = num;
			singleBars[i].renderer.material.mainTextureOffset = val;
		}
		if(numberOfFullBars < ((System.Array) singleBars).Length)
		{
			float num3 = texSingleOffset * checked(singleBarStates - int1 % singleBarStates) - texSingleOffset;

			Vector2 val3 = singleBars[numberOfFullBars].renderer.material.mainTextureOffset;
			val3.y = num3;
			singleBars[numberOfFullBars].renderer.material.mainTextureOffset = val3;
		}
		for(int i = checked(numberOfFullBars + 1); i < localMaxIndex; i = checked(i + 1))
		{
			float num11 = texSingleOffset * checked(singleBarStates - 1);
			Vector2 val5 = singleBars[i].renderer.material.mainTextureOffset;
			val5.y = num11;
			singleBars[i].renderer.material.mainTextureOffset = val5;
		}
	}

	public virtual void Main()
	{
	}
}
