/*
 * Holds perk charges and lets a player activate one perk from in-game buttons, after which further
 * perk buttons are ignored. Activation spends a charge, saves, and for the score and reactor perks
 * multiplies a game value once. Update then applies the repair perk's periodic extra life and the
 * head perk's one-time level jump. It also hides the perk panel after panelStayTime.
 */
using UnityEngine;

[System.Serializable]
public class PerksManager : MonoBehaviour
{	
	public Perk[] perks;
	public CraftCenterLittleScript craftCenterLittleScript;
	public Mesh repairMesh;
	public Mesh reactorMesh;
	public Mesh scoreMesh;
	public Mesh headMesh;
	public UIPanelAnimator perksPanel;
	public Transform activePerkPanel;
	public Transform activePerkIcon;
	public TextMesh repairQuant;
	public TextMesh reactorQuant;
	public TextMesh scoreQuant;
	public TextMesh headQuant;
	/// <summary>
	/// -1 means no perk is active; any other value is an index into perks.
	/// </summary>
	public int activePerk = -1;
	public float panelStayTime = 0.5f;
	private float panelDisappearCounter;
	private float repairCounter;
	private bool headStartApplied;
	public SpecialStatesManager specialStatesManager;
	private GameStateManager gameStateManager;
	private LevelsManager levelsManager;
	/// <summary>
	/// Lets Awake run repeatedly, as PerkConfigurer does, while UI setup and component lookups
	/// happen only once; Load still runs on every call.
	/// </summary>
	private bool wasAwaken;
	
	public virtual void Awake()
	{	
		Load();
		
		if (!wasAwaken)
		{
			if (repairQuant && reactorQuant && scoreQuant && headQuant)
			{
				repairQuant.text = perks[0].quantity.ToString();
				reactorQuant.text = perks[2].quantity.ToString();
				scoreQuant.text = perks[1].quantity.ToString();
				headQuant.text = perks[3].quantity.ToString();
			}
			
			if(activePerkPanel)
				activePerkPanel.gameObject.SetActiveRecursively(false);

			// Both components must be on the same GameObject, because Update, OnButtonUp and
			// ProcessPerk dereference them.
			gameStateManager = GetComponent<GameStateManager>();
			levelsManager = GetComponent<LevelsManager>();
			
			wasAwaken = true;
		}
	}
	
	public virtual void Update()
	{
		if (gameStateManager.GetGameState() != GameStates.menu)
		{
			if (activePerk != -1 && perksPanel && perksPanel.IsPresent())
			{
				// The counter accumulates only while the panel is present outside the menu, so the
				// panel hides e.g. 0.5 seconds after it appears.
				panelDisappearCounter += Time.deltaTime;
				
				if (panelDisappearCounter >= panelStayTime)
				{
					perksPanel.Appear(false);
				}
			}
			
			// Repair ticks only during active play; val is the interval, e.g. 10 gives one life
			// per 10 seconds.
			if (activePerk == 0 
			    && gameStateManager.GetGameState() != GameStates.startgame
			    && gameStateManager.GetGameState() != GameStates.endgame
			    && gameStateManager.GetGameState() != GameStates.pause)
			{
				repairCounter += Time.deltaTime;
				
				if (repairCounter >= perks[0].val)
				{
					// Reset to 0, so any overshoot beyond val is discarded.
					repairCounter = 0;
					gameStateManager.AddLife(1);
				}
			}
			else if (activePerk == 3
					&& gameStateManager.GetGameState() == GameStates.standard
			    	&& !headStartApplied)
			{
				// Set before jumping so the level change happens only once.
				headStartApplied = true;
				
				// val is truncated to an integer level, e.g. 3.7 becomes 3.
				levelsManager.SetCurrentLevel((int)perks[activePerk].val);
			}
		}
	}
	
	public virtual void Save()
	{
		for (int i = 0; i < perks.Length; i++)
		{
			PlayerPrefs.SetInt("perk" + perks[i].id + "quant", perks[i].quantity);
		}
		
		// Tells Load that the quantity keys exist.
		PlayerPrefs.SetInt("perksSaved", 1);
	}
	
	public virtual void Load()
	{
		// Without the flag, the in-memory quantities are kept, whether inspector values or the
		// ones set by Clear.
		if (PlayerPrefs.GetInt("perksSaved") != 0)
		{
			for (int i = 0; i < perks.Length; i++)
			{
				perks[i].quantity = PlayerPrefs.GetInt("perk" + perks[i].id + "quant");
			}
		}
	}
	
	public virtual void Clear()
	{
		PlayerPrefs.SetInt("perksSaved", 0);
		
		for (int i = 0; i < perks.Length; i++)
		{
			// Only memory and the flag are reset; the old quantity keys stay, but Load ignores
			// them until the next Save.
			perks[i].quantity = 3;
		}
	}
	
	public virtual void OnButtonUp(string buttonID)
	{
		// Ignored while a perk is already active or the game is in the menu.
		if (activePerk == -1 && gameStateManager.GetGameState() != GameStates.menu)
		{
			switch (buttonID)
			{
			case "repair_on":
				ProcessPerk(0, repairQuant);
				
				if (activePerkIcon)
				{
					(activePerkIcon.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = repairMesh;
				}
				break;
			case "reactor_on":
				ProcessPerk(2, reactorQuant);
				
				if (activePerkIcon)
				{
					(activePerkIcon.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = reactorMesh;
				}
				break;
			case "score_on":
				ProcessPerk(1, scoreQuant);
				
				if (activePerkIcon)
				{
					(activePerkIcon.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = scoreMesh;
				}
				break;
			case "head_on":
				ProcessPerk(3, headQuant);
				
				if (activePerkIcon)
				{
					(activePerkIcon.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = headMesh;
				}
				break;
			}
		}
	}
	
	public virtual void ProcessPerk(int id, TextMesh quantDisp)
	{
		// With no charges left, nothing activates, but Save still runs below.
		if (perks[id].quantity > 0)
		{
			activePerk = id;
			perks[id].quantity = perks[id].quantity-1;
			
			if (quantDisp)
				quantDisp.text = perks[id].quantity.ToString();
			
			if (activePerkPanel)
				activePerkPanel.gameObject.SetActiveRecursively(true);
				
			// Applied once at activation, e.g. val 1.5 on a baseMultiplier of 2 gives 3.
			if (id == 2)
				specialStatesManager.energyPortion = specialStatesManager.energyPortion * perks[id].val;
			else if (id == 1)
				levelsManager.baseMultiplier = levelsManager.baseMultiplier * perks[id].val;
		}
		
		Save();
	}
}
