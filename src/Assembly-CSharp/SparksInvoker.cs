/*
 * Turns the sparks on while something is inside the trigger and keeps them on until they have
 * emitted for at least minEmissionTime in total.
 */
using System;
using UnityEngine;

[Serializable]
public class SparksInvoker : MonoBehaviour
{
    public ParticleEmitter sparks;
    public float minEmissionTime;
    private float emissionTime;
    private bool sparksShouldEmit;

    public virtual void Awake() => sparks.emit = false;

    /// <summary>
    /// After exit, emission stops only once emissionTime reaches minEmissionTime; for example, a
    /// 0.1 s touch with a minimum of 0.5 still sparks for 0.5 s.
    /// </summary>
    public virtual void Update()
    {
        if (sparksShouldEmit)
            sparks.emit = true;
        else if (!sparksShouldEmit && !(emissionTime < minEmissionTime))
        {
            sparks.emit = false;
            emissionTime = 0;
        }

        if (sparks.emit)
            emissionTime += Time.deltaTime;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (sparks)
            sparksShouldEmit = true;
    }

    public virtual void OnTriggerExit()
    {
        if (sparks)
            sparksShouldEmit = false;
    }

    public void Main()
    {
    }
}
