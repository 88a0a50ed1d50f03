/*
 * Pulls this object toward magnetCenter while orbiting it. It starts disabled, and shows
 * onMaterial while enabled and offMaterial once disabled.
 */
using UnityEngine;

public class MagnetMovement : MonoBehaviour {

	public Transform magnetCenter;
	public float damping = 1;
	public Material onMaterial;
	public Material offMaterial;
	public Renderer myRenderer;
	private int sign = 1;

	public virtual void Awake () 
	{
		enabled = false;
		// The int overload of Random.Range excludes its max, so sRand is 0 or 1. That gives an
		// even chance of orbiting either way.
		int sRand = Random.Range(0,2);
		if(sRand == 1) sign = -1;
	}

	public virtual void OnEnable() 
	{
		myRenderer.material = onMaterial;
	}

	public virtual void OnDisable() 
	{
		if(myRenderer) myRenderer.material = offMaterial;
	}

	public virtual void Update () 
	{
		transform.RotateAround(magnetCenter.position, magnetCenter.up, Time.deltaTime * 25 * damping * 2 * sign);
		// Lerping by deltaTime times damping closes a fraction of the remaining gap each frame, so
		// the approach slows near the centre.
		transform.position = Vector3.Lerp(transform.position, magnetCenter.position, Time.deltaTime * damping);
	}
}
