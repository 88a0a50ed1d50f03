/*
 * Runs the perk shop screen, showing each perk's pack price and owned charges. Pressing a perk
 * button stores that perk as pending and opens either a confirmation screen or a
 * not-enough-credits screen, depending on the player's credits. Confirming deducts the price and
 * adds five charges. Quantities and credits are written to PlayerPrefs only by the perks_back
 * button.
 */
using UnityEngine;

[System.Serializable]
public class PerkConfigurer : ButtonListener
{
	public PerksManager perksManager;
	public MainMenuManager mainMenuManager;
	public StatsManager statsManager;
	public CreditsPrinter creditsPrinter;
	public TextMesh happyText;
	public TextMesh sadText;
	public TextMesh repairDesc;
	public TextMesh scoreDesc;
	public TextMesh reactorDesc;
	public TextMesh headDesc;
	public TextMesh repairQuant;
	public TextMesh scoreQuant;
	public TextMesh reactorQuant;
	public TextMesh headQuant;
	private Perk repairPerk;
	private Perk scorePerk;
	private Perk reactorPerk;
	private Perk headPerk;
	/// <summary>
	/// Set by the last perk button; perkconf_yes and both text builders require it to be non-null.
	/// </summary>
	private Perk pendingPerk;
	
	public virtual void Awake()
	{
		// Reloads quantities from PlayerPrefs first; perks must hold at least four entries, in the
		// order repair, score, reactor, head.
		perksManager.Awake();
		
		repairPerk = perksManager.perks[0];
		scorePerk = perksManager.perks[1];
		reactorPerk = perksManager.perks[2];
		headPerk = perksManager.perks[3];	
		
		SetupPrices();
		SetupQuantities();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnEnable()
	{
		// Repeated on enable so the screen shows current quantities each time it reopens.
		perksManager.Awake();
		
		repairPerk = perksManager.perks[0];
		scorePerk = perksManager.perks[1];
		reactorPerk = perksManager.perks[2];
		headPerk = perksManager.perks[3];	
		
		SetupPrices();
		SetupQuantities();
	}
	
	public virtual void SetupPrices()
	{
		// A price of 200 gives "Get 5 for: 200".
		string strPrice = "Get 5 for: ";
		repairDesc.text = strPrice + repairPerk.shopItem.price;
		scoreDesc.text = strPrice + scorePerk.shopItem.price;
		reactorDesc.text = strPrice + reactorPerk.shopItem.price;
		headDesc.text = strPrice + headPerk.shopItem.price;
	}
	
	public virtual void SetupQuantities()
	{
		// A quantity of 7 shows as "x7".
		string strMult = "x";
		repairQuant.text = strMult + repairPerk.quantity;
		scoreQuant.text = strMult + scorePerk.quantity;
		reactorQuant.text = strMult + reactorPerk.quantity;
		headQuant.text = strMult + headPerk.quantity;
	}
	
	public override void OnButtonUp(string buttonID)
	{
		switch (buttonID)
		{
		case "repair_perk":
			pendingPerk = repairPerk;
			ProcessPendingPerk();
			break;
			
		case "reactor_perk":
			pendingPerk = reactorPerk;
			ProcessPendingPerk();
			break;
			
		case "score_perk":
			pendingPerk = scorePerk;
			ProcessPendingPerk();
			break;
			
		case "head_perk":
			pendingPerk = headPerk;
			ProcessPendingPerk();
			break;
			
		case "perks_back":
			perksManager.Save();
			statsManager.overallStats.SaveStats();
			break;
			
		case "perkconf_back":
			mainMenuManager.SetScreenLeft("perks");
			break;
			
		case "perkconf_yes":
			// Subtracts the price by adding its negative; affordability was checked earlier in
			// ProcessPendingPerk.
			statsManager.overallStats.AddMyCredits(-pendingPerk.shopItem.price);
			pendingPerk.quantity = pendingPerk.quantity + 5;
			creditsPrinter.Print();
			// Labels are refreshed because the quantity has just changed.
			SetupQuantities();
			mainMenuManager.SetScreenLeft("perks");
			break;
		}
	}
	
	public virtual void ProcessPendingPerk()
	{
		int credits = statsManager.overallStats.GetMyCredits();
		
		// Inclusive, so credits exactly equal to the price are enough.
		if (credits >= pendingPerk.shopItem.price)
		{
			SetHappyText();
			mainMenuManager.SetScreenRight("perks_ensure");
		}
		else
		{
			SetSadText();
			mainMenuManager.SetScreenRight("perks_notenough");
		}
	}
	
	public virtual void SetHappyText()
	{
		string strBegin = "are you sure\n you want to spend\n";
		string strMidd = " kions for 5 charges of\n'";
		string strEnds = "' perk?";
		string strPrice = pendingPerk.shopItem.price.ToString();
		string strName = pendingPerk.name.ToString();
		
 		// A price of 200 and a perk named repair end the question with "200 kions for 5 charges
 		// of\n'repair' perk?".
 		happyText.text = strBegin + strPrice + strMidd + strName + strEnds;
	}
	
	public virtual void SetSadText()
	{
		string strBegin = "not enough kions\n for 5 charges of\n'";
		string strEnds = "' perk";
		string strName = pendingPerk.name.ToString();
		
 		sadText.text = strBegin + strName + strEnds;
	}
}
