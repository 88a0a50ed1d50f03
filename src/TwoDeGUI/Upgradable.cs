/*
 * Base component with empty Awake and OnUpgrade hooks, the latter taking a float.
 */
using UnityEngine;

public class Upgradable : MonoBehaviour {
	public virtual void Awake(){
	}
	public virtual void OnUpgrade(float val){}
}
