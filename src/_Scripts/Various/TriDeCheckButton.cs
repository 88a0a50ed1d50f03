/*
 * Toggle variant of TriDeButton that keeps isOn, shows onIcon or offIcon with matching caption
 * text, and sends OnButtonSwitchOn or OnButtonSwitchOff to listeners. SwitchMe runs on Awake, on
 * every enable and after each completed click.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TriDeCheckButton : TriDeButton {
	
	public bool isOn;
	
	public Transform onIcon;
	public Transform offIcon;
	
	public string onCaption = "ON";
	public string offCaption = "OFF";
	
	public TextMesh[] onOffCaptionHolders;
	
	public TriDeCheckButton() {
		onCaption = "ON";
		offCaption = "OFF";
	}
	
	public override void Awake() {
		base.Awake();
		SwitchMe(isOn);
	}
	
	public override void OnEnable() {
		base.OnEnable();
		SwitchMe(isOn);
	}
	
	public override void OnDisable() {
		base.OnDisable();
		if(onIcon && offIcon) {
			onIcon.gameObject.active = false;
			offIcon.gameObject.active = false;
		}
		for(var i = 0; i < onOffCaptionHolders.Length; i = i + 1) if(onOffCaptionHolders[i]) onOffCaptionHolders[i].gameObject.active = false;
	}
	
	public override void OnMouseUpAsButton() {
		// Computed before the base call, which can set buttons_active to true and change the
		// state, so a release that only rearms the flag or follows a cancel does not toggle.
		var isClick = buttonData.buttons_active && currentState != ButtonStates.inactive && !cancelButton;
		base.OnMouseUpAsButton();
		if(isClick) SwitchMe(!isOn);
	}
	
	public override void OnMouseUp() {
		base.OnMouseUp();
	}
	
	public virtual void SwitchMe(bool toOn) {
		isOn = toOn;
		
		// isOn is stored even while the object is inactive, but icons, captions and messages only
		// update when it is active.
		if(gameObject.active == true) {
		
		if(isOn) {
			onIcon.gameObject.active = true;
			offIcon.gameObject.active = false;
			// An empty caption leaves the holders untouched; the messages go out by SendMessage
			// only, not through ButtonListener.
			if(!String.IsNullOrEmpty(onCaption)) {
				for(var i = 0; i < onOffCaptionHolders.Length; i = i + 1) {
					onOffCaptionHolders[i].gameObject.active = true;
					onOffCaptionHolders[i].text = onCaption;
				}
			}
			for(var i = 0; i < listeners.Length; i = i + 1) if(listeners[i]) listeners[i].gameObject.SendMessage("OnButtonSwitchOn", buttonID, SendMessageOptions.DontRequireReceiver);
		}
		else {
			onIcon.gameObject.active = false;
			offIcon.gameObject.active = true;
			if(!String.IsNullOrEmpty(offCaption)) {
				for(var i = 0; i < onOffCaptionHolders.Length; i = i + 1) {
					onOffCaptionHolders[i].gameObject.active = true;
					onOffCaptionHolders[i].text = offCaption;
				}
			}
			for(var i = 0; i < listeners.Length; i = i + 1) if(listeners[i]) listeners[i].gameObject.SendMessage("OnButtonSwitchOff", buttonID, SendMessageOptions.DontRequireReceiver);
		}
		
		}
	}
	
}
