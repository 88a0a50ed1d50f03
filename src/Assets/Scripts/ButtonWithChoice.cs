/*
 * Serializable record of a button's ID, its chosen choice string and that choice's index.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonWithChoice
{
    public string buttonID;
    public string buttonChoice;
    public int buttonChoiceID;

    public ButtonWithChoice(string id, string choice, int choiceID)
    {
        this.buttonID = id;
        this.buttonChoice = choice;
        this.buttonChoiceID = choiceID;
    }

}
