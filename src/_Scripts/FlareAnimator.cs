/*
 * Spins a flare, pulses its scale uniformly, and tints its emission to match the game state every
 * frame. Awake makes the scale uniform and turns the percentage settings into bounds, the same way
 * FXDashAnimatorOLD does. gameStateManager must be assigned in the inspector, or the colour never
 * changes.
 */
using UnityEngine;

[System.Serializable]
public class FlareAnimator : MonoBehaviour {

	public GameStateManager gameStateManager;
	public bool isRotationSmooth = true;
	public float rotationSpeed;
	public float minScalePerc;
	public float maxScalePerc;
	public float scalePercChange;
	public bool isChangingColors = true;
	public Color standardEmissive;
	public Color dashEmissive;
	public Color slomoEmissive;
	
	private float minScale;
	private float maxScale;
	private float initialMaxScale;
	private float scaleChange;
	private bool isScaleGrowing = true;

	public virtual void Awake () {
		var newY = transform.localScale.x;
		var s = transform.localScale;
		s.y = newY;
		transform.localScale = s;
		var newZ = transform.localScale.x;	//If X scale is uneven, the particles look super weird D:
		s = transform.localScale;
		s.z = newZ;
		transform.localScale = s;
		minScale = minScalePerc * transform.localScale.x / 100;
		maxScale = maxScalePerc * transform.localScale.x / 100;
		scaleChange = scalePercChange * transform.localScale.x / 100;
	}
	
	public virtual void Update () {
		
		if(isRotationSmooth){
			// Turns smoothly by rotationSpeed degrees per second around local z.
			transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed, Space.Self);
		} else {
			// Jumps by a random 0 to 360 degrees each frame, added to the current rotation.
			transform. Rotate(Vector3.forward * Random.Range(0, 360f));
		}
		
		if(isScaleGrowing){
			// All three axes change, unlike the x and y only pulse in FXDashAnimatorOLD, so the
			// scale stays uniform. The direction flips at either bound.
			transform.localScale = transform.localScale + new Vector3(scaleChange,scaleChange,scaleChange);
		} else {
			transform.localScale = transform.localScale - new Vector3(scaleChange,scaleChange,scaleChange);
		}
		
		if(transform.localScale.x <= minScale ||
			transform.localScale.x >= maxScale){
			isScaleGrowing = !isScaleGrowing;
		}
		
		// Reading renderer.material gives this object its own copy of the material, so only this
		// flare's emission changes.
		if(gameStateManager && isChangingColors && renderer && renderer.material.HasProperty("_Emission")){
			if(gameStateManager.GetGameState() == GameStates.dash){
				renderer.material.SetColor("_Emission", dashEmissive);
			} else if(gameStateManager.GetGameState() == GameStates.slomo){
				renderer.material.SetColor("_Emission", slomoEmissive);
			} else {
				renderer.material.SetColor("_Emission", standardEmissive);
			}
		}
	}
}
