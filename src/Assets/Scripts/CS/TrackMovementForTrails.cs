/*
 * Moves this object forward along its local z axis. Speed eases toward zero in endgame, startgame
 * and pause, and back toward 4 otherwise. The game state manager comes from a TrackScroller on the
 * same object.
 */
using UnityEngine;

public class TrackMovementForTrails : MonoBehaviour {

	private float defaultSpeed = 4;
	private float speed;
	private GameStateManager gameStateManager;
	private Transform myTransform;
	
	public virtual void Awake()
	{
		gameStateManager = GetComponent<TrackScroller>().gameStateManager;
		myTransform = transform;
	}

	public virtual void Update () 
	{
		switch(gameStateManager.GetGameState())
		{
			case GameStates.endgame:
				if(speed != 0)
					speed = Mathf.Lerp(speed, 0, Time.deltaTime * 5);
				break;
			case GameStates.startgame:
				if(speed != 0)
					speed = Mathf.Lerp(speed, 0, Time.deltaTime * 5);
				break;
			case GameStates.pause:
				if(speed != 0)
					speed = Mathf.Lerp(speed, 0, Time.deltaTime * 5);
				break;
			default:
				if(speed != defaultSpeed)
					speed = Mathf.Lerp(speed, defaultSpeed, Time.deltaTime * 5);
				break;
		}
		
		
		// Translate runs every frame in every state. Stopping relies only on speed decaying toward
		// zero.
		myTransform.Translate(0, 0, Time.deltaTime * speed);
	}
}
