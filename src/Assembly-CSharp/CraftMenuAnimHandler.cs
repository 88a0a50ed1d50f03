/*
 * Plays the craft's get-out clip on the attached legacy Animation if there is one; the other
 * methods are empty hooks.
 */
using System;
using UnityEngine;

[Serializable]
public class CraftMenuAnimHandler : MonoBehaviour
{
    public CraftMenuAnimHandler() { }

    public virtual void Update() { }

    public virtual void StartRace() { }

    public virtual void AnimateGetOut()
    {
        if (animation)
            animation.Play("menucraft_getout");
    }

    public void Main() { }
}
