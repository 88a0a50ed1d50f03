/*
 * Drives the upgrade shop screen for four upgrades taken by position from the upgrade manager.
 * Awake wakes the manager, which loads saved levels, before reading the upgrades. It then draws
 * the level bars and next-level prices, which are redrawn on each enable and after each purchase.
 * An upgrade button that is not yet at max stores that upgrade as pending and opens either a
 * confirm screen or a not-enough-credits screen, depending on the next level's price. The yes
 * button then deducts that price, raises the level and refreshes the display, and the upgrades
 * back button saves levels and stats.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class UpgradeConfigurer : ButtonListener {
	public UpgradeManager upgradeManager;
	public MainMenuManager mainMenuManager;
	public StatsManager statsManager;
	public CreditsPrinter creditsPrinter;
	public TextMesh happyText;
	public TextMesh sadText;
	public Transform[] shieldsLevel;
	public Transform[] magnetLevel;
	public Transform[] energyLevel;
	public Transform[] agilityLevel;
	public TextMesh shieldsDesc;
	public TextMesh magnetDesc;
	public TextMesh energyDesc;
	public TextMesh agilityDesc;
	private Upgrade shieldsUpgr;
	private Upgrade magnetUpgr;
	private Upgrade energyUpgr;
	private Upgrade agilityUpgr;
	private Upgrade pendingUpgrade;

	
	public virtual void  Awake (){
		// Must run before the upgrades are read so that saved levels are loaded and applied; the
		// manager's own guard makes repeat calls do nothing.
		upgradeManager.Awake();	
		// Positions in the array are fixed: 0 is shields, 1 energy, 2 magnet and 3 agility.
		shieldsUpgr = upgradeManager.upgrades[ 0 ];
		energyUpgr = upgradeManager.upgrades[ 1 ];
		magnetUpgr = upgradeManager.upgrades[ 2 ];
		agilityUpgr = upgradeManager.upgrades[ 3 ];
		SetupLevelBars();
		SetupPrices();
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnEnable (){
		SetupLevelBars();
		SetupPrices();
	}
	
	public virtual void  SetupLevelBars (){
		int i;
		// Level L lights bars 0 through L. At level 2 the first three bars are active and the rest
		// are switched off, so each bar array needs at least currentLevel + 1 entries.
		for( i = 0; i < shieldsUpgr.GetCurrentLevel() + 1; i++ )shieldsLevel[ i ].gameObject.active = true;
		for( i = shieldsUpgr.GetCurrentLevel() + 1; i < shieldsLevel.Length; i++ )shieldsLevel[ i ].gameObject.active = false;
		for( i = 0; i < energyUpgr.GetCurrentLevel() + 1; i++ )energyLevel[ i ].gameObject.active = true;
		for( i = energyUpgr.GetCurrentLevel() + 1; i < energyLevel.Length; i++ )energyLevel[ i ].gameObject.active = false;
		for( i = 0; i < magnetUpgr.GetCurrentLevel() + 1; i++ )magnetLevel[ i ].gameObject.active = true;
		for( i = magnetUpgr.GetCurrentLevel() + 1; i < magnetLevel.Length; i++ )magnetLevel[ i ].gameObject.active = false;
		for( i = 0; i < agilityUpgr.GetCurrentLevel() + 1; i++ )agilityLevel[ i ].gameObject.active = true;
		for( i = agilityUpgr.GetCurrentLevel() + 1; i < agilityLevel.Length; i++ )agilityLevel[ i ].gameObject.active = false;
	}
	
	public virtual void  SetupPrices (){
		var upgradeCaption = "Upgrade: ";
		var maxAtLevelCaption = "At max!";
		// Shows the next level's price, read from itemsForLevels at currentLevel + 1. When that
		// index would pass the last value, the caption reads "At max!" instead.
		if( shieldsUpgr.GetCurrentLevel() + 1 < shieldsUpgr.valuesForLevels.Length ) shieldsDesc.text = upgradeCaption + shieldsUpgr.itemsForLevels[ shieldsUpgr.GetCurrentLevel() + 1 ].price; else shieldsDesc.text = maxAtLevelCaption;
		if( energyUpgr.GetCurrentLevel() + 1 < energyUpgr.valuesForLevels.Length ) energyDesc.text = upgradeCaption + energyUpgr.itemsForLevels[ energyUpgr.GetCurrentLevel() + 1 ].price;	else energyDesc.text = maxAtLevelCaption;
		if( magnetUpgr.GetCurrentLevel() + 1 < magnetUpgr.valuesForLevels.Length ) magnetDesc.text = upgradeCaption + magnetUpgr.itemsForLevels[ magnetUpgr.GetCurrentLevel() + 1 ].price;	else magnetDesc.text = maxAtLevelCaption;
		if( agilityUpgr.GetCurrentLevel() + 1 < agilityUpgr.valuesForLevels.Length ) agilityDesc.text = upgradeCaption + agilityUpgr.itemsForLevels[ agilityUpgr.GetCurrentLevel() + 1 ].price;else agilityDesc.text = maxAtLevelCaption;
	}
	
	public override void  OnButtonUp ( string buttonID  ){
		if( buttonID == "shields_upgr" ){
			// A button pressed at the last level does nothing, so no pending upgrade is set beyond
			// the arrays.
			if( shieldsUpgr.GetCurrentLevel() < shieldsUpgr.valuesForLevels.Length - 1 ){
				pendingUpgrade = shieldsUpgr;
				ProcessPendingUpgrade();
			}
		}else if(	buttonID == "energy_upgr" ){
			if( energyUpgr.GetCurrentLevel() < energyUpgr.valuesForLevels.Length - 1 ){
				pendingUpgrade = energyUpgr;
				ProcessPendingUpgrade();
			}
		}else if(	buttonID == "magnet_upgr" ){
			if( magnetUpgr.GetCurrentLevel() < magnetUpgr.valuesForLevels.Length - 1 ){
				pendingUpgrade = magnetUpgr;
				ProcessPendingUpgrade();
			}
		}else if(	buttonID == "agility_upgr" ){
			if( agilityUpgr.GetCurrentLevel() < agilityUpgr.valuesForLevels.Length - 1 ){
				pendingUpgrade = agilityUpgr;
				ProcessPendingUpgrade();
			}
		}else if(	buttonID == "upgrades_back" ){
			upgradeManager.Save();
			statsManager.overallStats.SaveStats();
		}else if(	buttonID == "upgradeconf_back" ){
			mainMenuManager.SetScreenLeft( "upgrades" );
		}else if(	buttonID == "upgradeconf_yes" ){
			// Uses the pendingUpgrade set by the last upgrade button, and this screen only appears
			// after ProcessPendingUpgrade found enough credits. The price is read before the level
			// rises, so the amount charged is the one that was shown.
			statsManager.overallStats.AddMyCredits( 0 - pendingUpgrade.itemsForLevels[ pendingUpgrade.GetCurrentLevel() + 1 ].price );
			pendingUpgrade.AddCurrentLevel();
			creditsPrinter.Print();
			SetupLevelBars();
			SetupPrices();
			mainMenuManager.SetScreenLeft( "upgrades" );
			statsManager.overallStats.AddUpgradesCount();
		}
	}

	public virtual void  ProcessPendingUpgrade (){
		var currentMoney = statsManager.overallStats.GetMyCredits();
		// Equal credits are enough: 100 credits buy a level priced at 100.
		if( currentMoney >= pendingUpgrade.itemsForLevels[ pendingUpgrade.GetCurrentLevel() + 1 ].price ){
			SetHappyText();
			mainMenuManager.SetScreenRight( "upgrade_ensure" );
		}else{
			SetSadText();
			mainMenuManager.SetScreenRight( "upgrade_notenough" );
		}
	}
	
	public virtual void  SetHappyText (){
		var caption1 = "are you sure\n you want to spend\n";
		var caption2 = " kions\n for upgrading ";
		var caption3 = "\n to level ";
		var caption4 = "?";
		var priceString = pendingUpgrade.itemsForLevels[ pendingUpgrade.GetCurrentLevel() + 1 ].price.ToString();
		// Displayed levels are one-based, so the next level shows as currentLevel + 2. From
		// internal level 0, the text offers level 2.
		var nextLevelString = ( pendingUpgrade.GetCurrentLevel() + 2 ).ToString();
		happyText.text =  caption1 + priceString + caption2 + pendingUpgrade.name + caption3 + nextLevelString + caption4;
	}
	
	public virtual void  SetSadText (){
		var caption1 = "not enough kions\n for upgrading ";
		var caption2 = "\n to level ";
		var nextLevelString = ( pendingUpgrade.GetCurrentLevel() + 2 ).ToString();
		sadText.text = caption1 + pendingUpgrade.name + caption2 + nextLevelString;
	}
}
