/*
 * Advances levels on a timer: each changeLevelRate seconds of active play moves up one level, up
 * to the last entry of levelsMultipliers, and announces it through the center and side captions.
 * GameStateManager reads GetCurrentSpeed each frame while this component is enabled. For that
 * reason, levelsSpeeds must be at least as long as levelsMultipliers.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelsManager : MonoBehaviour
{
    public float[] levelsMultipliers;
    public float[] levelsSpeeds;
    public float changeLevelRate;
    public CenterCaptionsController centerCaptionsController;
    public SideCaptionsController sideCaptionsController;
    public float baseMultiplier;
    private int currentLevel;
    private float counter;
    private int howManyLevels;
    private GameStateManager gameStateManager;

    public LevelsManager()
    {
        changeLevelRate = 30;
        baseMultiplier = 1;
    }

    public virtual void Start()
    {
        howManyLevels = levelsMultipliers.Length;
        gameStateManager = GetComponent("GameStateManager") as GameStateManager;
    }

    public virtual void Update()
    {
        // The timer pauses in startgame, endgame, pause and menu, and stops for good at index
        // howManyLevels − 1.
        if (currentLevel < (howManyLevels - 1) && gameStateManager.GetGameState() != GameStates.startgame && gameStateManager.GetGameState() != GameStates.endgame && gameStateManager.GetGameState() != GameStates.pause && gameStateManager.GetGameState() != GameStates.menu)
        {
            counter += Time.deltaTime;
            if (counter >= changeLevelRate)
            {
                counter = 0;
                SetCurrentLevel(checked(currentLevel + 1));
            }
        }
    }

    public virtual int GetCurrentLevel() => currentLevel;

    /// <summary>
    /// For example, a level multiplier of 2 with baseMultiplier 1.5 gives 3.
    /// </summary>
    public virtual float GetCurrentMultiplier() => levelsMultipliers[currentLevel] * baseMultiplier;

    public virtual float GetCurrentSpeed() => levelsSpeeds[currentLevel];

    /// <summary>
    /// Neither bounds-checks lvl nor resets the counter. The caption is 1-based, so index 0 shows
    /// "level 1", and the side caption lasts as long as the center text.
    /// </summary>
    public virtual void SetCurrentLevel(int lvl)
    {
        currentLevel = lvl;
        int levelNumber = checked(currentLevel + 1);
        centerCaptionsController.ShowText("level " + levelNumber, "multiplier x" + levelsMultipliers[currentLevel]);
        sideCaptionsController.SetCaption("level", centerCaptionsController.howLong);
    }

    public void Main() { }
}
