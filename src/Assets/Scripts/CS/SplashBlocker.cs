/*
 * Keeps one instance alive across scene loads. Any later copy destroys its own game object in
 * Awake.
 */
using UnityEngine;

public class SplashBlocker : MonoBehaviour {

	public static SplashBlocker instance;

	public virtual void Awake () 
	{
		if (instance) {
			Destroy(gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
