/*
 * Moves a broken-object prefab backward with the game speed, hands its physics settings to the
 * child pieces, and hides itself after timeToLive seconds. Awake looks up the GameStateManager on
 * the object named GameManager. It copies its force and torque settings into each child
 * DeadPieceController that has getParametersFromParent set. ApplyPhysicsToChildren later pushes
 * every piece. Update counts time and, outside endgame, restores the pieces and deactivates the
 * whole hierarchy once the lifetime has passed.
 */
using UnityEngine;

[System.Serializable]
public class DeadObjectController : MonoBehaviour {

	private GameStateManager gameStateManager;
	public float timeToLive;
	public float gameSpeedToCracksSpeedMultiplier;
	
	public Vector3 directionRandomizationMin = new Vector3(0,0,0);
	public Vector3 directionRandomizationMax = new Vector3(0,0,0);
	public Vector3 theTorque = new Vector3(0,0,0);
	public Vector3 torqueRandomizationMin = new Vector3(0,0,0);
	public Vector3 torqueRandomizationMax = new Vector3(0,0,0);
	public float forceStrength;
	public float strengthRandomizationMin;
	public float strengthRandomizationMax;
	public bool multiplyByGameSpeed;
	
	public Transform mainCrack;
	
	private float timeCounter;

	public virtual void Awake () {
		gameStateManager = (GameStateManager) GameObject.Find("GameManager").GetComponent("GameStateManager");
		foreach (Transform child in transform) {
			var currentCrackController = (DeadPieceController)child.GetComponent(typeof(DeadPieceController));
			// A child with getParametersFromParent cleared keeps its own settings.
			if(currentCrackController && currentCrackController.getParametersFromParent){
				currentCrackController.directionRandomizationMin = directionRandomizationMin;
				currentCrackController.directionRandomizationMax = directionRandomizationMax;
				currentCrackController.theTorque = theTorque;
				currentCrackController.torqueRandomizationMin = torqueRandomizationMin;
				currentCrackController.torqueRandomizationMax = torqueRandomizationMax;
				currentCrackController.forceStrength = forceStrength;
				currentCrackController.strengthRandomizationMin = strengthRandomizationMin;
				currentCrackController.strengthRandomizationMax = strengthRandomizationMax;
				currentCrackController.multiplyByGameSpeed = multiplyByGameSpeed;
			}
		}
	}
	
	public virtual void ApplyPhysicsToChildren () {
		foreach (Transform child in transform) {
			var currentCrackController = (DeadPieceController)child.GetComponent(typeof(DeadPieceController));
			if(currentCrackController){
				currentCrackController.ApplyPhysics();
			}
		}
	}
	
	public virtual void Update () {
		timeCounter += Time.deltaTime;
		// The offset is applied once per frame, along local -z, and is not multiplied by
		// Time.deltaTime. For example, a speed of 20 with a multiplier of 0.05 moves the object 1
		// unit each frame.
		transform.Translate(0, 0, - gameStateManager.GetCurrentSpeed() * gameSpeedToCracksSpeedMultiplier);
		// During endgame the object stays visible past its lifetime.
		if(timeCounter > timeToLive && gameStateManager.GetGameState() != GameStates.endgame){
			ResetCracks();
			gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void ResetCracks () {
		foreach (Transform child in transform) {
			if(child.GetComponent(typeof(DeadPieceController))){
				((DeadPieceController)child.GetComponent(typeof(DeadPieceController))).ResetCrack();
			}
		}
		// Zeroing the counter here gives a reactivated object a fresh lifetime, since CreateDead
		// in EffectTrigger calls this method before applying physics.
		timeCounter = 0;		
	}
}
