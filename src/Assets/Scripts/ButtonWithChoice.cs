using System;
using UnityEngine;

[Serializable]
public class ButtonWithChoice
{
    public string buttonID;
    public string buttonChoice;
    public int buttonChoiceID;

    public ButtonWithChoice(string id, string choice, object choiceID)
    {
        this.buttonID = id;
        this.buttonChoice = choice;
        this.buttonChoiceID = (int)choiceID;
    }

}
