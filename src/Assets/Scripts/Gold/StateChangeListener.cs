/*
 * A component whose virtual OnStateChange is empty, for subclasses to override.
 */
using UnityEngine;


[System.Serializable]
public class StateChangeListener : MonoBehaviour
{
	
	public virtual void OnStateChange(GameStates gs)
	{
	}
}
