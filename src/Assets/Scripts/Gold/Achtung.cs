/*
 * Runs a timed special spawn event for a Mother. After a random delay it shows a warning caption
 * and blocks the mother's regular spawners. It then releases a random number of waves, each made
 * of three spawn controllers spread across the three lanes. AwakeMe must run first: it wires each
 * template's track to the mother's bones, builds maxWaves copies of each template and calls
 * OnDeath on them. The owner then calls UpdateMe every frame while this event is selected, and
 * each finished cycle rerolls its timing and clears the active flag so the owner can pick the next
 * event.
 */
using UnityEngine;
using UnityScript.Lang;
using System;


[System.Serializable]
public class Achtung
{
    private Mother mother;
    private GameStateManager gameStateManager;
    private SideCaptionsController sideCaptionsController;
    public string name;
    public float minRate;
    public float maxRate;
    public int minWaves;
    public int maxWaves;
    public float minWaveSpace;
    public float maxWaveSpace;
    public float calmBefore;
    public float calmAfter;
    public BastardBirthController first;
    public BastardBirthController second;
    public BastardBirthController third;
    public bool syncRatiosWithSpeed;
    private bool imActive;
    private float minWaveSpaceToUse;
    private float maxWaveSpaceToUse;
    private float currentRate;
    private int currentWaves;
    private float currentWaveSpace;
    /// <summary>
    /// Seconds toward the next wave. It only grows between waves and is reduced by the wave spacing
    /// each time a wave fires.
    /// </summary>
    private float counter;
    /// <summary>
    /// Seconds toward the warning, which fires calmBefore seconds ahead of currentRate.
    /// </summary>
    private float calmCounter;
    /// <summary>
    /// One reused copy of each template per possible wave, indexed by currentWaves - 1, so waves
    /// are taken from the highest index down.
    /// </summary>
    private BastardBirthController[] instance1;
    private BastardBirthController[] instance2;
    private BastardBirthController[] instance3;
    
    public virtual void AwakeMe(Mother _mother, GameStateManager _gameStateManager, SideCaptionsController _sideCaptionsController)
    {
        mother = _mother;
        gameStateManager = _gameStateManager;
        sideCaptionsController = _sideCaptionsController;
        currentRate = UnityEngine.Random.Range(minRate, maxRate);
        // Integer Random.Range excludes its upper bound, so maxWaves + 1 lets maxWaves itself be
        // drawn. The arrays below have exactly maxWaves slots, so every index currentWaves - 1
        // fits.
        currentWaves = UnityEngine.Random.Range(minWaves, maxWaves + 1);
        minWaveSpaceToUse = minWaveSpace;
        maxWaveSpaceToUse = maxWaveSpace;
        currentWaveSpace = UnityEngine.Random.Range(minWaveSpaceToUse, maxWaveSpaceToUse);
        first.moveAlongTrack.frontLeafBone = mother.frontLeafBone;
        first.moveAlongTrack.frontRootBone = mother.frontRootBone;
        first.moveAlongTrack.backLeafBone = mother.backLeafBone;
        first.moveAlongTrack.backRootBone = mother.backRootBone;
        first.moveAlongTrack.gameStateManager = mother.gameStateManager;
        second.moveAlongTrack.frontLeafBone = mother.frontLeafBone;
        second.moveAlongTrack.frontRootBone = mother.frontRootBone;
        second.moveAlongTrack.backLeafBone = mother.backLeafBone;
        second.moveAlongTrack.backRootBone = mother.backRootBone;
        second.moveAlongTrack.gameStateManager = mother.gameStateManager;
        third.moveAlongTrack.frontLeafBone = mother.frontLeafBone;
        third.moveAlongTrack.frontRootBone = mother.frontRootBone;
        third.moveAlongTrack.backLeafBone = mother.backLeafBone;
        third.moveAlongTrack.backRootBone = mother.backRootBone;
        third.moveAlongTrack.gameStateManager = mother.gameStateManager;
        instance1 = new BastardBirthController[maxWaves];
        instance2 = new BastardBirthController[maxWaves];
        instance3 = new BastardBirthController[maxWaves];
        // Each copy gets its own path from the mother and has OnDeath called right after setup.
        // Waves later call OnRebirth on these same copies instead of instantiating new ones.
        for (int i = 0; i < maxWaves; i++)
        {
            instance1[i] = (BastardBirthController) UnityEngine.Object.Instantiate(first);
            instance1[i].moveAlongTrack.SetUpPath(mother.SetUpBastardsPath());
            instance1[i].OnDeath();
            instance2[i] = (BastardBirthController) UnityEngine.Object.Instantiate(second);
            instance2[i].moveAlongTrack.SetUpPath(mother.SetUpBastardsPath());
            instance2[i].OnDeath();
            instance3[i] = (BastardBirthController) UnityEngine.Object.Instantiate(third);
            instance3[i].moveAlongTrack.SetUpPath(mother.SetUpBastardsPath());
            instance3[i].OnDeath();
        }
    }
    
