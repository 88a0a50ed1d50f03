/*
 * Tracks a fixed set of achievements against lifetime stats and reports met ones to an external
 * service. The manager wires each Achievement to the stats from the GameStateManager and to the
 * in-game external manager exactly once. The wasAwaken guard lets both Awake and OnStateChange
 * trigger that setup, so whichever Unity fires first does it. At endgame every achievement
 * re-reads its stat by id, compares it with goalValue[0] and sets isCompleted[0]. A met goal is
 * submitted again each time it is evaluated, not only the first time.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AchievementsManager : StateChangeListener
{
    private StatsManager statsManager;
    private bool wasAwaken;
    public GameStateManager gameStateManager;
    public ExternalManagerIngame externalManagerIngame;
    public Achievement[] achievements;

    public virtual void Awake()
    {
        // Guarded so that repeated calls from OnStateChange do not wire the achievements again.
        if (!wasAwaken)
        {
            wasAwaken = true;
            statsManager = gameStateManager.statsManager;
            for (var i = 0; i < achievements.Length; i++)
            {
                var achievement = achievements[i];
                achievement.AwakeMe(statsManager, externalManagerIngame);
            }
        }
    }

    public override void OnStateChange(GameStates gs)
    {
        // GameStateManager.Awake can call SetGameState before this component's own Awake has run,
        // so setup is forced here first.
        Awake();
        if (gs == GameStates.endgame)
        {
            for (var i = 0; i < achievements.Length; i++)
            {
                var achievement = achievements[i];
                achievement.UpdateCurrentValue();
            }
        }
    }

    public void Main()
    {
    }

    [Serializable]
    public class Achievement : Objective
    {
        private OverallGameStats overallStats;
        private ExternalManagerIngame externalManagerIngame;
        private bool wasAwaken;
        public string name;
        public int reward;

        /// <summary>
        /// Picks a lifetime stat by id and marks completion against goal slot 0. Ids 0–2 all read
        /// the multiplied max speed and 8–11 all read objectives sets, so those achievements can
        /// differ only through goalValue. Any id outside 0–15 leaves currentValue[0] as it was, but
        /// the comparison still runs.
        /// </summary>
        public virtual void UpdateCurrentValue()
        {
            checked
            {
                switch (id)
                {
                    case 0:
                    case 1:
                    case 2:
                        currentValue[0] = overallStats.GetMaxSpeedMultiplied();
                        break;
                    case 3:
                        currentValue[0] = overallStats.GetBarriers();
                        break;
                    case 4:
                        currentValue[0] = overallStats.GetEnergyCells();
                        break;
                    case 5:
                        currentValue[0] = overallStats.GetCraftCrashes();
                        break;
                    case 6:
                        currentValue[0] = overallStats.GetMinutesInDash();
                        break;
                    case 7:
                        currentValue[0] = overallStats.GetMinutesInSlomo();
                        break;
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        currentValue[0] = overallStats.GetObjectivesSets();
                        break;
                    case 12:
                        currentValue[0] = overallStats.GetPlayHours();
                        break;
                    case 13:
                        currentValue[0] = overallStats.GetShouldersMinutes();
                        break;
                    case 14:
                        currentValue[0] = overallStats.GetCraftRepairs();
                        break;
                    case 15:
                        currentValue[0] = overallStats.GetUpgradesCount();
                        break;
                }

                // Only slot 0 of the value, goal and completion arrays is used, matching levels =
                // 1 set in AwakeMe.
                if (currentValue[0] >= goalValue[0])
                {
                    isCompleted[0] = true;
                    // The Unity object check skips submission when no external manager is assigned
                    // or it has been destroyed.
                    if (externalManagerIngame)
                        externalManagerIngame.submitAchievement(id);
                }
                else
                    isCompleted[0] = false;
            }
        }

        public virtual void AwakeMe(StatsManager _statsManager, ExternalManagerIngame _externalManagerIngame)
        {
            if (!wasAwaken)
            {
                wasAwaken = true;
                // levels is set to 1 before base.AwakeMe runs.
                levels = 1;
                overallStats = _statsManager.overallStats;
                externalManagerIngame = _externalManagerIngame;
                base.AwakeMe(_statsManager);
                // Evaluates immediately, so a goal already met in saved stats is marked and
                // submitted at startup.
                UpdateCurrentValue();
            }
        }
    }
}
