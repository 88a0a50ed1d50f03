/*
 * Serializable data holder that pairs a string id with a float offset.
 */
using System;
using UnityEngine;

[Serializable]
public class Caption
{
	public string id;
	public float offset;

	public Caption()
	{
	}
}
