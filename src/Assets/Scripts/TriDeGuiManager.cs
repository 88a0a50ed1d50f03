/*
 * Drives the in-race 3D HUD: a score that counts up toward its target, shield slots that flash a
 * material on gain or loss before settling, shield bonus icons and an energy bar. Callers push new
 * targets through ChangeScore, ChangeEnergy, IncreaseShields, ReduceShields and ChangeShieldBonus,
 * and Update applies them each frame. Each shield change sets a flag that UpdateShields times.
 * When its time passes, it reverts materials or hides slots. Awake reads maxLife and initialLife
 * from gameStateManager and needs the slot arrays filled.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class TriDeGuiManager : MonoBehaviour
{
    public GameStateManager gameStateManager;
    public TextMesh score;
    public Material evilMaterial;
    public float evilMaterialTime;
    public Material goodMaterial;
    public float goodMaterialTime;
    public Material transparentMaterial;
    public Transform[] shieldsFullSlots;
    public Transform[] shieldsEmptySlots;
    public Transform[] shieldBonusIcons;
    public Transform[] shieldBonusIconsActive;
    public EnergyBarController energyBar;
    private int currentScore;
    private int newScore;
    private int scoreAddPerUpdate;
    /// <summary>
    /// Captured from shield slot 0 in SetupShields; it is the material every flash reverts to.
    /// </summary>
    private Material standardMaterial;
    private int newShields;
    private float evilMaterialCounter;
    private bool evilMaterialUsed;
    private bool goodMaterialUsed;
    private bool goodMaterialUsed2;
    private float goodMaterialCounter;
    private float goodMaterialCounter2;
    private float currentEnergy;
    private float newEnergy;
    private float maxEnergy;
    private float initialEnergy;

    public virtual void Awake()
    {
        this.currentScore = 0;
        this.newScore = 0;
        this.score.text = "0";
        this.scoreAddPerUpdate = 0;
        // SetupShields must run first, because it sets standardMaterial, which SetupShieldBonus
        // then assigns.
        this.SetupShields();
        this.SetupShieldBonus();
    }

    public virtual void ChangeEnergy(float _e)
    {
        this.newEnergy = _e;
    }

    public virtual void ChangeScore(float _s)
    {
        this.newScore = (int)_s;
        // The step is 20% of the gap, with a minimum of 1. A gap of 250 gives 50 per frame, done
        // in 5 frames; a gap of 3 gives 6/10 = 0, raised to 1. If the target is below the current
        // value, the step is 1 and the clamp in UpdateScore snaps down at once.
        this.scoreAddPerUpdate = Mathf.Max(1, (2 * (this.newScore - this.currentScore)) / 10);
    }

    public virtual void ChangeShieldBonus(float _s)
    {
        // Three or more bonuses light the active icons in goodMaterial and start the bonus timer;
        // fewer show them in the standard material without a timer.
        if (_s >= 3f)
        {
            for (int i = 0; i < _s; i++)
            {
                this.shieldBonusIconsActive[i].gameObject.active = true;
                this.shieldBonusIcons[i].gameObject.active = false;
                this.shieldBonusIconsActive[i].renderer.material = this.goodMaterial;
                this.goodMaterialUsed2 = true;
            }
        }
        else
        {
            for (int j = 0; j < _s; j++)
            {
                this.shieldBonusIconsActive[j].gameObject.active = true;
                this.shieldBonusIcons[j].gameObject.active = false;
                this.shieldBonusIconsActive[j].renderer.material = this.standardMaterial;
            }
        }
    }

    public virtual void IncreaseShields(float _s)
    {
        // Only slots between the old and new counts are lit. Old 2 and new 4 light slots 2 and 3.
        // If the new count is not higher, no slot changes, but the flash timer still starts.
        int previousShields = this.newShields;
        this.newShields = (int)_s;
        for (int i = previousShields; i < this.newShields; i++)
        {
            this.shieldsFullSlots[i].renderer.material = this.goodMaterial;
            this.shieldsFullSlots[i].gameObject.active = true;
        }
        this.goodMaterialUsed = true;
    }

    public virtual void Main()
    {
    }

    public virtual void ReduceShields(float _s)
    {
        this.newShields = (int)_s;
        // Paints slots from initialLife-1 down to the new count; with initialLife 5 and _s 3,
        // slots 4 and 3 turn evil, and UpdateShields hides them later.
        for (int i = this.gameStateManager.initialLife - 1; i >= _s; i--)
        {
            this.shieldsFullSlots[i].renderer.material = this.evilMaterial;
        }
        this.evilMaterialUsed = true;
    }

    public virtual void SetupEnergy(float _maxE, float _initialE)
    {
        this.maxEnergy = _maxE;
        this.initialEnergy = _initialE;
        // The bar gets its range first and then the starting value. currentEnergy is not updated
        // here, so UpdateEnergy may push newEnergy on the next frame.
        this.energyBar.SetupEnergyBar(this.maxEnergy, this.initialEnergy);
        this.energyBar.SetEnergy(this.initialEnergy);
    }

    public virtual void SetupShieldBonus()
    {
        for (int i = 0; i < this.shieldBonusIcons.Length; i++)
        {
            this.shieldBonusIcons[i].renderer.material = this.standardMaterial;
            this.shieldBonusIconsActive[i].gameObject.active = false;
        }
        if (this.shieldBonusIcons.Length > 3)
        {
            for (int j = 3; j < this.shieldBonusIcons.Length; j++)
            {
                this.shieldBonusIcons[j].gameObject.active = false;
            }
        }
    }

    public virtual void SetupShields()
    {
        // Caps the last slot at the array's end. Example: maxLife 6, 5 slots and initialLife 3
        // give lastSlot 4, so slots 4 and 3, full and empty, are hidden.
        int lastSlot = this.gameStateManager.maxLife - 1;
        if (lastSlot > (this.shieldsFullSlots.Length - 1))
        {
            lastSlot = this.shieldsFullSlots.Length - 1;
        }
        for (int i = lastSlot; i >= this.gameStateManager.initialLife; i--)
        {
            this.shieldsFullSlots[i].gameObject.active = false;
            this.shieldsEmptySlots[i].gameObject.active = false;
        }
        this.standardMaterial = this.shieldsFullSlots[0].renderer.material;
    }

    public virtual void Update()
    {
        this.UpdateScore();
        this.UpdateShields();
        this.UpdateEnergy();
    }

    public virtual void UpdateEnergy()
    {
        // The bar is only told about a change, not every frame.
        if (this.newEnergy != this.currentEnergy)
        {
            this.energyBar.SetEnergy(this.newEnergy);
            this.currentEnergy = this.newEnergy;
        }
    }

    public virtual void UpdateScore()
    {
        if (this.newScore != this.currentScore)
        {
            this.currentScore += this.scoreAddPerUpdate;
            // Catches overshoot: current 240 plus step 50 clamps to the target 250. A lower target
            // also snaps down here.
            this.currentScore = Mathf.Clamp(this.currentScore, 0, this.newScore);
            this.score.text = this.currentScore.ToString();
        }
    }

    public virtual void UpdateShields()
    {
        // This is an else-if chain, so only one timer advances per frame, in the order evil, good,
        // bonus. A pending good flash waits until the evil one has expired.
        if (this.evilMaterialUsed)
        {
            this.evilMaterialCounter += Time.deltaTime;
            if (this.evilMaterialCounter >= this.evilMaterialTime)
            {
                this.evilMaterialCounter = 0f;
                this.evilMaterialUsed = false;
                // Once the flash ends, the lost slots between initialLife-1 and the current count
                // are hidden.
                for (int i = this.gameStateManager.initialLife - 1; i >= this.newShields; i--)
                {
                    this.shieldsFullSlots[i].gameObject.active = false;
                }
            }
        }
        else if (this.goodMaterialUsed)
        {
            this.goodMaterialCounter += Time.deltaTime;
            if (this.goodMaterialCounter >= this.goodMaterialTime)
            {
                this.goodMaterialCounter = 0f;
                this.goodMaterialUsed = false;
                // Returns every lit slot below the current count to the standard material.
                for (int j = this.newShields - 1; j >= 0; j--)
                {
                    this.shieldsFullSlots[j].renderer.material = this.standardMaterial;
                }
            }
        }
        else if (this.goodMaterialUsed2)
        {
            this.goodMaterialCounter2 += Time.deltaTime;
            if (this.goodMaterialCounter2 >= this.goodMaterialTime)
            {
                this.goodMaterialCounter2 = 0f;
                this.goodMaterialUsed2 = false;
                // Resets every bonus index: the active icon is hidden and the plain icon is shown.
                for (int k = 0; k < this.shieldBonusIcons.Length; k++)
                {
                    this.shieldBonusIconsActive[k].renderer.material = this.standardMaterial;
                    this.shieldBonusIconsActive[k].gameObject.active = false;
                    this.shieldBonusIcons[k].gameObject.active = true;
                }
            }
        }
    }

}
