/*
 * Blinks a renderer by switching its material alpha on a repeating timer that counts frame time.
 * Defaults are 0.6 s visible and 0.2 s invisible.
 */
using UnityEngine;

public class UIBlinker : MonoBehaviour {
	public float visibleTime;
	public float invisibleTime;
	
	private float counter;
	public UIBlinker(){
		visibleTime = 0.6f;
		invisibleTime = 0.2f;
	}
	public virtual void Awake(){
	}
	public virtual void Update () {
		counter += Time.deltaTime;
	    // With the defaults, alpha is 1 while the counter is between 0.2 and 0.8 s. The first
	    // frame past 0.8 sets alpha to 0 and restarts, so each later cycle opens hidden.
	    if (counter >= invisibleTime && counter <= visibleTime + invisibleTime){
	    	Color newColor = renderer.material.color;
	    	newColor.a = 1;
	    	renderer.material.color = newColor;
	    }else if (counter >= visibleTime + invisibleTime){
	    	 	Color newColor2 = renderer.material.color;
	    		newColor2.a = 0;
	    	 	renderer.material.color = newColor2;
	    		
	    		counter = 0;
	    	 
	    	 }
	}
}
