/*
 * Applies an upgrade value as the energy manager's initialEnergy, which is both the starting
 * energy and the cap SetEnergy clamps to.
 */
using System;

using UnityEngine;


[System.Serializable]
[RequireComponent (typeof (SpecialStatesManager))]
public class SpecialStatesUpgradable : Upgradable
{
	private SpecialStatesManager specialStatesManager;
	
	public override void Awake ()
	{
		specialStatesManager = (SpecialStatesManager) GetComponent(typeof(SpecialStatesManager));
	}
	
	public override void OnUpgrade(float val)
	{
		specialStatesManager.initialEnergy = val;
	}
}
