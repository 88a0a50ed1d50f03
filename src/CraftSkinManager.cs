/*
 * Runs the craft skin screen of the menu: it shows the chosen skin texture on each of three craft
 * models, disables the race button while the chosen skin is not unlocked, and handles buying skins
 * with credits. The settings manager's craftID picks which craft's arrays are used, and its skin
 * IDs index that craft's skin, shop item and unlock arrays. Unlock flags persist in PlayerPrefs
 * through Save and Load. Button events arrive through the ButtonListener override and the
 * choice-change callback, and each ends by refreshing the textures, locks or captions it touches.
 */
using UnityEngine;

[System.Serializable]
public class CraftSkinManager : ButtonListener {
	
	// SUPERCLASS 	***********************************
	// ButtonListener
	// ***********************************
	
	// BUTTONS 	***********************************	 	
	// craft_skin
	//  reset_yes
	// ***********************************
	
	
	public SettingsManager settingsManager;
	public MainMenuManager mainMenuManager;
	public StatsManager statsManager;
	
	public TriDeButton raceNowBut;
	
	public Renderer craft1Renderer;
	public Renderer craft2Renderer;
	public Renderer craft3Renderer;
	
	public Texture[] craft1Skins;
	public Texture[] craft2Skins;
	public Texture[] craft3Skins;
	
	public ShopItem[] craft1ShopItems;
	public ShopItem[] craft2ShopItems;
	public ShopItem[] craft3ShopItems;
	
	public bool[] craft1Unlocked;
	public bool[] craft2Unlocked;
	public bool[] craft3Unlocked;
	
	public TriDeButton craft1Lock;
	public TriDeButton craft2Lock;
	public TriDeButton craft3Lock;
	
	public TriDeMultiChoiceButton skinChoiceBut;
	
	public TextMesh happyText;
	public TextMesh sadText;
	public CreditsPrinter creditsPrinter;
	
	public TextMesh tapToChangeCaption;
	
	//captions for locks on screen
	public TextMesh lock1UpText;
	public TextMesh lock1UpTextShadow;
	
	public TextMesh lock2UpText;
	public TextMesh lock2UpTextShadow;
	
	public TextMesh lock3UpText;
	public TextMesh lock3UpTextShadow;
	

	public virtual void Update () {
		
	}
	
	//@Events
	//-------
	public virtual void Awake()
	{
		
		// Load runs first so the unlock flags are restored before SetupSkins and SetupLocks read
		// them; the settings manager and race button are woken by hand here so the skin IDs and
		// button are ready before use, as Unity does not fix the Awake order across objects.
		Load();
		settingsManager.Awake();
		raceNowBut.Awake();
		SetupSkins();
		SetupLocks();
		
	}

	/// <summary>
	/// The chosen index becomes the current craft's skin ID and is applied to that craft's shared
	/// material, so every renderer using that material changes too; locks and captions are then
	/// refreshed for the new skin.
	/// </summary>
	public virtual void OnButtonChoiceChange (ButtonWithChoice buttonWithChoice) {
		
		if(buttonWithChoice.buttonID=="craft_skin")
		{
			if(settingsManager.craftID==0)
			{
				settingsManager.skin1ID=buttonWithChoice.buttonChoiceID;
				
				craft1Renderer.sharedMaterial.SetTexture("_MainTex", craft1Skins[settingsManager.skin1ID]);
				
			}else if(settingsManager.craftID==1)
			{
				settingsManager.skin2ID=buttonWithChoice.buttonChoiceID;
				
				craft2Renderer.sharedMaterial.SetTexture("_MainTex", craft2Skins[settingsManager.skin2ID]);
			}else if(settingsManager.craftID==2)
			{
				settingsManager.skin3ID=buttonWithChoice.buttonChoiceID;
				
				craft3Renderer.sharedMaterial.SetTexture("_MainTex", craft3Skins[settingsManager.skin3ID]);
			}
			
			SetupLocks();
			SetupTexts();
			
		}
		
	}
	
