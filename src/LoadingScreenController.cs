/*
 * Runs the loading panel for the move from menu into play. Awake runs once, wakes MainMenuManager
 * and SettingsManager early, and sets the fader from the game state and the "wasReset" pref. In
 * menu state, Update loads "MainScene" once the fader is full. In other states, Update swaps the
 * spinner for a blinking "tap to continue" prompt and holds the camera still until the
 * "loading_continue" button starts the crane intro.
 */
using UnityEngine;
using System;

public class LoadingScreenController : MonoBehaviour {

public MainMenuManager mainMenuManager;
public ExternalManagerMenu externalManagerMenu;

private GameObject loadingAnimation;
private TextMesh tapToText;
private PanelFader panelFader;
private GameStateManager gameStateManager;
private Transform camCraneHead;
private SettingsManager settingsManager;

//so it runs only once
private bool startgameInitialized = false;
/// <summary>
/// Awake is public and is also called from other scripts, so this flag turns every call after the
/// first into a no-op.
/// </summary>
private bool wasAwaken = false;

public void Awake()
{
	
	if (wasAwaken == false)
	{
		gameObject.SetActiveRecursively(true);

		if (mainMenuManager) mainMenuManager.Awake();	
	
		loadingAnimation = GameObject.Find("LoadingAnimation");
		if (loadingAnimation) loadingAnimation.active = true;
		tapToText = ((TextMesh)transform.Find("TapToTXT").GetComponent(typeof(TextMesh)));
		if (tapToText) ( (UIBlinker)tapToText.GetComponent("UIBlinker") ).enabled = false;
		panelFader = ((PanelFader)GetComponent(typeof(PanelFader)));
		gameStateManager = ((GameStateManager)GameObject.Find("GameManager").GetComponent(typeof(GameStateManager)));
		if (GameObject.Find("Camera Crane Head")) camCraneHead = GameObject.Find("Camera Crane Head").transform;
		
		// In menu the panel starts clear. Outside menu with "wasReset" at 0 it starts covered.
		// Otherwise only the spinner is hidden.
		if ( gameStateManager.GetGameState() == GameStates.menu) panelFader.SetOff();
		else if (gameStateManager.GetGameState() != GameStates.menu && PlayerPrefs.GetInt("wasReset") == 0) panelFader.SetOn();
		else loadingAnimation.active = false;
		
		SettingsManager sm = ((SettingsManager)GameObject.Find("SettingsManager").GetComponent(typeof(SettingsManager)));
		sm.Awake();
		
		
		wasAwaken = true;
	}
}

public void OnDisable()
{
	// Outside menu state, disabling this component deactivates its whole hierarchy too.
	if (gameObject && gameStateManager.GetGameState() != GameStates.menu) gameObject.SetActiveRecursively(false);
}
	
public void Update () 
{
	// While in menu, StartTheGame fades this panel in. Once it is full, an interstitial is shown
	// and the game scene loads.
	if (panelFader && panelFader.IsFull() && gameStateManager.GetGameState() == GameStates.menu) 
	{
		if (externalManagerMenu) externalManagerMenu.showInter();
		Application.LoadLevel("MainScene");
	}
	
	
	// This branch repeats every frame until OnButtonUp sets startgameInitialized. Until then the
	// prompt stays up and the crane and camera animations are kept stopped.
	if (gameStateManager.GetGameState() == GameStates.standard)			panelFader.SetOff();
	else if (gameStateManager.GetGameState() != GameStates.menu && startgameInitialized == false && camCraneHead && PlayerPrefs.GetInt("wasReset") == 0)
	{
		loadingAnimation.active = false;
		tapToText.text = "- tap to continue -";
		((UIBlinker)tapToText.GetComponent("UIBlinker")).enabled = true;
		camCraneHead.animation.Stop();
		Camera.main.animation.CrossFade("camera_superdefault",0.1f);
		Camera.main.animation.Stop();
	}
	else if (gameStateManager.GetGameState() == GameStates.startgame && PlayerPrefs.GetInt("wasReset") == 1)		panelFader.SetOff();
}

public void OnButtonUp(String buttonID)
{
	switch (buttonID) 
	{
		case "loading_continue":
			if (gameStateManager.GetGameState() == GameStates.menu) 
			{
				
			}
			else if (gameStateManager.GetGameState() != GameStates.menu && camCraneHead)
			{
					
					// Setting the flag first stops Update from halting the animations this call
					// starts.
					startgameInitialized = true;
					panelFader.FadeOut();
					camCraneHead.animation.CrossFade("cam_crane_startgame", 0);
					// The clip speed is only forced to 1 when "wasReset" is 0.
					if (PlayerPrefs.GetInt("wasReset") == 0) camCraneHead.animation["cam_crane_startgame"].speed = 1;
					Camera.main.animation.CrossFade("camera_standard");
			}
			break;
	}

}
}
