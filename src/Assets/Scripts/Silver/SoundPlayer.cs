/*
 * Caches the AudioSource required on the same object in Awake; Update does nothing.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class SoundPlayer : MonoBehaviour {

	private AudioSource audioSource;
	
	public virtual void Awake ()
	{
		audioSource = (AudioSource) GetComponent(typeof(AudioSource));
	}
	
	public virtual void Update ()
	{
	}
}