	/// <summary>
	/// Applies all three stored skins, then sets the single skin picker to the current craft's
	/// skin; for craftID 1 and 2 the picker is disabled and its caption hidden while entry 0 of the
	/// unlock array, the craft itself, is still locked.
	/// </summary>
	public virtual void SetupSkins () {
		
		craft1Renderer.sharedMaterial.SetTexture("_MainTex", craft1Skins[settingsManager.skin1ID]);
		craft2Renderer.sharedMaterial.SetTexture("_MainTex", craft2Skins[settingsManager.skin2ID]);
		craft3Renderer.sharedMaterial.SetTexture("_MainTex", craft3Skins[settingsManager.skin3ID]);
		
		if(settingsManager.craftID==0)
		{
			skinChoiceBut.SetChoice(settingsManager.skin1ID);
			skinChoiceBut.SetButtonState(ButtonStates.active);
			
			tapToChangeCaption.gameObject.active=true;
		}else if(settingsManager.craftID==1)
		{
			
			skinChoiceBut.SetChoice(settingsManager.skin2ID);
			
			if(!craft2Unlocked[0])
			{
				skinChoiceBut.SetButtonState(ButtonStates.inactive);
				
				tapToChangeCaption.gameObject.active=false;
			}else{
				skinChoiceBut.SetButtonState(ButtonStates.active);
				
				tapToChangeCaption.gameObject.active=true;
			}
			
			
		}else if(settingsManager.craftID==2){
			

			
			skinChoiceBut.SetChoice(settingsManager.skin3ID);
			
			if(!craft3Unlocked[0])
			{
				skinChoiceBut.SetButtonState(ButtonStates.inactive);
				
				tapToChangeCaption.gameObject.active=false;
			}else{
				skinChoiceBut.SetButtonState(ButtonStates.active);

				tapToChangeCaption.gameObject.active=true;
			}
			
			
		}
		
	}
	
