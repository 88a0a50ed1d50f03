/*
 * Stores the parent as owner only when the parent is tagged BigBaddie. Otherwise GetOwner returns
 * null.
 */
using UnityEngine;

public class NearMissZoneController : MonoBehaviour {

	private Transform owner;
	
	public virtual void Awake()
	{
		if(transform.parent.tag == "BigBaddie") { owner = transform.parent; }
	}

	public virtual void Update () {}
	

	public virtual Transform GetOwner()
	{
		return owner;
	}
	
}
