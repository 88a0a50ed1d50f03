/*
 * Opens the configured URL when a button with ID "url" is released.
 */
using UnityEngine;

public class URLTrigger : ButtonListener {
	public string myUrl;
	public override void OnButtonUp(string buttonID){
		if(buttonID == "url")
			Application.OpenURL(myUrl);
	}
}
