/*
 * One breakable fragment. It records its local pose on Awake, gets a randomized force and torque
 * from ApplyPhysics, and can be put back with ResetCrack. While the game is paused its rigidbody
 * is frozen. gameStateManager is assigned only inside ApplyPhysics, so the pause freeze in Update
 * does nothing until ApplyPhysics has run once.
 */
using UnityEngine;

[System.Serializable]
public class DeadPieceController : MonoBehaviour {
	
	public Vector3 forceDirection;
	
	public bool getParametersFromParent = true;
	public Vector3 directionRandomizationMin = new Vector3(0,0,0);
	public Vector3 directionRandomizationMax = new Vector3(0,0,0);
	public Vector3 theTorque = new Vector3(0,0,0);
	public Vector3 torqueRandomizationMin = new Vector3(0,0,0);
	public Vector3 torqueRandomizationMax = new Vector3(0,0,0);
	public float forceStrength;
	public float strengthRandomizationMin;
	public float strengthRandomizationMax;
	public bool multiplyByGameSpeed;
	
	private GameStateManager gameStateManager;
	private Vector3 initialPos;
	private Quaternion initialRot;

	public virtual void Awake () {
		initialPos = transform.localPosition;
		// Captured before any physics moves the piece, so ResetCrack can return it to its place in
		// the parent.
		initialRot = transform.localRotation;	
	}
	
	public virtual void Update () {
		if(rigidbody && gameStateManager){
			if(gameStateManager.GetGameState() == GameStates.pause){
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			} else {
				// Constraints are cleared to None after a pause, not restored to any earlier
				// setting.
				rigidbody.constraints = RigidbodyConstraints.None;
			}
		}
	}
	
	public virtual void ApplyPhysics () {
		if(rigidbody){
			
			//Direction
			Vector3 randomizedDirection = new Vector3(0,0,0);
			Vector3 randomizedTorque = new Vector3(0,0,0);
			
			// Each axis is drawn separately between its min and max. With the default zero vectors
			// there is no randomization.
			randomizedDirection.x = Random.Range(directionRandomizationMin.x, directionRandomizationMax.x);
			randomizedDirection.y = Random.Range(directionRandomizationMin.y, directionRandomizationMax.y);
			randomizedDirection.z = Random.Range(directionRandomizationMin.z, directionRandomizationMax.z);
			
			var finalDirection = forceDirection + randomizedDirection;
			
			//Strength
			var randomizedStrength = 0.0f;
			var finalStrength = 0.0f;
			
			// With a min of -1 and a max of 1 and a forceStrength of 5, the final strength falls
			// between 4 and 6.
			randomizedStrength =  Random.Range(strengthRandomizationMin, strengthRandomizationMax);
			finalStrength = forceStrength + randomizedStrength;
			
			gameStateManager = (GameStateManager) GameObject.Find("GameManager").GetComponent("GameStateManager");
			if(multiplyByGameSpeed){
				// At a game speed of 20 the strength is doubled; at 5 it is halved.
				finalStrength *= gameStateManager.GetCurrentSpeed() / 10;
			}
			
			rigidbody.AddForce((finalDirection) * finalStrength);

			//Torque
			randomizedTorque.x = Random.Range(torqueRandomizationMin.x, torqueRandomizationMax.x);
			randomizedTorque.y = Random.Range(torqueRandomizationMin.y, torqueRandomizationMax.y);
			randomizedTorque.z = Random.Range(torqueRandomizationMin.z, torqueRandomizationMax.z);
			
			var finalTorque = theTorque + randomizedTorque;
			
			// Torque is scaled by forceStrength, not finalStrength, so the random strength and the
			// game speed do not change the spin.
			rigidbody.AddTorque((finalTorque) * forceStrength);
		}	
	}
	
	public virtual void ResetCrack () {
		transform.localPosition = initialPos;
		transform.localRotation = initialRot;
	}
}
