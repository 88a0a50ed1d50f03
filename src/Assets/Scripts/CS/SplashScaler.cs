/*
 * On start, applies the inspector scale values scx and scy only on wide screens. Otherwise the
 * scale is left untouched.
 */
using UnityEngine;

public class SplashScaler : MonoBehaviour {

	public float scx;
	public float scy;
	
	// Use this for initialization
	public virtual void Start () 
	{
	    float sw = Screen.width;
	    float sh = Screen.height;
	    // A 1024x768 screen gives 1.33 and returns early. A 1920x1080 screen gives 1.78 and is
	    // rescaled.
	    if(sw/sh < 1.5f) return;
	    else
	    {
	        Vector3 scale = transform.localScale;
	        scale.x = scx;
	        transform.localScale = scale;
	        scale = transform.localScale;
	        scale.y = scy;
	        transform.localScale = scale;
	    }
	}
	
	public virtual void Update () 
	{
	    
	}
	
}
