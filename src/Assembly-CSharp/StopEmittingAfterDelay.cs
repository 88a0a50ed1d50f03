/*
 * Switches off the attached legacy particle emitter delay seconds after Start (0.1 by default),
 * using Invoke with the method name.
 */
using System;
using UnityEngine;

[Serializable]
public class StopEmittingAfterDelay : MonoBehaviour
{
    public float delay;

    public StopEmittingAfterDelay() => delay = 0.1f;

    public virtual void Start() => Invoke("StopEmitting", delay);

    public virtual void StopEmitting() => particleEmitter.emit = false;

    public void Main()
    {
    }
}
