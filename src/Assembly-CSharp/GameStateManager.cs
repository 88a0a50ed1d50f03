/*
 * Holds the game state, score, shields (life) and race speed, and broadcasts each state change to
 * the listener array and the music player. Awake runs once: it resets counters and picks startgame
 * or menu from the loaded scene name. Each frame outside the menu it advances the speed and pushes
 * it to race stats. The speed comes either from a timed formula or from LevelsManager when that
 * component is present and enabled. It also eases Time.timeScale toward the endgame or pause
 * target. The score and life setters fan changes out to the 3D GUI, stats, captions and damage
 * panel, each only if assigned.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class GameStateManager : MonoBehaviour
{
    public StateChangeListener[] stateChangeListeners;
    public StatsManager statsManager;
    public LevelsManager levelsManager;
    public TriDeGuiManager tridgui;
    public SideCaptionsController sideCaptions;
    public DamagePanelController damagePanelController;
    private int points;
    private int life;
    public int initialPoints;
    public int initialLife;
    public int maxLife;
    /// <summary>
    /// Fixed divisor for GetSpeedMultiplierFromBase, independent of initialGlobalSpeed.
    /// </summary>
    private float baseSpeed;
    public float initialGlobalSpeed;
    public float speedUpdateRate;
    public float speedAddValue;
    public float speedMultiplyValue;
    public float endgameTimescale;
    public float endgameTimescaleDamping;
    public float pauseTimescale;
    public float pauseTimescaleDamping;
    private GameStates currentGameState;
    /// <summary>
    /// Counts bonus pickups toward the next shield repair; reset whenever it reaches 3.
    /// </summary>
    private int lifeBonusCollected;
    /// <summary>
    /// Speed before the most recent update, used by GetSpeedDelta.
    /// </summary>
    private float lastSpeed;
    private float currentSpeed;
    /// <summary>
    /// The standard-state speed is kept apart from currentSpeed, so states that zero currentSpeed
    /// do not lose it.
    /// </summary>
    private float currentStandardSpeed;
    private float currentDashSpeed;
    private float currentSlomoSpeed;
    private float speedTimeCounter;
    private bool wasAwaken;
    private MusicPlayer musicPlayer;

    /// <summary>
    /// With speedMultiplyValue 1 and speedAddValue 0 by default, the timed speed stays constant
    /// until configured.
    /// </summary>
    public GameStateManager()
    {
        initialLife = 10;
        maxLife = 10;
        baseSpeed = 7.5f;
        speedUpdateRate = 1;
        speedMultiplyValue = 1;
        endgameTimescale = 1;
        endgameTimescaleDamping = 1;
        pauseTimescale = 1;
        pauseTimescaleDamping = 1;
    }

    public virtual void Awake()
    {
        if (!wasAwaken)
        {
            // Time.timeScale is global and may still be eased down by a previous scene's endgame
            // or pause, so it is reset here.
            Time.timeScale = 1;
            points = initialPoints;
            life = initialLife;
            lastSpeed = initialGlobalSpeed;
            currentSpeed = initialGlobalSpeed;
            currentStandardSpeed = initialGlobalSpeed;
            currentDashSpeed = initialGlobalSpeed;
            currentSlomoSpeed = initialGlobalSpeed;
            // Inspector references are replaced by components on this same object; either becomes
            // null if absent.
            statsManager = (StatsManager)GetComponent(typeof(StatsManager));
            levelsManager = (LevelsManager)GetComponent(typeof(LevelsManager));
            // Any other scene leaves the state at its default value and notifies no listeners.
            if (Application.loadedLevelName == "MainScene")
                SetGameState(GameStates.startgame);
            else
            {
                if (Application.loadedLevelName == "MainMenu")
                    SetGameState(GameStates.menu);
            }
            
            wasAwaken = true;
            if (GameObject.Find("MusicPlayer"))
                musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
        }
    }

    /// <summary>
    /// Speed is frozen in the menu, but the time scale is still managed.
    /// </summary>
    public virtual void Update()
    {
        if (currentGameState != GameStates.menu)
            UpdateSpeed();
        UpdateTimeScale();
    }

    /// <summary>
    /// In standard state without active levels, speed grows every speedUpdateRate seconds as speed
    /// × speedMultiplyValue + speedAddValue; for example, 10 × 1.05 + 0.5 = 11. With levels active,
    /// it copies the level speed every frame, so lastSpeed also updates every frame. Dash and slomo
    /// leave currentSpeed as last set, for example through SetCurrentSpeed.
    /// </summary>
    public virtual void UpdateSpeed()
    {
        GameStates state = currentGameState;
        if (state == GameStates.standard)
        {
            if (levelsManager == null || !levelsManager.enabled)
            {
                speedTimeCounter += Time.deltaTime;
                if (speedTimeCounter >= speedUpdateRate)
                {
                    speedTimeCounter = 0;
                    lastSpeed = currentSpeed;
                    currentStandardSpeed = (currentStandardSpeed * speedMultiplyValue) + speedAddValue;
                    currentSpeed = currentStandardSpeed;
                }
            }
            else
            {
                lastSpeed = currentSpeed;
                currentStandardSpeed = levelsManager.GetCurrentSpeed();
                currentSpeed = currentStandardSpeed;
            }
        }
        else if (state == GameStates.endgame)
            currentSpeed = 0;
        else if (state == GameStates.startgame)
            currentSpeed = 0;
        else if (state == GameStates.pause)
            currentSpeed = 0;
        // Assumes statsManager exists; there is no null check here.
        statsManager.raceStats.SetSpeed(currentSpeed);
    }

    /// <summary>
    /// Lerp with deltaTime times damping eases toward the target. Because Time.deltaTime is itself
    /// scaled, the easing slows as timeScale drops.
    /// </summary>
    public virtual void UpdateTimeScale()
    {
        if (currentGameState != GameStates.endgame && currentGameState != GameStates.pause)
            Time.timeScale = 1;
        else
        {
            if (currentGameState == GameStates.endgame)
                Time.timeScale = Mathf.Lerp(Time.timeScale, endgameTimescale, Time.deltaTime * endgameTimescaleDamping);
            else if (currentGameState == GameStates.pause)
                Time.timeScale = Mathf.Lerp(Time.timeScale, pauseTimescale, Time.deltaTime * pauseTimescaleDamping);
        }
    }

    public virtual int GetPoints() => points;

    /// <summary>
    /// Every score change also tries to raise the saved high score.
    /// </summary>
    public virtual void SetPoints(int _p)
    {
        points = _p;
        if (tridgui)
            tridgui.ChangeScore(points);
        if (statsManager)
        {
            statsManager.raceStats.SetScore(points);
            statsManager.overallStats.TrySetHiScore(points);
        }
    }
    public virtual void AddPoints(int _p) => SetPoints(checked(points + _p));

    public virtual int GetLife() => life;

    /// <summary>
    /// Values outside 0 to initialLife are ignored, not clamped, yet captions and the damage panel
    /// still refresh from the current life. For example, with initialLife 10, SetLife(11) keeps
    /// life unchanged. The GUI gets ReduceShields or IncreaseShields only when the value actually
    /// changes.
    /// </summary>
    public virtual void SetLife(int _l)
    {
        if (_l <= initialLife && _l >= 0)
        {
            if (tridgui && _l < life)
                tridgui.ReduceShields(_l);
            else if (tridgui && _l > life)
                tridgui.IncreaseShields(_l);
            
            life = _l;
        }
        
        // At 1 or below the "shieldslow" caption becomes the default and is shown. Exactly 2
        // restores the default caption, and higher values leave captions alone.
        if (life <= 1 && sideCaptions)
        {
            sideCaptions.SetDefaultCaption("shieldslow");
            sideCaptions.SetCaption("shieldslow", 1);
        }
        else
        {
            if (life == 2 && sideCaptions)
                sideCaptions.ResetDefaultCaption();
        }
        
        // Three tiers: 0 or less is dead, 1 is sick, anything above is healthy.
        if (damagePanelController)
        {
            if (life <= 0)
                damagePanelController.SetDead();
            else
            {
                if (life <= 1)
                    damagePanelController.SetSick();
                else
                    damagePanelController.SetHealthy();
            }
        }
    }
    
    /// <summary>
    /// Out-of-range sums are dropped by SetLife; at life 10 with initialLife 10, AddLife(1) changes
    /// nothing.
    /// </summary>
    public virtual void AddLife(int _l) => SetLife(checked(life + _l));
    
    public virtual float GetCurrentSpeed() => currentSpeed;
    
    public virtual void SetCurrentSpeed(float _s) => currentSpeed = _s;

    public virtual float GetCurrentStandardSpeed() => currentStandardSpeed;

    public virtual float GetSpeedDelta() => currentSpeed - lastSpeed;

    public virtual float GetSpeedUpdateRate() => speedUpdateRate;

    /// <summary>
    /// Listeners are notified first, with null slots skipped; the array itself must be assigned.
    /// The music player is looked up lazily because it may not exist yet during Awake. Each state
    /// then starts its own loop and stops the others.
    /// </summary>
    public virtual void SetGameState(GameStates state)
    {
        currentGameState = state;
        for (var i = 0; i < stateChangeListeners.Length; i++)
            if (stateChangeListeners[i])
                stateChangeListeners[i].OnStateChange(currentGameState);
        if (!musicPlayer && GameObject.Find("MusicPlayer"))
            musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
        if (!musicPlayer)
            return;
        if (currentGameState == GameStates.startgame)
        {
            musicPlayer.PlayLooped(0, 0.15f);
            musicPlayer.StopLooped(3);
            musicPlayer.StopLooped(4);
            musicPlayer.StopLooped(10);
        }
        else
        {
            if (currentGameState == GameStates.menu)
            {
                musicPlayer.SetCurrentMusic(21);
                musicPlayer.MusicFadeOut(20);
                musicPlayer.MusicFadeIn(21);
                musicPlayer.PlayLooped(0, 0.15f);
                musicPlayer.StopLooped(3);
                musicPlayer.StopLooped(4);
                musicPlayer.StopLooped(10);
            }
            else
            {
                if (currentGameState == GameStates.standard)
                {
                    musicPlayer.PlayLooped(0, 0.5f);
                    musicPlayer.StopLooped(3);
                    musicPlayer.StopLooped(4);
                    musicPlayer.StopLooped(10);
                }
                else
                {
                    if (currentGameState == GameStates.dash)
                    {
                        musicPlayer.PlayLooped(3);
                        musicPlayer.StopLooped(0);
                        musicPlayer.StopLooped(4);
                        musicPlayer.StopLooped(10);
                    }
                    else
                    {
                        if (currentGameState == GameStates.slomo)
                        {
                            musicPlayer.PlayLooped(4);
                            musicPlayer.StopLooped(0);
                            musicPlayer.StopLooped(3);
                            musicPlayer.StopLooped(10);
                        }
                        else
                        {
                            if (currentGameState == GameStates.endgame)
                            {
                                musicPlayer.PlayLooped(10);
                                musicPlayer.StopLooped(11);
                                musicPlayer.StopLooped(4);
                                musicPlayer.StopLooped(0);
                                musicPlayer.StopLooped(3);
                            }
                            else
                            {
                                if (currentGameState == GameStates.pause)
                                {
                                    musicPlayer.StopLooped(0);
                                    musicPlayer.StopLooped(3);
                                    musicPlayer.StopLooped(4);
                                    musicPlayer.StopLooped(10);
                                    musicPlayer.StopLooped(11);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual GameStates GetGameState() => currentGameState;

    /// <summary>
    /// Speed relative to the starting speed; for example, 15 / 7.5 gives 2. An initialGlobalSpeed
    /// of 0 yields an infinite or NaN float.
    /// </summary>
    public virtual float GetCurrentSpeedMultiplier() => currentSpeed / initialGlobalSpeed;

    public virtual float GetSpeedMultiplierFromBase() => currentSpeed / baseSpeed;

    /// <summary>
    /// Accumulates pickups and returns true when a repair triggers. At 3 or more the counter resets
    /// to 0, discarding any excess: 2 collected plus 2 gives 4, then 0. A repair also adds one
    /// life, counts a craft repair and plays a sound. tridgui must be assigned.
    /// </summary>
    public virtual bool AddLifeBonus(int howMuch)
    {
        lifeBonusCollected = checked(lifeBonusCollected + howMuch);
        tridgui.ChangeShieldBonus(lifeBonusCollected);
        if (lifeBonusCollected >= 3)
        {
            lifeBonusCollected = 0;
            AddLife(1);
            statsManager.overallStats.AddCraftRepairs();
            if (musicPlayer)
                musicPlayer.PlaySound(15);
            return true;
        }

        return false;
    }

    public virtual bool AddLifeBonus() => AddLifeBonus(1);

    public void Main()
    {
    }
}
