/*
 * Shows the over object while any button is held and restores the normal object on release or
 * focus loss; the button ID is not checked.
 */
using UnityEngine;

public class UnderlineLittleHelper : ButtonListener {
	public Transform normal;
	public Transform over;
	public virtual void Start () {
 		// Only over is hidden at start; normal keeps its scene state.
 		over.gameObject.active = false;
	}

	public override void OnButtonDown(string buttonID){
		normal.gameObject.active = false;
		over.gameObject.active = true;
	}
	
	public override void OnButtonUp(string buttonID){
		normal.gameObject.active = true;
		over.gameObject.active = false;
	}
	public override void OnButtonLoseFocus(string buttonID){
		normal.gameObject.active = true;
		over.gameObject.active = false;
	}
}
