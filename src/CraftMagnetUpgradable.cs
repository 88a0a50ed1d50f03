/*
 * Applies an upgrade value as the radius of the sibling MagnetTrigger's collider, which is looked
 * up in Awake.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (MagnetTrigger))]

public class CraftMagnetUpgradable : Upgradable
{
	private MagnetTrigger magnetTrigger;
	
    public override void Awake()
    {
		magnetTrigger = this.GetComponent(typeof(MagnetTrigger)) as MagnetTrigger;
    }
	
    public override void OnUpgrade (float val)
    {
		magnetTrigger.SetColliderRadius(val);
    }
}
