/*
 * Moves the object along a chain of Transforms at the game's current speed, keeping a sideways
 * offset along the current bone's right axis. SetUpPath stores the chain and rewinds progress,
 * ResetPos places the object at the first bone, and Update adds the frame's distance, steps past
 * finished segments and interpolates within the current one. gameStateManager and a path must be
 * set before isAlive is true.
 */
using UnityEngine;

[System.Serializable]
public class MoveAlongTrack : MonoBehaviour
{
	public GameStateManager gameStateManager;
	
	public Transform frontLeafBone;
	public Transform frontRootBone;
	public Transform backLeafBone;
	public Transform backRootBone;
	
	public float horizontalOffset = 0;
	public bool isActive = false; //still counts in collisions
	public bool isAlive = false; //in play
	
	private Transform[] path;
	private int pathIndex = 0; //the bone last passed
	private float pathPos = 0; //how far past it, in world units
	
	public virtual void SetUpPath(Transform[] _path)
	{
		path = _path;
		ResetPathPos();
	}
	
	public virtual void ResetPathPos()
	{
		pathIndex = 0;
		pathPos = 0;
	}
	
	public virtual void ResetPos()
	{
		// Uses only path[0] and leaves pathIndex and pathPos as they are, so SetUpPath or
		// ResetPathPos is needed to restart the travel itself.
		transform.position = path[0].position + path[0].right * horizontalOffset;
	}
	
	public virtual void Update()
	{
		if (!isAlive) return;
		
		pathPos += gameStateManager.GetCurrentSpeed() * Time.deltaTime;
		
		// One frame can cross several segments. With segment lengths 2 and 3 and pathPos 6:
		// subtract 2 to get 4 at index 1, subtract 3 to get 1 at index 2. A zero-length segment
		// always meets the condition, so it is skipped.
		while (pathIndex < path.Length - 1 && pathPos >= Vector3.Distance(path[pathIndex].position, path[pathIndex + 1].position))
		{
			pathPos -= Vector3.Distance(path[pathIndex].position, path[pathIndex + 1].position);
			pathIndex++;
		}
		
		//ran past the end of the path: dies as the scythe kills
		if (pathIndex >= path.Length - 1)
		{
			gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		Transform from = path[pathIndex];
		Transform to = path[pathIndex + 1];
		// The loop above leaves pathPos below the segment's length, so t stays in 0 up to 1, and
		// zero-length segments never reach this division.
		float t = pathPos / Vector3.Distance(from.position, to.position);
		transform.position = Vector3.Lerp(from.position, to.position, t) + from.right * horizontalOffset;
	}
}
