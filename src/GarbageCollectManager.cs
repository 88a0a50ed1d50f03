/*
 * Forces a full garbage collection from Update every frameFreq frames, which is 30 by default.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GarbageCollectManager : MonoBehaviour
{
	public int frameFreq;
	
	public GarbageCollectManager()
	{
		frameFreq = 30;
	}
	
	public virtual void Update ()
	{
		if (Time.frameCount % frameFreq == 0)
		{
			System.GC.Collect();
		}
	}
}