	//check if we need to disable race now button and have to unlock, or switch them back
	public virtual void SetupLocks () {
		
		// For the current craft, disables the race button and shows the lock while the selected
		// skin is not unlocked, otherwise enables the race button and hides the lock; the active
		// check avoids re-activating a lock hierarchy that is already shown.
		if(settingsManager.craftID==0)
		{
		
			if(!craft1Unlocked[settingsManager.skin1ID])
			{
				
				raceNowBut.SetButtonState(ButtonStates.inactive);
			
				if(!craft1Lock.gameObject.active)
					craft1Lock.gameObject.SetActiveRecursively(true);
				
			}else{
				
				raceNowBut.SetButtonState(ButtonStates.active);
				craft1Lock.gameObject.SetActiveRecursively(false);
				
			}
			
		}else if(settingsManager.craftID==1)
		{
			
			if(!craft2Unlocked[settingsManager.skin2ID])
			{
				
				raceNowBut.SetButtonState(ButtonStates.inactive);
			
				if(!craft2Lock.gameObject.active)
					craft2Lock.gameObject.SetActiveRecursively(true);
				
			}else{
				
				raceNowBut.SetButtonState(ButtonStates.active);
				craft2Lock.gameObject.SetActiveRecursively(false);
				
				
			}
			
		}else if(settingsManager.craftID==2)
		{
			
			if(!craft3Unlocked[settingsManager.skin3ID])
			{
				
				raceNowBut.SetButtonState(ButtonStates.inactive);
			
				if(!craft3Lock.gameObject.active)
					craft3Lock.gameObject.SetActiveRecursively(true);
				
			}else{
				
				raceNowBut.SetButtonState(ButtonStates.active);
				craft3Lock.gameObject.SetActiveRecursively(false);
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Display numbers are one-based, so skin1ID 2 shows color scheme 3; for craftID 1 and 2 a
	/// locked entry 0 shows the craft number instead, because the craft must be bought before its
	/// schemes.
	/// </summary>
	public virtual void SetupTexts () {
		
		if(settingsManager.craftID==0)
		{
			
			craft1Lock.SetCaption("unlock for "+craft1ShopItems[settingsManager.skin1ID].price +" kions");
			
			lock1UpText.text="color scheme "+(settingsManager.skin1ID+1);
			lock1UpTextShadow.text="color scheme "+(settingsManager.skin1ID+1);
			
		}else if(settingsManager.craftID==1)
		{
			
			craft2Lock.SetCaption("unlock for "+craft2ShopItems[settingsManager.skin2ID].price +" kions");
			
			if(!craft2Unlocked[0]) //if hull is locked they can only buy hull
			{
				
				lock2UpText.text="craft "+(settingsManager.craftID+1);
				lock2UpTextShadow.text="craft "+(settingsManager.craftID+1);
				
			}else{//if not locked they can buy only color schemes
			
				lock2UpText.text="color scheme "+(settingsManager.skin2ID+1);
				lock2UpTextShadow.text="color scheme "+(settingsManager.skin2ID+1);
			}
			
		}else if(settingsManager.craftID==2)
		{
			
			craft3Lock.SetCaption("unlock for "+craft3ShopItems[settingsManager.skin3ID].price +" kions");
			
			if(!craft3Unlocked[0]) //if hull is locked they can only buy hull
			{
				
				lock3UpText.text="craft "+(settingsManager.craftID+1);
				lock3UpTextShadow.text="craft "+(settingsManager.craftID+1);
				
			}else{
				
				lock3UpText.text="color scheme "+(settingsManager.skin3ID+1);
				lock3UpTextShadow.text="color scheme "+(settingsManager.skin3ID+1);
			}
			
		}
		
	}

	/// <summary>
	/// Writes one 0/1 PlayerPrefs integer per unlock entry, keyed by craft and index, e.g.
	/// craft2Unlocked[1] goes to craft2Skin1Unlocked, then sets the flag that tells Load these keys
	/// exist.
	/// </summary>
	public virtual void Save(){
		
		for(int i=0;i<craft1Unlocked.Length;i++)
		{
			
			if(craft1Unlocked[i])
			{
				PlayerPrefs.SetInt("craft1Skin"+i+"Unlocked",1);
			}else{
				
				PlayerPrefs.SetInt("craft1Skin"+i+"Unlocked",0);
			}
			
		}
		
		for(int i=0;i<craft2Unlocked.Length;i++)
		{
			
			if(craft2Unlocked[i])
			{
				PlayerPrefs.SetInt("craft2Skin"+i+"Unlocked",1);
			}else{
				
				PlayerPrefs.SetInt("craft2Skin"+i+"Unlocked",0);
			}
			
		}
		
		for(int i=0;i<craft3Unlocked.Length;i++)
		{
			
			if(craft3Unlocked[i])
			{
				PlayerPrefs.SetInt("craft3Skin"+i+"Unlocked",1);
			}else{
				
				PlayerPrefs.SetInt("craft3Skin"+i+"Unlocked",0);
			}
			
		}
		
		PlayerPrefs.SetInt("craftUnlocksSaved",1); // flag to remember if this data is in prefs
		
	}
	
	public virtual void Load(){
		
		// Without the saved flag nothing is read and the arrays keep their current values, such as
		// those set in the inspector.
		if(PlayerPrefs.GetInt("craftUnlocksSaved")==1)
		{
			for(int i=0;i<craft1Unlocked.Length;i++)
			{
				
				if(PlayerPrefs.GetInt("craft1Skin"+i+"Unlocked")>0)
				{
					craft1Unlocked[i]=true;
				}else{
					craft1Unlocked[i]=false;
				}
				
			}
			
			for(int i=0;i<craft2Unlocked.Length;i++)
			{
				
				if(PlayerPrefs.GetInt("craft2Skin"+i+"Unlocked")>0)
				{
					craft2Unlocked[i]=true;
				}else{
					craft2Unlocked[i]=false;
				}
				
			}
			
			for(int i=0;i<craft3Unlocked.Length;i++)
			{
				
				if(PlayerPrefs.GetInt("craft3Skin"+i+"Unlocked")>0)
				{
					craft3Unlocked[i]=true;
				}else{
					craft3Unlocked[i]=false;
				}
				
			}
			
		}
		
	}
	
	//if user chose "reset" button, write 0 everywhere, the only unlock is first
	public virtual void Clear () {
		
		// Scheme 0 of the first craft stays unlocked and every other key is zeroed; Load then
		// copies the result back into the arrays.
		PlayerPrefs.SetInt("craft1Skin0Unlocked",1); // FIRST ELEMENT
		
		for(int i=1;i<craft1Unlocked.Length;i++)
		{
			PlayerPrefs.SetInt("craft1Skin"+i+"Unlocked",0);
		}
		
		for(int i=0;i<craft2Unlocked.Length;i++)
		{
			PlayerPrefs.SetInt("craft2Skin"+i+"Unlocked",0);
		}
		
		for(int i=0;i<craft3Unlocked.Length;i++)
		{
			PlayerPrefs.SetInt("craft3Skin"+i+"Unlocked",0);
		}
		
		Load();
		
		
	}
	
	
	public override void OnButtonUp (string buttonID) {
		
		if(buttonID=="craft_left" || buttonID=="craft_right" || buttonID=="reset_yes")
		{
			SetupSkins();
			
		}else if(buttonID=="craft1lock" && !(settingsManager==null) && !(settingsManager.skin1ID==0) || buttonID=="craft2lock" || buttonID=="craft3lock")
		{
			
			// Because && binds tighter than ||, the craft1lock case needs a settings manager and a
			// non-zero skin1ID, while craft2lock and craft3lock always reach this check; the
			// result picks the confirm or not-enough screen and fills its text.
			if(CanAfford())
			{
				SetHappyText();
				mainMenuManager.SetScreenLeft("unlock_ensure");
			}else{
				SetSadText();
				mainMenuManager.SetScreenLeft("unlock_notenough");
			}
			
			
			
			
		}else if(buttonID=="unlockconf_back")
		{
			mainMenuManager.SetScreenRight("mainmenu");
		}else if(buttonID=="unlockconf_yes")
		{
			
			//spent money
			if(settingsManager.craftID==0)
			{
				
				// The price is passed negated to AddMyCredits to deduct it, and the entry for the
				// current craft and skin is marked unlocked.
				statsManager.overallStats.AddMyCredits(0-craft1ShopItems[settingsManager.skin1ID].price);
				craft1Unlocked[settingsManager.skin1ID]=true;
			}else if(settingsManager.craftID==1)
			{
				
				statsManager.overallStats.AddMyCredits(0-craft2ShopItems[settingsManager.skin2ID].price);
				craft2Unlocked[settingsManager.skin2ID]=true;
			}else if(settingsManager.craftID==2)
			{
				
				statsManager.overallStats.AddMyCredits(0-craft3ShopItems[settingsManager.skin3ID].price);
				craft3Unlocked[settingsManager.skin3ID]=true;
			}
			
			// Refreshes the locks, skin picker and credit display for the purchase, returns to the
			// main menu, and persists the unlock flags and then the stats.
			SetupLocks();
			SetupSkins();
			creditsPrinter.Print();
			mainMenuManager.SetScreenRight("mainmenu");
			Save();
			//touch stats and save
			statsManager.overallStats.SaveStats();
			
		}
		
		
		
	}
	
	
	//@SetText
	public virtual void SetHappyText()
	{
		
		// Builds the question as beginning + price + ending; for craftID 1 and 2, skin ID 0 asks
		// about the craft rather than a skin, e.g. craftID 1, skin2ID 0 and price 300 ends with
		// spend 300 kions for unlocking selected craft?
		string beginning=null;
		string ending=null;
		int price=0;
		
		if(settingsManager.craftID==0)
		{
			
			beginning="are you sure\n you want to spend\n";
			ending=" kions\n for unlocking selected skin?";
			price=craft1ShopItems[settingsManager.skin1ID].price;
			
		}else if(settingsManager.craftID==1)
		{
			
			if(settingsManager.skin2ID!=0)
			{
				beginning="are you sure\n you want to spend\n";
				ending=" kions\n for unlocking selected skin?";
			}else{
				beginning="are you sure\n you want to spend\n";
				ending=" kions\n for unlocking selected craft?";
			}
			
			price=craft2ShopItems[settingsManager.skin2ID].price;
			
		}else if(settingsManager.craftID==2)
		{
			
			if(settingsManager.skin3ID!=0)
			{
				beginning="are you sure\n you want to spend\n";
				ending=" kions\n for unlocking selected skin?";
			}else{
				beginning="are you sure\n you want to spend\n";
				ending=" kions\n for unlocking selected craft?";
			}
			
			
			price=craft3ShopItems[settingsManager.skin3ID].price;
		}
		
		happyText.text=beginning+price+ending;
		
	}
	
	public virtual void SetSadText()
	{
		
		// Skin wording covers craftID 0 and any non-zero skin of craftID 1 and 2; skin ID 0 of
		// those crafts, the craft itself, gets the craft wording.
		if(settingsManager.craftID==0 || (settingsManager.craftID==1 && settingsManager.skin2ID!=0) || (settingsManager.craftID==2 && settingsManager.skin3ID!=0))
		{
			sadText.text="Not enough kions\n for unlocking selected skin";
		}else if(settingsManager.craftID==1 && settingsManager.skin2ID==0)
		{
			sadText.text="Not enough kions\n for unlocking selected craft";
		}else if(settingsManager.craftID==2 && settingsManager.skin3ID==0)
		{
			sadText.text="Not enough kions\n for unlocking selected craft";
		}
		
	}
	
	//@Menus
	public virtual bool CanAfford()
	{
		
		// Compares the current craft's price for the selected skin with the credits, and equality
		// counts as affordable, e.g. price 500 with 500 credits returns true; for a craftID
		// outside 0 to 2 the price stays 0, which passes whenever credits are not negative.
		int price=0;
		
		if(settingsManager.craftID==0)
		{
			price=craft1ShopItems[settingsManager.skin1ID].price;
		}else if(settingsManager.craftID==1)
		{
			price=craft2ShopItems[settingsManager.skin2ID].price;
		}else if(settingsManager.craftID==2)
		{
			price=craft3ShopItems[settingsManager.skin3ID].price;
		}
		
		return (price>statsManager.overallStats.GetMyCredits()) ? false : true ;

	}
	
}