    public virtual void UpdateMe()
    {
        calmCounter += Time.deltaTime;
        // Warning stage: with currentRate 10 and calmBefore 2 it triggers at 8 seconds. The block
        // lasts for the calm before and after plus the longest possible wave time: with calmBefore
        // 2, calmAfter 1, 3 waves and a max spacing of 1.5 that is 2 + 1 + 4.5 = 7.5 seconds.
        if ((calmCounter >= (currentRate - calmBefore)))
        {
            // A large negative value keeps the condition false for the rest of the cycle, so the
            // warning and blocking happen once; it returns to 0 when the cycle ends.
            calmCounter = -6666;
            for (int i = 0; i < mother.bastardsTypes.Length; i++)
            {
                mother.bastardsTypes[i].BecomeBlocked(calmBefore + calmAfter + currentWaves * maxWaveSpaceToUse);
                if (sideCaptionsController) sideCaptionsController.SetCaption("watchout", calmBefore + calmAfter + currentWaves * maxWaveSpaceToUse);
            }
        }
        // The counter advances only in the else branch, so a frame that fires a wave or ends the
        // cycle adds no time.
        if ((counter >= currentRate))
        {
            if ((currentWaves > 0))
            {
                // The first copy takes a random lane and the other two fill the remaining lanes,
                // so each wave covers all three; lane 1, for example, puts third in lane 0 and
                // second in lane 2.
                int lane = UnityEngine.Random.Range(0, 3);
                instance1[currentWaves - 1].SetLane(lane);
                switch (lane)
                {
                    case 0:
                        instance3[currentWaves - 1].SetLane(1);
                        instance2[currentWaves - 1].SetLane(2);
                        break;
                    case 1:
                        instance3[currentWaves - 1].SetLane(0);
                        instance2[currentWaves - 1].SetLane(2);
                        break;
                    case 2:
                        instance3[currentWaves - 1].SetLane(0);
                        instance2[currentWaves - 1].SetLane(1);
                        break;
                }
                instance1[currentWaves - 1].OnRebirth();
                instance2[currentWaves - 1].OnRebirth();
                instance3[currentWaves - 1].OnRebirth();
                currentWaves--;
                // Subtracting the spacing instead of zeroing leaves the counter just under
                // currentRate, so the next wave fires currentWaveSpace seconds later: with rate 10
                // and spacing 1.5, waves land at about 10 and 11.5.
                counter -= currentWaveSpace;
                currentWaveSpace = UnityEngine.Random.Range(minWaveSpaceToUse, maxWaveSpaceToUse);
            }
            else
            {
                // All waves are spent: reroll the delay and wave count, restart both counters and
                // clear the active flag so the owner moves on.
                currentRate = UnityEngine.Random.Range(minRate, maxRate);
                counter = 0;
                calmCounter = 0;
                currentWaves = UnityEngine.Random.Range(minWaves, maxWaves + 1);
                // Scaling happens only here, so the first cycle uses unscaled values. A multiplier
                // of 2 halves both spacing bounds and the delay, turning 10 seconds into 5.
                if (syncRatiosWithSpeed)
                {
                    minWaveSpaceToUse = minWaveSpace / gameStateManager.GetCurrentSpeedMultiplier();
                    maxWaveSpaceToUse = maxWaveSpace / gameStateManager.GetCurrentSpeedMultiplier();
                    currentRate = currentRate / gameStateManager.GetCurrentSpeedMultiplier();
                }
                imActive = false;
            }
        }
        else
            counter += Time.deltaTime;
    }
    
    public virtual bool isActive()
    {
        return imActive;
    }
    
    /// <summary>
    /// The owner sets this true when it selects the event; UpdateMe sets it false at the end of a
    /// cycle.
    /// </summary>
    public virtual void setActive(bool a)
    {
        imActive = a;
    }
}
