/*
 * Per-object saturation and value multipliers read by the track colour manager. Both default to 1,
 * which means no change.
 */
using UnityEngine;

public class TrackColorSettings : MonoBehaviour {

	public float colorValMultiplier = 1;
	public float colorSatMultiplier = 1;
}
