/*
 * Handles the in-game menu buttons. Pause is toggled through GameStateManager. Restart and both
 * menu exits store PlayerPrefs flags where needed, adjust music if a MusicPlayer exists, run
 * CheckExternalStuff, and then load the next scene.
 */
using System;
using UnityEngine;

[Serializable]
public class IngameMenuManager : MonoBehaviour
{
	public GameStateManager gameStateManager;
	public MusicPlayer musicPlayer;
	public ExternalManagerIngame externalManagerIngame;
    public SettingsManager settingsManager;

	public IngameMenuManager()
	{
	}

	public virtual void Awake()
	{
		// MusicPlayer may not exist in the scene, so the lookup is guarded; the menu cases retry
		// it if it is still unset.
		if(GameObject.Find("MusicPlayer"))
		{
			musicPlayer = (MusicPlayer) (GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer)));
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnButtonUp(string buttonID)
	{
		switch(buttonID)
		{
		case "pause":
		{
			GameStates gameState = gameStateManager.GetGameState();
			// Pausing is allowed only from states other than pause, startgame and endgame.
			// Pressing again while paused returns to standard, and in startgame or endgame the
			// button does nothing.
			if((gameState != GameStates.pause) && (gameState != GameStates.startgame) && (gameState != GameStates.endgame))
			{
				gameStateManager.SetGameState(GameStates.pause);
			}
			else
			{
				if(gameState == GameStates.pause)
				{
					gameStateManager.SetGameState(GameStates.standard);
				}
			}
			break;
		}
		case "restart":
		{
			PlayerPrefs.SetInt("wasReset", 1);
			CheckExternalStuff();
            Application.LoadLevel("MainScene");
			break;
		}
		case "menu":
		{
			if(!musicPlayer)
			{
				if(GameObject.Find("MusicPlayer"))
				{
					musicPlayer = (MusicPlayer) (GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer)));
				}
			}
			if(musicPlayer)
			{
				// These music calls run only when a player was found; the scene still loads
				// without one.
				musicPlayer.MusicFadeOut();
				musicPlayer.MusicFadeIn(21);
				musicPlayer.StopLooped(10);
				musicPlayer.PlayLooped(0, 0.15f);
			}
			CheckExternalStuff();
            Application.LoadLevel("MainMenu");
			break;
		}
		case "menu_perks":
		{
			PlayerPrefs.SetInt("showPerks", 1);
			if(!musicPlayer)
			{
				if(GameObject.Find("MusicPlayer"))
				{
					musicPlayer = (MusicPlayer) (GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer)));
				}
			}
			if(musicPlayer)
			{
				musicPlayer.MusicFadeOut();
				musicPlayer.MusicFadeIn(21);
				musicPlayer.StopLooped(10);
				musicPlayer.PlayLooped(0, 0.15f);
			}
			CheckExternalStuff();
			Application.LoadLevel("MainMenu");
			break;
		}
		 default:
			break;
		}
	}

	public virtual void CheckExternalStuff()
	{
		if(externalManagerIngame)
		{
			if(gameStateManager.GetGameState() == GameStates.endgame)
			{
				// The app rater appears only when the game has ended and this run's points equal
				// the stored high score.
				if(gameStateManager.statsManager.overallStats.GetHiScore() == gameStateManager.GetPoints())
				{
					externalManagerIngame.showAppRater();
				}
			}
		}
		if(externalManagerIngame)
		{
			// hideBan2 runs whenever externalManagerIngame is set, whatever the game state.
			externalManagerIngame.hideBan2();
		}
	}

	public virtual void Main()
	{
	}
}
