/*
 * Manages an energy pool that pays for two timed modes, dash and slow motion, switching the game
 * state into and out of them. Each frame it spends energy while a mode is on, applies that mode's
 * multiplier to the standard speed, ends modes whose request was dropped or whose energy ran out
 * once their minimum time has passed, and refreshes both buttons. Input calls DashSwitchTry and
 * SlomoSwitchTry with the pressed state, and the stored request lets UpdateSwitching end the mode
 * later. Every energy change goes through SetEnergy, which clamps the value and reports it to the
 * GUI.
 */
using System;
using UnityEngine;


[System.Serializable]
public class SpecialStatesManager : MonoBehaviour
{

	public GameStateManager gameStateManager;
	public SettingsManager settingsManager;
    private TriDeGuiManager tridgui;
    private float energy = 20;
	public CraftController theCraft;
    public float initialEnergy = 20;
    public float maxEnergy = 20;
	public float energyPortion = 0.05f;
	public float slomoEnergyConsumption = 2;
	public float dashEnergyConsumption = 3;
	public float consumeEnergyEvery = 0.5f;
	public float dashSpeedMultiplier = 2f;
	public float slomoSpeedMultiplier = 0.5f;
	public float minDashTime = 0.5f;
	public float minSlomoTime = 0.5f;
    public TriDeButton dashButton;
    public TriDeButton slomoButton;
    public TriDeButton dashAlternative;
    public TriDeButton slomoAlternative;
    public float invincibilityAfterDash = 1;
    private float currentDashSpeed;
    private float currentSlomoSpeed;
    /// <summary>
    /// Energy needed to enter a mode, equal to the cost of its minimum duration; computed in Awake.
    /// </summary>
    private float minDashEnergy;
    private float minSlomoEnergy;
    private float timeInDash;
    private float timeInSlomo;
    private bool dashOnRequested;
    private bool slomoOnRequested;
    /// <summary>
    /// Shared by dash and slow motion and left untouched outside them, so a partial interval
    /// carries into the next mode.
    /// </summary>
    private float energyTimeCounter = 0;
    private MusicPlayer musicPlayer;
	
	public virtual void Awake ()
	{
        energy = initialEnergy;
        // Falls back to the parent object's GameStateManager when none is assigned in the
        // inspector.
        if (gameStateManager == null)
		{
			gameStateManager = (GameStateManager) transform.parent.GetComponent(typeof(GameStateManager));
		}
		if (gameStateManager == null)
		{
			UnityEngine.Debug.LogError("SpecialStatesManager can't find GameStateManager!");
		}
        // Consumption is charged per consumeEnergyEvery seconds, so dividing by it gives a
        // per-second rate. With the defaults, dash needs 3 / 0.5 * 0.5 = 3 energy and slow motion
        // needs 2 / 0.5 * 0.5 = 2.
        minDashEnergy = (dashEnergyConsumption / consumeEnergyEvery) * minDashTime;
        minSlomoEnergy = (slomoEnergyConsumption / consumeEnergyEvery) * minSlomoTime;
        tridgui = gameStateManager.tridgui;
        tridgui.SetupEnergy(maxEnergy, initialEnergy);
        // Runs only when both alternatives are assigned. The slide scheme hides the default
        // buttons and uses the alternatives in their place; any other scheme hides the
        // alternatives.
        if (settingsManager && dashAlternative && slomoAlternative)
        {
            if (settingsManager.iControlsScheme == ControlSchemes.slide)
            {
                dashButton.gameObject.SetActiveRecursively(false);
                slomoButton.gameObject.SetActiveRecursively(false);
                dashButton = dashAlternative;
                slomoButton = slomoAlternative;
            }
            else
            {
                dashAlternative.gameObject.SetActiveRecursively(false);
                slomoAlternative.gameObject.SetActiveRecursively(false);
            }
        }
        // The music player is optional and found by object name. The switch methods retry this
        // lookup if it was missing here.
        if (GameObject.Find("MusicPlayer") != null) musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
    }
	

