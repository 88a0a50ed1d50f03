/*
 * Runs the main menu: sliding screen navigation, craft selection shown through camera crane
 * animations, and the start of play. Awake runs once. It sets the menu game state, registers every
 * screen by id, hides all but mainMenu, and restores the saved craft by jumping the crane to the
 * end of the matching clip. OnButtonUp maps button ids to screen changes, craft steps or starting
 * the game. Update follows craftID changes made outside this class and sets the arrow buttons once
 * crane clips finish. settingsManager.craftID holds the chosen craft, and currentCraft mirrors it
 * for change detection.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

public class MainMenuManager : MonoBehaviour {

public SettingsManager settingsManager;
public GameStateManager gameStateManager;

public Transform cameraCrane;

public string[] craftsNames;
public TextMesh craftNameHolder;
public TextMesh craftNameHolderShadow;

/// <summary>
/// Mirrors settingsManager.craftID. Update compares the two to spot changes made outside
/// OnButtonUp.
/// </summary>
public int currentCraft;

/// <summary>
/// Offsets the screen animator uses to place a screen off to the left or right while it enters or
/// leaves.
/// </summary>
public Vector3 leftPosDelta;
public Vector3 rightPosDelta;
public Vector3 leftEulersDelta;
public Vector3 rightEulersDelta;

public float appearingDamping;

public MenuScreen[] screens;
public MenuScreen mainMenu;
public LoadingScreenController loading;

public TutorialManager tutorial;

public TriDeButton craftLeftBut;
public TriDeButton craftRightBut;

/// <summary>
/// Maps MenuScreen.id to its screen. Ids passed to SetScreenLeft and SetScreenRight must match one
/// registered in Awake.
/// </summary>
System.Collections.Hashtable screensHash;
MenuScreen currentScreen;

//so it runs only once
bool wasAwaken = false;

/// <summary>
/// Filled lazily by a search for the "MusicPlayer" object, so it is also looked up again before
/// each use.
/// </summary>
MusicPlayer musicPlayer;

public void Awake() {
	
	if (wasAwaken == false)
	{
		//changing state of the game
		gameStateManager.Awake();
		gameStateManager.SetGameState(GameStates.menu);
		// Time scale is reset to 1 so menu animations run at normal speed on entry.
		Time.timeScale = 1;
		//applying appearingDamping to all
		screensHash = new System.Collections.Hashtable();	
		// mainMenu is registered too, so navigation back to "mainmenu" finds it like any other
		// screen.
		screensHash[mainMenu.id] = mainMenu;
		mainMenu.Awake();
		mainMenu.animator.panelAppearingDamping = appearingDamping;
		mainMenu.animator.panelAppearingDelay = 0;
		
		
		for (int i = 0; i < screens.Length; ++i)
		{
			screens[i].Awake();
			screens[i].animator.panelAppearingDamping = appearingDamping;
			screens[i].animator.panelAppearingDelay = 0;
			// Every other screen starts hidden and inactive. Only mainMenu is revealed below.
			screens[i].animator.Appear(false);
			screens[i].gameObject.SetActiveRecursively(false);
			screensHash[screens[i].id] = screens[i];
			
		}
		//setup main menu first and reveal it
		currentScreen = mainMenu;
		currentScreen.animator.Appear(true);
		settingsManager.Awake();
		// Seeding currentCraft from the saved id keeps Update from seeing a mismatch on the first
		// frame.
		currentCraft = settingsManager.craftID;
		
		// Only ids 0 to 2 are handled. The left arrow is disabled at craft 0 and the right arrow
		// at craft 2.
		if (settingsManager.craftID == 0)
		{
			if (!string.IsNullOrEmpty(craftsNames[0]))
			{
				craftNameHolder.text = craftsNames[0];
				craftNameHolderShadow.text = craftsNames[0];
			} 
			craftLeftBut.SetButtonState(ButtonStates.inactive);
		}
		else if (settingsManager.craftID == 1) 
		{	
			cameraCrane.animation.Play("menucamcrane_first_to_second");
			// Setting the clip time to its length jumps the crane straight to the final pose, so
			// the saved craft shows at once without the transition playing.
			cameraCrane.animation["menucamcrane_first_to_second"].time = cameraCrane.animation["menucamcrane_first_to_second"].length;
			if (!string.IsNullOrEmpty(craftsNames[1]))
			{
				craftNameHolder.text = craftsNames[1];
				craftNameHolderShadow.text = craftsNames[1];
			}
		}	
		else if (settingsManager.craftID == 2) 
		{	
			cameraCrane.animation.Play("menucamcrane_second_to_third");
			cameraCrane.animation["menucamcrane_second_to_third"].time = cameraCrane.animation["menucamcrane_second_to_third"].length;
			if (!string.IsNullOrEmpty(craftsNames[2]))
			{
				craftNameHolder.text = craftsNames[2];
				craftNameHolderShadow.text = craftsNames[2];
			}
			craftRightBut.SetButtonState(ButtonStates.inactive);
		}
		
		// LoadingScreenController reads this pref to choose how its panel and camera behave.
		PlayerPrefs.SetInt("wasReset",0);
		
		if (GameObject.Find("MusicPlayer")) musicPlayer = ((MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer)));
		
		// A positive "showPerks" opens the perks screen on entry. It is then cleared so this
		// happens only once.
		if (PlayerPrefs.GetInt("showPerks") > 0)
		{
			SetScreenRight("perks");
			PlayerPrefs.SetInt("showPerks",0);
		}
		
		wasAwaken = true;
	}
}
	
public void Update() {
	// These branches only fire when craftID went down without currentCraft following. For example,
	// currentCraft 2 with craftID 0 cross-fades the crane back over 1 second and disables the left
	// arrow.
	if (currentCraft == 1 && settingsManager.craftID == 0)
	{
		currentCraft = 0;
		cameraCrane.animation.Play("menucamcrane_second_to_first");
		if (!string.IsNullOrEmpty(craftsNames[0]))
		{
			craftNameHolder.text = craftsNames[0];
			craftNameHolderShadow.text = craftsNames[0];
		}
	}
	else if (currentCraft == 2 && settingsManager.craftID == 1)
	{
		currentCraft = 1;
		cameraCrane.animation.Play("menucamcrane_third_to_second");
		craftLeftBut.SetButtonState(ButtonStates.active);
		craftRightBut.SetButtonState(ButtonStates.active);
		if (!string.IsNullOrEmpty(craftsNames[1]))
		{		
			craftNameHolder.text = craftsNames[1];
			craftNameHolderShadow.text = craftsNames[1];
		}
	}
	else if (currentCraft == 2 && settingsManager.craftID == 0)
	{
		currentCraft = 0;
		cameraCrane.animation.CrossFade("menucamcrane_second_to_first", 1f);
		craftLeftBut.SetButtonState(ButtonStates.inactive);
		craftRightBut.SetButtonState(ButtonStates.active);
		if (!string.IsNullOrEmpty(craftsNames[0]))
		{
			craftNameHolder.text = craftsNames[0];
			craftNameHolderShadow.text = craftsNames[0];
		}
	}
	
	
	// A clip whose time has reached its length has finished. Each check also tests the left
	// arrow's current state, so each fix is applied once rather than every frame.
	if (!(cameraCrane.animation["menucamcrane_first_to_second"].time < cameraCrane.animation["menucamcrane_first_to_second"].length) && craftLeftBut.GetButtonState() == ButtonStates.inactive)
	{
		craftRightBut.SetButtonState(ButtonStates.active);		
		craftLeftBut.SetButtonState(ButtonStates.active);
	}
	if (!(cameraCrane.animation["menucamcrane_second_to_first"].time < cameraCrane.animation["menucamcrane_second_to_first"].length) && craftLeftBut.GetButtonState() == ButtonStates.active)
	{
		craftLeftBut.SetButtonState(ButtonStates.inactive);
		craftRightBut.SetButtonState(ButtonStates.active);
	}
	if (!(cameraCrane.animation["menucamcrane_second_to_third"].time < cameraCrane.animation["menucamcrane_second_to_third"].length) && craftLeftBut.GetButtonState() == ButtonStates.inactive)
	{
		craftLeftBut.SetButtonState(ButtonStates.active);		
		craftRightBut.SetButtonState(ButtonStates.inactive);
	}

}

/// <summary>
/// The current screen leaves to the right, and the new one is placed at the left offset with
/// SetHidden before it slides in. SetScreenRight mirrors this.
/// </summary>
public void SetScreenLeft(String scrID)
{
	HideCurrentRight();
	
	currentScreen = ((MenuScreen)screensHash[scrID]);
	
	currentScreen.animator.outPosDelta = leftPosDelta;
	currentScreen.animator.outEulersDelta = leftEulersDelta;
	
	currentScreen.animator.SetHidden();	
	currentScreen.animator.Appear(true);
}
public void SetScreenRight(String scrID)
{
	HideCurrentLeft();
	
	currentScreen = ((MenuScreen)screensHash[scrID]);
	
	currentScreen.animator.outPosDelta = rightPosDelta;
	currentScreen.animator.outEulersDelta = rightEulersDelta;
	
	currentScreen.animator.SetHidden();
	currentScreen.animator.Appear(true);
}
 
/// <summary>
/// The side's deltas are set before Setup and Appear(false), so the exit uses that side's offset.
/// </summary>
void HideCurrentLeft()
{
	currentScreen.animator.outPosDelta = leftPosDelta;
	currentScreen.animator.outEulersDelta = leftEulersDelta;	
	currentScreen.animator.Setup();
	currentScreen.animator.Appear(false);
}
void HideCurrentRight()
{
	currentScreen.animator.outPosDelta = rightPosDelta;
	currentScreen.animator.outEulersDelta = rightEulersDelta;	
	currentScreen.animator.Setup();
	currentScreen.animator.Appear(false);
}

public bool IsMainMenu()
{
	// Relies on the main menu screen's id being "mainmenu".
	return (currentScreen.id == "mainmenu") ? true : false;
}

/// <summary>
/// Fading in the loading panel is what lets LoadingScreenController load the game scene once the
/// fade is full.
/// </summary>
public void StartTheGame()
{
		((PanelFader)loading.GetComponent(typeof(PanelFader))).FadeIn();
		Camera.main.animation.CrossFade("camera_superdefault",0.1f);
		if (!musicPlayer && GameObject.Find("MusicPlayer")) musicPlayer = ((MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer)));
		musicPlayer.PlaySound(22);
		musicPlayer.MusicFadeOut(21);
		musicPlayer.MusicFadeIn(20);
		// Marks play as started, so later "start" presses skip the tutorial.
		PlayerPrefs.SetInt("alreadyPlayed",1);
}

public void OnButtonUp(String buttonID)
{
	
	
	switch (buttonID) 
	{
		case "start":
			HideCurrentLeft();
			// The first start, with "alreadyPlayed" still 0, shows the tutorial instead of
			// starting directly.
			if (PlayerPrefs.GetInt("alreadyPlayed") == 0) tutorial.TurnOn();
			else StartTheGame();
			break;
		// This id is handled by LoadingScreenController, so it is ignored here.
		case "loading_continue":
			break;
		case "options":
		// "reset_back" falls through and returns to the options screen.
		case "reset_back":
			SetScreenLeft("options");
			break;
		case "options_back":
			SetScreenRight("mainmenu");
			break;
		case "stats_back":
			SetScreenLeft("mainmenu");
			break;
		case "reset":
			SetScreenRight("reset_ensure");
			break;
		case "reset_yes":
			SetScreenRight("reset_info");
			break;
		case "stats":
			SetScreenRight("stats");
			break;
		case "upgrades":
			SetScreenRight("upgrades");
			break;
		case "upgrades_back":
		case "perks_back":
			SetScreenLeft("mainmenu");
			break;
		// Steps the craft up: 0 goes to 1 and 1 goes to 2. At 2 nothing happens, matching the
		// disabled right arrow. currentCraft is updated together with craftID so Update sees no
		// mismatch.
		case "craft_right":
			if (settingsManager.craftID == 0)
			{
				settingsManager.craftID = 1;
				currentCraft = 1;
				cameraCrane.animation.CrossFade("menucamcrane_first_to_second");
				if (!string.IsNullOrEmpty(craftsNames[1]))
				{
					craftNameHolder.text = craftsNames[1];
					craftNameHolderShadow.text = craftsNames[1];
				}
				craftRightBut.SetButtonState(ButtonStates.active);
				craftLeftBut.SetButtonState(ButtonStates.active);
				
				if (!musicPlayer && GameObject.Find("MusicPlayer")) musicPlayer = ((MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer)));
				
				musicPlayer.PlaySound(13,0.55f);
			}
			else if (settingsManager.craftID == 1)
			{
				settingsManager.craftID = 2;
				currentCraft = 2;
				cameraCrane.animation.CrossFade("menucamcrane_second_to_third");
				if (!string.IsNullOrEmpty(craftsNames[2]))
				{
					craftNameHolder.text = craftsNames[2];
					craftNameHolderShadow.text = craftsNames[2];
				}
			
				craftLeftBut.SetButtonState(ButtonStates.active);
				craftRightBut.SetButtonState(ButtonStates.inactive);
				
				if (!musicPlayer && GameObject.Find("MusicPlayer")) musicPlayer = ((MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer)));
				
				musicPlayer.PlaySound(13,0.55f);
			}
			break;
		// Steps the craft down: 1 goes to 0 and 2 goes to 1. At 0 nothing happens, matching the
		// disabled left arrow.
		case "craft_left":
			if (settingsManager.craftID == 1)
			{
				settingsManager.craftID = 0;
				currentCraft = 0;
				cameraCrane.animation.CrossFade("menucamcrane_second_to_first");
				if (!string.IsNullOrEmpty(craftsNames[0]))
				{
					craftNameHolder.text = craftsNames[0];
					craftNameHolderShadow.text = craftsNames[0];
				}
				craftLeftBut.SetButtonState(ButtonStates.inactive);
				craftRightBut.SetButtonState(ButtonStates.active);
				
				if (!musicPlayer && GameObject.Find("MusicPlayer")) musicPlayer = ((MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer)));
				
				musicPlayer.PlaySound(13,0.55f);
			}
			else if (settingsManager.craftID == 2)
			{
				settingsManager.craftID = 1;
				currentCraft = 1;
				cameraCrane.animation.CrossFade("menucamcrane_third_to_second");
				if (!string.IsNullOrEmpty(craftsNames[1]))
				{
					craftNameHolder.text = craftsNames[1];
					craftNameHolderShadow.text = craftsNames[1];
				}
			
				craftLeftBut.SetButtonState(ButtonStates.active);
				craftRightBut.SetButtonState(ButtonStates.active);
				
				if (!musicPlayer && GameObject.Find("MusicPlayer")) musicPlayer = ((MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer)));
				
				musicPlayer.PlaySound(13,0.55f);
			}
			break;
		// Credits go options, then credits, then credits2. Each back step slides the opposite way
		// from the way in.
		case "credits":
			SetScreenRight("credits");
			break;
		case "credits_back":
			SetScreenLeft("options");
			break;
		case "credits_more":
			SetScreenRight("credits2");
			break;
		case "credits2_back":
			SetScreenLeft("credits");
			break;
		
		case "perks":
			SetScreenRight("perks");
			break;
	}
	
}

}
