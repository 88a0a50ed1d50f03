/*
 * Draws a full-screen IMGUI panel with four purchase rows, each calling a buyKions method on the
 * cs_ExternalManager on the same object, plus a close button. activate shows the panel and its
 * background. Any purchase or close click clears panel_active, and the end of OnGUI then calls
 * deactivate, which hides both again. Awake starts everything hidden.
 */
using System;
using UnityEngine;

[Serializable]
public class KionExchangePanel : MonoBehaviour
{
	public GUISkin mySkin;
	public Texture2D icon;
	public Texture2D x_icon;
	public Transform bg;


	/// <summary>
	/// Cleared by any purchase or close click and checked at the end of each OnGUI pass.
	/// </summary>
	private bool panel_active;

	private cs_ExternalManager csScript;

	public KionExchangePanel()
	{
		panel_active = false;
	}

	public virtual void Awake()
	{
		csScript = (cs_ExternalManager) (GetComponent(typeof(cs_ExternalManager)));
		gameObject.active = false;
		bg.gameObject.active = false;
		panel_active = false;
	}

	public virtual void activate()
	{
		panel_active = true;
		gameObject.active = true;
		bg.gameObject.active = true;
	}

	/// <summary>
	/// Leaves panel_active as it is; activate sets it true again before the next showing.
	/// </summary>
	public virtual void deactivate()
	{
		gameObject.active = false;
		bg.gameObject.active = false;
		buttonData.buttons_active = false;
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;

		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));


		// GUI.skin.box is mySkin's own style, so this alignment change stays in the skin for later
		// frames.
		GUI.skin.box.alignment = TextAnchor.MiddleCenter;
		GUI.Box(new Rect(0.0f, 32.0f, Screen.width, 30.0f), "KION EXCHANGE PANEL");

		GUI.skin.box.alignment = TextAnchor.MiddleLeft;

		// The layout scales with the screen. Example at 960x640: button_size 128, half_height 320,
		// price_offset 32, text_offset 100 and icon_offset 10.
		int tutheight = 64;
		int button_size = checked((int)(Screen.width / 7.5f));
		int half_height = Screen.height / 2;
		int price_offset = button_size / 4;
		int text_offset = checked((int)(Screen.width / 9.6f));
		int icon_offset = Screen.width / 96;

		// Each row starts at x = width/2 - height/2, which is 160 in the example. Rows sit at y
		// 96, 196, 296 and 396, are Screen.height wide (640) and button_size - price_offset tall
		// (96).
		if(GUI.Button(checked(new Rect(Screen.width/2 - half_height, (float)(tutheight + price_offset), (float)Screen.height, (float)(button_size - price_offset))), string.Empty))
		{
			csScript.buyKions0();
			panel_active = false;
		}

		// The label and icon boxes are drawn after the row's empty button, which is the control
		// that handles the click.
		GUI.Box(checked(new Rect(Screen.width/2 - half_height + text_offset, (float)(tutheight + price_offset), (float)(Screen.height - button_size), (float)(button_size - price_offset))), "Transfer 15 000 KIONS");
		// The icon is a button_size square placed icon_offset to the left of the row start.
		GUI.Box(checked(new Rect(Screen.width/2 - half_height - icon_offset, (float)(tutheight + price_offset), (float)button_size, (float)button_size)), icon);
		
		if(GUI.Button(checked(new Rect(Screen.width/2 - half_height, (float)(tutheight + price_offset + text_offset), (float)Screen.height, (float)(button_size - price_offset))), string.Empty))
		{
			csScript.buyKions1();
			panel_active = false;
		}
		
		GUI.Box(checked(new Rect(Screen.width/2 - half_height + text_offset, (float)(tutheight + price_offset + text_offset), (float)(Screen.height - button_size), (float)(button_size - price_offset))), "Transfer 50 000 KIONS");
		GUI.Box(checked(new Rect(Screen.width/2 - half_height - icon_offset, (float)(tutheight + price_offset + text_offset), (float)button_size, (float)button_size)), icon);
		
		
		if(GUI.Button(checked(new Rect(Screen.width/2 - half_height, (float)(tutheight + price_offset + text_offset*2), (float)Screen.height, (float)(button_size - price_offset))), string.Empty))
		{
			csScript.buyKions2();
			panel_active = false;
		}
		
		GUI.Box(checked(new Rect(Screen.width/2 - half_height + text_offset, (float)(tutheight + price_offset + text_offset*2), (float)(Screen.height - button_size), (float)(button_size - price_offset))), "Transfer 200 000 KIONS");
		GUI.Box(checked(new Rect(Screen.width/2 - half_height - icon_offset, (float)(tutheight + price_offset + text_offset*2), (float)button_size, (float)button_size)), icon);

		
		if(GUI.Button(checked(new Rect(Screen.width/2 - half_height, (float)(tutheight + price_offset + text_offset*3), (float)Screen.height, (float)(button_size - price_offset))), string.Empty))
		{
			csScript.buyKions3();
			panel_active = false;
		}
		
		GUI.Box(checked(new Rect(Screen.width/2 - half_height + text_offset, (float)(tutheight + price_offset + text_offset*3), (float)(Screen.height - button_size), (float)(button_size - price_offset))), "Transfer 500 000 KIONS");
		GUI.Box(checked(new Rect(Screen.width/2 - half_height - icon_offset, (float)(tutheight + price_offset + text_offset*3), (float)button_size, (float)button_size)), icon);

		
		// Tutaj jest Close window button
		
		if(GUI.Button(new Rect(checked(Screen.width - button_size), 0.0f, (float)button_size, (float)button_size), string.Empty))
		{
			// Closing only clears the flag; no purchase method is called.
			panel_active = false;
		}
		// x_icon covers the button_size square in the top-right corner where the close button
		// sits.
		GUI.Box(new Rect(checked(Screen.width - button_size), 0.0f, (float)button_size, (float)button_size), x_icon);
		
		
		// Ponizszy przycisk rozdziela clicki pomiedzy bg na screenie a przyciskami
		GUI.Button(new Rect(0f, 0f, Screen.width, Screen.height), string.Empty);

		GUI.EndGroup();

		// Runs after EndGroup so the group is closed before the object is switched off.
		if(!panel_active)
		{
			deactivate();
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