	/// <summary>
	/// Order matters within a frame: energy is spent before switching reads it, and the buttons
	/// show the state left after any switch.
	/// </summary>
	public virtual void Update ()
	{
        UpdateEnergy();
        ApplySpeedMultipliers();
        UpdateSwitching();
        UpdateButtons();
	}


    public virtual void UpdateEnergy()
    {
        if (gameStateManager.GetGameState() == GameStates.slomo)
        {
            energyTimeCounter += Time.deltaTime;
            gameStateManager.statsManager.raceStats.AddSecondsInSlomo(Time.deltaTime);
            // Cost scales with the time actually elapsed: 0.52 seconds at 2 per 0.5 seconds
            // removes 2 * 1.04 = 2.08 energy.
            if (energyTimeCounter >= consumeEnergyEvery)
            {
                AddEnergy(-(slomoEnergyConsumption * (energyTimeCounter / consumeEnergyEvery)));
                energyTimeCounter = 0;
            }
        }
        else
        {
            if (gameStateManager.GetGameState() == GameStates.dash)
            {
                energyTimeCounter += Time.deltaTime;
                gameStateManager.statsManager.raceStats.AddSecondsInDash(Time.deltaTime);
                if (energyTimeCounter >= consumeEnergyEvery)
                {
                    AddEnergy(-(dashEnergyConsumption * (energyTimeCounter / consumeEnergyEvery)));
                    energyTimeCounter = 0;
                }
            }
        }
    }


    public virtual void UpdateSwitching()
    {
        // Each timer counts only while its own mode runs and resets otherwise, so it measures time
        // since that mode began.
        if (gameStateManager.GetGameState() == GameStates.dash)
        {
            timeInDash += Time.deltaTime;
            timeInSlomo = 0;
        }
        else
        {
            if (gameStateManager.GetGameState() == GameStates.slomo)
            {
                timeInSlomo += Time.deltaTime;
                timeInDash = 0;
            }
            else
            {
                timeInDash = 0;
                timeInSlomo = 0;
            }
        }
        // SetEnergy clamps at 0, so an empty pool compares exactly equal to 0. The switch tries
        // still keep a mode on until its minimum time has passed.
        if (energy == 0)
        {
            DashSwitchTry(false);
            SlomoSwitchTry(false);
        }
        // Releases a mode once its request has been dropped and its minimum time has elapsed.
        if (!(dashOnRequested) && !(timeInDash < minDashTime)) DashSwitchTry(false);
        if (!(slomoOnRequested) && !(timeInSlomo < minSlomoTime)) SlomoSwitchTry(false);
    }


    public virtual void AddEnergyPortion()
    {
        AddEnergy(energyPortion);
    }


    public virtual void ApplySpeedMultipliers()
    {
        GameStates state = gameStateManager.GetGameState();
        if (state == GameStates.dash)
        {
            currentDashSpeed = gameStateManager.GetCurrentStandardSpeed()*dashSpeedMultiplier;
            gameStateManager.SetCurrentSpeed(currentDashSpeed);
        }
        else
        {
            if (state == GameStates.slomo)
            {
                currentSlomoSpeed = gameStateManager.GetCurrentStandardSpeed()*slomoSpeedMultiplier;
                gameStateManager.SetCurrentSpeed(currentSlomoSpeed);
            }
        }
    }


