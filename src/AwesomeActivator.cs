/*
 * Switches its GameObject and all of its descendants on or off together.
 */
using UnityEngine;

[System.Serializable]
public class AwesomeActivator : MonoBehaviour
{
	public virtual void ActivateAll()
	{
		gameObject.SetActiveRecursively(true);
	}
	
	public virtual void DeactivateAll()
	{
		gameObject.SetActiveRecursively(false);
	}
}
