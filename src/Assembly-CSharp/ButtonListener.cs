/*
 * Base for button event receivers keyed by a string ID; the handlers are empty, so subclasses
 * override only the ones they need.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonListener : MonoBehaviour
{
    public virtual void OnButtonDown(string buttonID) { }
    public virtual void OnButtonUp(string buttonID) { }
    public virtual void OnButtonLoseFocus(string buttonID) { }

    public void Main() { }
}