    /// <summary>
    /// Stores the request, then may enter dash. Entry needs a state other than end, start and
    /// pause, energy strictly above the entry cost, and dash not already running. Entering replaces
    /// slow motion directly if that was on.
    /// </summary>
    public virtual void DashSwitchTry(bool isOn)
    {
        dashOnRequested = isOn;
        if (gameStateManager.GetGameState() != GameStates.endgame && gameStateManager.GetGameState() != GameStates.startgame && gameStateManager.GetGameState() != GameStates.pause)
		{
			if (isOn && !(energy <= minDashEnergy) && gameStateManager.GetGameState() != GameStates.dash)
			{
                if (GameObject.Find("MusicPlayer") != null && musicPlayer == null) musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
                gameStateManager.SetGameState(GameStates.dash);
				gameStateManager.statsManager.raceStats.AddDashCount(1);
                if (musicPlayer) musicPlayer.PlaySound(1);
            }
        }
        // Leaving dash needs a dropped request or an empty pool, plus at least minDashTime spent
        // in dash. On the way out the craft gets invincibility for invincibilityAfterDash.
        if (!isOn || !(energy > 0))
		{
			if (!(timeInDash < minDashTime) && gameStateManager.GetGameState() == GameStates.dash)
			{
                theCraft.SetDashInvincible(invincibilityAfterDash);
				gameStateManager.SetGameState(GameStates.standard);
			}
        }
    }


    /// <summary>
    /// Mirrors DashSwitchTry for slow motion, without invincibility on exit.
    /// </summary>
    public virtual void SlomoSwitchTry(bool isOn)
    {
        slomoOnRequested = isOn;
        if (gameStateManager.GetGameState() != GameStates.endgame && gameStateManager.GetGameState() != GameStates.startgame && gameStateManager.GetGameState() != GameStates.pause)
		{
			if (isOn && !(energy <= minSlomoEnergy) && gameStateManager.GetGameState() != GameStates.slomo)
			{
                if (GameObject.Find("MusicPlayer") != null && musicPlayer == null) musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
                gameStateManager.SetGameState(GameStates.slomo);
				gameStateManager.statsManager.raceStats.AddSlomoCount(1);
                if (musicPlayer) musicPlayer.PlaySound(2);
            }
        }
        if (!isOn || !(energy > 0))
		{
			if (!(timeInSlomo < minSlomoTime) && gameStateManager.GetGameState() == GameStates.slomo)
			{
				gameStateManager.SetGameState(GameStates.standard);
			}
        }
    }


    /// <summary>
    /// Each button is inactive below its entry cost, active when affordable and its mode is off,
    /// and over while its mode runs with enough energy. Below the cost, inactive wins even while
    /// the mode runs.
    /// </summary>
    public virtual void UpdateButtons()
    {
        if (dashButton && slomoButton)
        {
            if (energy < minDashEnergy)
                dashButton.SetButtonState(ButtonStates.inactive);
            else if (energy >= minDashEnergy && gameStateManager.GetGameState() != GameStates.dash)
                dashButton.SetButtonState(ButtonStates.active);
            else if (gameStateManager.GetGameState() == GameStates.dash)
                dashButton.SetButtonState(ButtonStates.over);
            if (energy < minSlomoEnergy)
                slomoButton.SetButtonState(ButtonStates.inactive);
            else if (energy >= minSlomoEnergy && gameStateManager.GetGameState() != GameStates.slomo)
                slomoButton.SetButtonState(ButtonStates.active);
            else if (gameStateManager.GetGameState() == GameStates.slomo)
                slomoButton.SetButtonState(ButtonStates.over);
        }
    }


    public virtual float GetEnergy()
	{
		return energy;
	}
	
	/// <summary>
	/// Clamps to the range 0 to initialEnergy, so the cap follows initialEnergy, which upgrades
	/// change. The GUI receives the clamped value.
	/// </summary>
	public virtual void SetEnergy(float _e)
	{
		energy = _e;
		energy = Mathf.Clamp(energy, 0, initialEnergy);
        tridgui.ChangeEnergy(energy);
	}
	
	/// <summary>
	/// Negative amounts spend energy; the result passes through the clamp in SetEnergy.
	/// </summary>
	public virtual void AddEnergy(float _e)
	{
		SetEnergy(energy + _e);
	}

}
