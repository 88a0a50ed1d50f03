/*
 * Extends TriDeButton so each click steps through a cycling list of choices, shows the matching
 * icon and caption and broadcasts the selection. SetChoice is the single path that stores and
 * wraps the index, redraws the visuals and sends OnButtonChoiceChange with a ButtonWithChoice to
 * each listener. Enabling the object redraws the current choice; disabling hides all icons and
 * caption holders.
 */
using System;
using UnityEngine;

[Serializable]
public class TriDeMultiChoiceButton : TriDeButton
{
    public string[] choices;
    public int currentChoice;
    public Transform[] choicesIcons;
    public string[] choicesCaptions;
    public TextMesh[] choiceCaptionHolders;

    public virtual void Awake()
    {
        this.SetChoice(this.currentChoice);
    }

    public virtual void Main()
    {
    }

    public virtual void OnDisable()
    {
        base.OnDisable();
        for (int i = 0; i < choicesIcons.Length; i++)
        {
            if (this.choicesIcons[i])
            {
                this.choicesIcons[i].gameObject.active = false;
            }
        }
        for (int i = 0; i < choiceCaptionHolders.Length; i++)
        {
            if (this.choiceCaptionHolders[i])
            {
                this.choiceCaptionHolders[i].gameObject.active = false;
            }
        }
    }

    public virtual void OnEnable()
    {
        base.OnEnable();
        this.VisualiseChoice(this.currentChoice);
    }

    public virtual void OnMouseUp()
    {
        base.OnMouseUp();
    }

    public virtual void OnMouseUpAsButton()
    {
        base.OnMouseUpAsButton();
        // Clicks while the button is inactive do not advance the choice.
        if (this.currentState != ButtonStates.inactive)
        {
            this.SetNextChoice();
        }
    }

    public virtual void SetChoice(int choice)
    {
        // An index past the end wraps to 0: with 3 choices, current 2 plus 1 gives 3, which
        // becomes 0.
        if (choice < choices.Length)
        {
            this.currentChoice = choice;
        }
        else
        {
            this.currentChoice = 0;
        }
        // While the object is inactive, only the index is stored; no visuals or messages. OnEnable
        // redraws later.
        if (this.gameObject.active)
        {
            // VisualiseChoice reads currentChoice rather than its argument, so it shows the
            // wrapped index.
            this.VisualiseChoice(choice);
            ButtonWithChoice choiceInfo = new ButtonWithChoice(this.buttonID, this.choices[this.currentChoice], this.currentChoice);
            for (int i = 0; i < this.listeners.Length; i++)
            {
                // DontRequireReceiver lets listeners with no OnButtonChoiceChange handler be
                // skipped silently.
                this.listeners[i].gameObject.SendMessage("OnButtonChoiceChange", choiceInfo, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void SetNextChoice()
    {
        this.SetChoice(this.currentChoice + 1);
    }

    public virtual void VisualiseChoice(int choice)
    {
        if (this.gameObject.active)
        {
            for (int i = 0; i < choicesIcons.Length; i++)
            {
                // Exactly the icon at currentChoice is shown and all others are hidden.
                if (i != this.currentChoice)
                {
                    this.choicesIcons[i].gameObject.active = false;
                }
                else
                {
                    this.choicesIcons[i].gameObject.active = true;
                }
            }
            // Captions change only when a caption exists for this choice; otherwise the holders
            // keep their previous text.
            if (this.currentChoice < choicesCaptions.Length)
            {
                for (int i = 0; i < choiceCaptionHolders.Length; i++)
                {
                    this.choiceCaptionHolders[i].gameObject.active = true;
                    this.choiceCaptionHolders[i].text = this.choicesCaptions[this.currentChoice];
                }
            }
        }
    }


}
