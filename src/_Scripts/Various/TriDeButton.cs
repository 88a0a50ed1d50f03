/*
 * A 3D button with active, inactive and over visuals, caption TextMeshes and an optional icon. A
 * press switches it to over, notifies listeners and plays sound 17; leaving the collider cancels
 * the press; a release over it, if not cancelled, restores active, sends OnButtonUp and can change
 * the caption. Listeners are called through their ButtonListener component when present, otherwise
 * by SendMessage. When the shared buttonData.buttons_active flag is false, the next release only
 * sets it back to true instead of clicking.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[System.Serializable]
public class TriDeButton : MonoBehaviour {
	
	public string buttonID;
	
	public Transform[] listeners;
	
	public Transform activeS;
	public Transform inactiveS;
	public Transform overS;
	
	public TextMesh[] captionHolders;
	public string caption = string.Empty;
	public string captionAfterClick = string.Empty;
	
	public Transform icon;
	
	public bool playSound = true;
	
	/// <summary>
	/// When the state is inactive, press, release and exit change neither the state nor the
	/// listeners.
	/// </summary>
	protected ButtonStates currentState = ButtonStates.active;
	/// <summary>
	/// Set on exit and cleared on press, so a press that leaves the collider and comes back before
	/// release does not click.
	/// </summary>
	protected bool cancelButton;
	
	protected MusicPlayer musicPlayer;
	
	public TriDeButton() {
	}
	
	public virtual void Awake() {
		SetButtonState(currentState);
		// An empty caption leaves the holders' text and active state as authored.
		if(caption != string.Empty)
			for(var i = 0; i < captionHolders.Length; i = i + 1) {
				captionHolders[i].gameObject.active = true;
				captionHolders[i].text = caption;
			}
		
		if(icon) icon.gameObject.active = true;
		
		if(GameObject.Find("MusicPlayer")) musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
	}
	
	public virtual void OnEnable() {
		SetButtonState(currentState);
		
		for(var i = 0; i < captionHolders.Length; i = i + 1) captionHolders[i].gameObject.active = true;
		
		if(icon) icon.gameObject.active = true;
	}
	
	public virtual void OnDisable() {
		if(activeS) 	activeS.gameObject.active = false;
		if(inactiveS) 	inactiveS.gameObject.active = false;
		if(overS) 	overS.gameObject.active = false;
	
		for(var i = 0; i < captionHolders.Length; i = i + 1) if(captionHolders[i]) captionHolders[i].gameObject.active = false;
			
		if(icon) icon.gameObject.active = false;
	}
	
	public virtual void Update() {
	}
	
	public virtual ButtonStates GetButtonState() {
		return currentState;
	}
	
	public virtual void SetButtonState(ButtonStates _s) {
		currentState = _s;
		
		// All three visuals are hidden first, so only the matching one stays shown, or none if its
		// transform is unassigned.
		if(activeS) 	activeS.gameObject.active = false;
		if(inactiveS) 	inactiveS.gameObject.active = false;
		if(overS) 	overS.gameObject.active = false;
	
		switch(currentState) {
			case ButtonStates.active:
				if(activeS) {
					activeS.gameObject.active = true;
					// When the state's transform is assigned, only the first caption holder
					// changes: alpha 1 when active, 0.5 when inactive. The over state leaves its
					// alpha unchanged.
					if(captionHolders.Length > 0) {
						var captionColor = captionHolders[0].renderer.material.color;
						captionColor.a = 1;
						captionHolders[0].renderer.material.color = captionColor;
					}
				}
				break;
			case ButtonStates.inactive:
				if(inactiveS) {
					inactiveS.gameObject.active = true;
					if(captionHolders.Length > 0) {
						var captionColor = captionHolders[0].renderer.material.color;
						captionColor.a = 0.5f;
						captionHolders[0].renderer.material.color = captionColor;
					}
				}
				break;
			case ButtonStates.over:
				if(overS) overS.gameObject.active = true;
				break;
		}
	}
	
	public virtual void SetCaption(string caption) {
		for(var i = 0; i < captionHolders.Length; i++) captionHolders[i].text = caption;
	}
	
	public virtual void OnMouseDown() {
		
		if(currentState != ButtonStates.inactive) {
			cancelButton = false;
			SetButtonState(ButtonStates.over);
			for(var i = 0; i < listeners.Length; i = i + 1)
			if(listeners[i])
				if(listeners[i].GetComponent(typeof(ButtonListener))) ((ButtonListener)listeners[i].GetComponent(typeof(ButtonListener))).OnButtonDown(buttonID);
				else listeners[i].gameObject.SendMessage("OnButtonDown", buttonID, SendMessageOptions.DontRequireReceiver);
			if(playSound) {
				// Retries the lookup in case no MusicPlayer existed at Awake.
				if(!musicPlayer && GameObject.Find("MusicPlayer"))
					musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
				
				if(musicPlayer) musicPlayer.PlaySound(17, 0.4f);
			}
				
		}
	}
	
	public virtual void OnMouseUpAsButton() {
		
		// When the flag is false, this release only turns it back on and the click is dropped.
		if(!buttonData.buttons_active) buttonData.buttons_active = true;
		else {
		
			if(currentState != ButtonStates.inactive && !cancelButton) {
				SetButtonState(ButtonStates.active);
				for(var i = 0; i < listeners.Length; i = i + 1)
				if(listeners[i])
					if(listeners[i].GetComponent(typeof(ButtonListener))) ((ButtonListener)listeners[i].GetComponent(typeof(ButtonListener))).OnButtonUp(buttonID);
					else listeners[i].gameObject.SendMessage("OnButtonUp", buttonID, SendMessageOptions.DontRequireReceiver);
				if(captionAfterClick != string.Empty)
					for(var i = 0; i < captionHolders.Length; i = i + 1) captionHolders[i].text = captionAfterClick;
			}
				
		}
	}
	
	public virtual void OnMouseUp() { // if not many buttons_active
		
		if(buttonData.buttons_active) {
			if(currentState != ButtonStates.inactive)
				SetButtonState(ButtonStates.active);
			
		}
		else buttonData.buttons_active = true;
	}
	
	public virtual void OnMouseExit() {
		
		if(currentState != ButtonStates.inactive) {
			SetButtonState(ButtonStates.active);
			cancelButton = true;
			for(var i = 0; i < listeners.Length; i = i + 1)
			if(listeners[i])
				if(listeners[i].GetComponent(typeof(ButtonListener))) ((ButtonListener)listeners[i].GetComponent(typeof(ButtonListener))).OnButtonLoseFocus(buttonID);
				else listeners[i].gameObject.SendMessage("OnButtonLoseFocus", buttonID, SendMessageOptions.DontRequireReceiver);
		}
		
	}
}
