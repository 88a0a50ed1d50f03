/*
 * Sends OnDeath to any object entering its trigger; objects with no such method are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class GrimScythe : MonoBehaviour
{
    public GrimScythe() { }

    public virtual void Update() { }

    public virtual void OnTriggerEnter(Collider other) => other.gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);

    public void Main() { }
}
