/*
 * Applies an upgrade value as horizSpeed of the CraftController on this object, cached in Awake.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (CraftController))]

public class CraftUpgradable : Upgradable
{
	private CraftController theCraft;
	
    public override void Awake()
    {
		theCraft = this.GetComponent(typeof(CraftController)) as CraftController;
    }
	
    public override void OnUpgrade (float val)
    {
		theCraft.horizSpeed = val;
    }
}
