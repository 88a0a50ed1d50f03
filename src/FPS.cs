using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (GUIText))]

public class FPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	public float displayedFPS;

    public virtual void Start()
    {
        if( !guiText )
        {
            print ("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        
		timeleft = updateInterval;  
    }
	

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// Scaled deltaTime is divided out, so slow motion does not lower the reading. For example,
		// 25 frames over 0.5 s average to 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
		    // display two fractional digits (f2 format)
		    guiText.text = "" + (accum/frames).ToString("f2");
			displayedFPS = accum/frames;
		    timeleft = updateInterval;
		    accum = 0.0F;
		    frames = 0;
		}
	}
}
