/*
 * Inspector-serializable pairing of a material with a scroll speed multiplier.
 */
using UnityEngine;

[System.Serializable]
public class ScrollableMaterial
{
	public Material theMaterial;
	public float theSpeedMultiplier;
	
	public ScrollableMaterial(Material mat, float tsm)
	{
		theMaterial = mat;
		theSpeedMultiplier = tsm;
	}
}
