/*
 * Keeps the audio, craft, skin and control-scheme choices. It restores them from PlayerPrefs once,
 * pushes them to the option buttons, and saves on options_back or start. Switch events set the
 * flags and drive a MusicPlayer found by object name, while choice events update the control
 * scheme. Clear restores defaults in memory and on the buttons without saving them.
 */
using UnityEngine;

[System.Serializable]
public class SettingsManager : MonoBehaviour
{
	public bool isMusic;
	public bool isSound;
	public int craftID;
	public int skin1ID;
	public int skin2ID;
	public int skin3ID;
	public int iControlsScheme;
	
	public TriDeCheckButton musicButton;
	public TriDeCheckButton soundButton;
	public TriDeMultiChoiceButton controlsButton;
	public MusicPlayer musicPlayer;
	
	/// <summary>
	/// Set only after the first Load and SetupButtons, and the switch handlers do nothing until
	/// then, so switch events raised during that first button setup are not acted on.
	/// </summary>
	private bool wasLoaded;
	
	
	public virtual void Awake()
	{
		// Found by object name; if it is absent here, each switch handler retries the lookup.
		if (GameObject.Find("MusicPlayer"))
		{
			musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>();
		}
		
		if (!wasLoaded)
		{
			Load();
			SetupButtons();
			
			wasLoaded = true;
		}
	}
	
	public virtual void Load()
	{
		// Without the flag, the inspector values stay; the booleans are stored as 1 or 0.
		if (PlayerPrefs.GetInt("settingsSaveExist") != 0)
		{
			if (PlayerPrefs.GetInt("isMusic") > 0)
				isMusic = true;
			else
				isMusic = false;
			
			if (PlayerPrefs.GetInt("isSound") > 0)
				isSound = true;
			else
				isSound = false;
			
			craftID = PlayerPrefs.GetInt("craftID");
			skin1ID = PlayerPrefs.GetInt("skin1ID");
			skin2ID = PlayerPrefs.GetInt("skin2ID");
			skin3ID = PlayerPrefs.GetInt("skin3ID");
			iControlsScheme = PlayerPrefs.GetInt("iControlsScheme");
		}
	}
	
	public virtual void Save()
	{
		PlayerPrefs.SetInt("settingsSaveExist", 1);

		if (isMusic)
			PlayerPrefs.SetInt("isMusic", 1);
		else
			PlayerPrefs.SetInt("isMusic", 0);
			
		if (isSound)
			PlayerPrefs.SetInt("isSound", 1);
		else
			PlayerPrefs.SetInt("isSound", 0);
		
		PlayerPrefs.SetInt("craftID", craftID);
		PlayerPrefs.SetInt("skin1ID", skin1ID);
		PlayerPrefs.SetInt("skin2ID", skin2ID);
		PlayerPrefs.SetInt("skin3ID", skin3ID);
		PlayerPrefs.SetInt("iControlsScheme", iControlsScheme);
	}
	
	public virtual void Clear()
	{
		// With the flag cleared, a later Load keeps the defaults set here unless Save runs first.
		PlayerPrefs.SetInt("settingsSaveExist", 0);
		
		isMusic = true;
		isSound = true;
		craftID = 0;
		skin1ID = 0;
		skin2ID = 0;
		skin3ID = 0;
		iControlsScheme = ControlSchemes.tilt;
		
		SetupButtons();
	}
	
	public virtual void SetupButtons()
	{
		if (musicButton)
			musicButton.SwitchMe(isMusic);
		
		if (soundButton)
			soundButton.SwitchMe(isSound);
		
		if (controlsButton)
			controlsButton.SetChoice(iControlsScheme);
	}
	
	public virtual void OnButtonSwitchOn(string buttonID)
	{
		if (wasLoaded)
		{
			switch (buttonID)
			{
				case "sfx":
					isSound = true;
					
					// Looked up lazily in case the MusicPlayer did not exist when Awake ran.
					if (!musicPlayer && GameObject.Find("MusicPlayer"))
					{
						musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>();
					}
					
					if (musicPlayer)
					{
						musicPlayer.useSound = true;
						musicPlayer.PlayLooped(0, 0.15f);
					}
					break;
				case "mfx":
					isMusic = true;
					
					if (!musicPlayer && GameObject.Find("MusicPlayer"))
					{
						musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>();
					}
					
					if (musicPlayer)
					{
						musicPlayer.useMusic = true;
						musicPlayer.MusicFadeIn(21);
						musicPlayer.MusicFadeOut(20);
					}
					break;
			}
		}
	}
	
	public virtual void OnButtonSwitchOff(string buttonID)
	{
		if (wasLoaded)
		{
			switch (buttonID)
			{
				case "sfx":
					isSound = false;
					
					if (!musicPlayer && GameObject.Find("MusicPlayer"))
					{
						musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>();
					}
					
					if (musicPlayer)
					{
						musicPlayer.useSound = false;
						musicPlayer.StopLooped(0);
					}
					break;
				case "mfx":
					isMusic = false;
					
					if (!musicPlayer && GameObject.Find("MusicPlayer"))
					{
						musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>();
					}
					
					if (musicPlayer)
					{
						musicPlayer.useMusic = false;
						musicPlayer.MusicFadeOut();
					}
					break;
			}
		}
	}
	
	public virtual void OnButtonUp(string buttonID)
	{
		// Only these buttons write settings; changes made in between live only in memory.
		if (buttonID == "options_back" || buttonID == "start")
		{
			Save();
		}
	}
	
	public virtual void OnButtonChoiceChange(ButtonWithChoice buttonWithChoice)
	{
		// Other choice buttons are ignored; the choice id is stored directly as the scheme index.
		if (buttonWithChoice.buttonID == "controls")
		{
			iControlsScheme = buttonWithChoice.buttonChoiceID;
		}
	}
}
