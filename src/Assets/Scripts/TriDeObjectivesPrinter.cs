/*
 * Fills a mission panel with the current objective set from objectivesManager: a header, three
 * descriptions, progress values, tick marks and a reward line. Print takes the game state. At game
 * start, progress values are blank unless an objective is already complete; otherwise they are
 * shown in brackets. The completion flags persist between calls, so a tick's appear animation
 * plays only when an objective first shows as completed. OnEnable restores tick visibility from
 * those flags when the panel is shown again.
 */
using System;
using UnityEngine;

[Serializable]
public class TriDeObjectivesPrinter : MonoBehaviour
{
    public TextMesh header;
    public TextMesh headerShadow;
    public ObjectivesManager objectivesManager;
    public TextMesh objective1Label;
    public TextMesh objective2Label;
    public TextMesh objective3Label;
    public Transform objective1Tick;
    public Transform objective2Tick;
    public Transform objective3Tick;
    public TextMesh objective1Value;
    public TextMesh objective2Value;
    public TextMesh objective3Value;
    public TextMesh rewardLabel;
    /// <summary>
    /// Remembered across Print calls to tell a new completion from one already animated.
    /// </summary>
    private bool objective1Completed;
    private bool objective2Completed;
    private bool objective3Completed;
    private float objective1TickDelay;
    private float objective2TickDelay;
    private float objective3TickDelay;

    public virtual void Main()
    {
    }

    public virtual void OnEnable()
    {
        // Restores each tick to the state from the last Print, since the panel may be re-enabled
        // without a new Print.
        this.objective1Tick.gameObject.active = this.objective1Completed;
        this.objective2Tick.gameObject.active = this.objective2Completed;
        this.objective3Tick.gameObject.active = this.objective3Completed;
    }

    public virtual void Print(GameStates gs)
    {
        // The set index is zero-based: set 0 prints "mission 1".
        int missionNumber = this.objectivesManager.currentObjectivesSet + 1;
        this.header.text = "mission " + missionNumber;
        // The shadow mirrors the header text.
        this.headerShadow.text = this.header.text;
        Objective objective1 = this.objectivesManager.objectivesSets[this.objectivesManager.currentObjectivesSet].GetObjective1();
        Objective objective2 = this.objectivesManager.objectivesSets[this.objectivesManager.currentObjectivesSet].GetObjective2();
        Objective objective3 = this.objectivesManager.objectivesSets[this.objectivesManager.currentObjectivesSet].GetObjective3();
        this.objective1Label.text = objective1.GetWholeDesc();
        this.objective2Label.text = objective2.GetWholeDesc();
        this.objective3Label.text = objective3.GetWholeDesc();
        if (gs != GameStates.startgame)
        {
            this.objective1Value.text = "[" + objective1.GetFormatProgress() + "]";
            this.objective2Value.text = "[" + objective2.GetFormatProgress() + "]";
            this.objective3Value.text = "[" + objective3.GetFormatProgress() + "]";
        }
        else
        {
            // Blank at game start, but the completion branches below still write progress for
            // objectives already completed.
            this.objective1Value.text = string.Empty;
            this.objective2Value.text = string.Empty;
            this.objective3Value.text = string.Empty;
        }
        // Each tick's delay starts from its own animator; at endgame 1.5 s is added.
        this.objective1TickDelay = ((UIPanelAnimator)this.objective1Tick.GetComponent(typeof(UIPanelAnimator))).GetDelay();
        this.objective2TickDelay = ((UIPanelAnimator)this.objective2Tick.GetComponent(typeof(UIPanelAnimator))).GetDelay();
        this.objective3TickDelay = ((UIPanelAnimator)this.objective3Tick.GetComponent(typeof(UIPanelAnimator))).GetDelay();
        if (gs == GameStates.endgame)
        {
            this.objective1TickDelay += 1.5f;
            this.objective2TickDelay += 1.5f;
            this.objective3TickDelay += 1.5f;
        }
        if (objective1.GetIsCompleted())
        {
            // The tick is shown and its progress written on every call; the delayed Appear
            // animation runs only on the first transition to completed.
            this.objective1Tick.gameObject.active = true;
            this.objective1Value.text = "[" + objective1.GetFormatProgress() + "]";
            if (!this.objective1Completed)
            {
                this.objective1Completed = true;
                ((UIPanelAnimator)this.objective1Tick.GetComponent(typeof(UIPanelAnimator))).Appear(true, this.objective1TickDelay);
            }
        }
        else
        {
            // Clearing the flag lets a later completion animate again.
            this.objective1Tick.gameObject.active = false;
            this.objective1Completed = false;
        }
        if (objective2.GetIsCompleted())
        {
            this.objective2Tick.gameObject.active = true;
            this.objective2Value.text = "[" + objective2.GetFormatProgress() + "]";
            if (!this.objective2Completed)
            {
                this.objective2Completed = true;
                ((UIPanelAnimator)this.objective2Tick.GetComponent(typeof(UIPanelAnimator))).Appear(true, this.objective2TickDelay);
            }
        }
        else
        {
            this.objective2Tick.gameObject.active = false;
            this.objective2Completed = false;
        }
        if (objective3.GetIsCompleted())
        {
            this.objective3Tick.gameObject.active = true;
            this.objective3Value.text = "[" + objective3.GetFormatProgress() + "]";
            if (!this.objective3Completed)
            {
                this.objective3Completed = true;
                ((UIPanelAnimator)this.objective3Tick.GetComponent(typeof(UIPanelAnimator))).Appear(true, this.objective3TickDelay);
            }
        }
        else
        {
            this.objective3Tick.gameObject.active = false;
            this.objective3Completed = false;
        }
        // On the last set with all three objectives done, the message names no reward. On any
        // other fully completed set, it names the reward earned. Otherwise it offers the reward.
        if (((this.objectivesManager.IsLastSet() && this.objective1Completed) && this.objective2Completed) && this.objective3Completed)
        {
            this.rewardLabel.text = "Congratulations! All objectives completed.";
        }
        else if ((this.objective1Completed && this.objective2Completed) && this.objective3Completed)
        {
            this.rewardLabel.text = "Completed! You get " + this.objectivesManager.objectivesSets[this.objectivesManager.currentObjectivesSet].GetReward() + " kions. New challenges ahead.";
        }
        else
        {
            this.rewardLabel.text = "Complete the objectives and get " + this.objectivesManager.objectivesSets[this.objectivesManager.currentObjectivesSet].GetReward() + " kions";
        }
    }

}
