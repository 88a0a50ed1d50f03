/*
 * Manages the spawn-timing state and life cycle of one object that moves along a track through its
 * MoveAlongTrack component. Awake caches the mover and the optional activator, and picks a first
 * spawn interval between the initial min and max. Other code then reads and adjusts the interval
 * bounds, last spawn time and block counter through the accessors. DecideHorizOffset or SetLane
 * place the object across the track, OnDeath stops and hides it, OnDeactivate only hides
 * renderers, and OnRebirth reverses both and resets the track position. BlockOtherBastard pairs a
 * target controller with a duration and an index.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class BlockOtherBastard {
	public BastardBirthController which;
	public float howLong;
	/// <summary>
	/// Set to -1 by the constructor and changed only through SetWhichIndex.
	/// </summary>
	private int whichIndex;
	
	public BlockOtherBastard(){
		whichIndex = -1;
	}
	
	public virtual void  SetWhichIndex ( int _i  ){
		whichIndex = _i;
	}
	
	public virtual int GetWhichIndex(){
		return whichIndex;
	}
}

[System.Serializable]
[RequireComponent(typeof(MoveAlongTrack))]
public class BastardBirthController : MonoBehaviour {
	public MoveAlongTrack moveAlongTrack;
	public int howManyInstances = 20;
	public float minInitialSpawnRate = 3;
	public float maxInitialSpawnRate = 5;
	public float minFinalSpawnRate = 1;
	public float maxFinalSpawnRate = 2;
	public float spawnRateChangePerSecond = 0.01f;
	public BlockOtherBastard[] block;
	
	protected float minCurrentSpawnRate;
	protected float maxCurrentSpawnRate;
	protected float currentSpawnRate;
	protected float timeLastBastard;
	protected float myBlockCounter;
	protected AwesomeActivator myActivator;
	
	public bool discretePositions;
	
	public virtual void Awake(){
		moveAlongTrack = GetComponent( typeof (MoveAlongTrack)) as MoveAlongTrack;
		minCurrentSpawnRate = minInitialSpawnRate;
		maxCurrentSpawnRate = maxInitialSpawnRate;
		// Only the first interval is drawn here. The current min and max start at the initial
		// values and change later only through the Set and Add accessors.
		currentSpawnRate = Random.Range( minCurrentSpawnRate, maxCurrentSpawnRate );
		// The activator is optional. Without it, myActivator stays null and OnDeath and OnRebirth
		// fall back to switching the whole GameObject.
		if( GetComponent( typeof (AwesomeActivator)) ) 
			myActivator = GetComponent( typeof (AwesomeActivator)) as AwesomeActivator;
	}
	
	public virtual void  SetHorizOffset( float _o ){
		moveAlongTrack.horizontalOffset = _o;
	}
	
	/// <summary>
	/// Lanes 0, 1 and 2 map to offsets 0, 1.9 and -1.9; any other value leaves the current offset
	/// unchanged.
	/// </summary>
	public virtual void  SetLane ( int _lane ){
		switch( _lane )
		{
			case 0:
				moveAlongTrack.horizontalOffset = 0;
				break;
			case 1:
				moveAlongTrack.horizontalOffset = 1.9f;
				break;
			case 2:
				moveAlongTrack.horizontalOffset = -1.9f;
				break;
		}
	}

	public virtual void  DecideHorizOffset ( float trackWidth  ){
		if( !discretePositions ){
			// Keeps a margin of 1 unit from each edge: with trackWidth 6, the offset is drawn from
			// -2 to 2.
			var newOffset = Random.Range( -trackWidth/2 + 1, trackWidth/2 - 1);
			moveAlongTrack.horizontalOffset = newOffset;
		}else{
			// Integer Random.Range excludes its upper bound, so this picks lane 0, 1 or 2.
			var randomLane = Random.Range( 0, 3);
			if( gameObject.layer == 15 ){
				// On layer 15 a fourth value is drawn and folded into lane 0. Lane 0 then comes up
				// 2 times in 4, and lanes 1 and 2 once in 4 each.
				randomLane = Random.Range( 0, 4);
				if( randomLane == 3 ) randomLane = 0;
			}
			SetLane( randomLane );
		}
	}
	
	public virtual void  OnDeath (){
		// Clears path progress and both mover flags before the object is hidden, so it stops
		// moving while dead.
		moveAlongTrack.ResetPathPos();
		moveAlongTrack.isActive = false;
		moveAlongTrack.isAlive = false;
		
		if( myActivator ) myActivator.DeactivateAll();
		else gameObject.SetActiveRecursively( false );
	}
	
	/// <summary>
	/// Unlike OnDeath, this leaves the GameObject active and isAlive unchanged. Only the renderers
	/// of the object and its direct children are hidden.
	/// </summary>
	public virtual void  OnDeactivate (){
		foreach( Transform child in transform ){
			if( child.renderer ) child.renderer.enabled = false;
		}if( renderer ) renderer.enabled = false;
		moveAlongTrack.isActive = false;
	}
	
	public virtual void  OnRebirth (){
		
		// Objects are reactivated before renderers and the mover are touched, which undoes what
		// OnDeath and OnDeactivate switched off.
		if( myActivator ) myActivator.ActivateAll();
		else gameObject.SetActiveRecursively( true );
		
		moveAlongTrack.enabled = true;
		foreach( Transform child in transform ){
			if( child.renderer ) child.renderer.enabled = true;
		}if( renderer ) renderer.enabled = true;
		moveAlongTrack.ResetPos();
		moveAlongTrack.ResetPathPos();
		moveAlongTrack.isActive = true;
		moveAlongTrack.isAlive = true;
		// Restores unit scale whatever scale the object had when it died.
		transform.localScale = new Vector3( 1, 1, 1);
		if( GetComponent( typeof (EffectTrigger)) ) 
			( GetComponent( typeof (EffectTrigger)) as EffectTrigger ).DeactivateDeadObject();
	}
	
	public virtual void  BecomeBlocked ( float t  ){
		// Keeps the longer block: a request of 2 while the counter holds 3 is ignored, and a
		// request of 5 raises it to 5.
		if( !( t <= myBlockCounter ) ) myBlockCounter = t;
	}
	
	public virtual void  SetMinCurrentSpawnRate ( float _min_csr  ){
		minCurrentSpawnRate = _min_csr;
	}
	
	public virtual float GetMinCurrentSpawnRate(){
		return minCurrentSpawnRate;
	}
	
	public virtual void  AddMinCurrentSpawnRate ( float _r  ){
		minCurrentSpawnRate += _r;
	}
	
	public virtual void  SetMaxCurrentSpawnRate ( float _max_csr  ){
		maxCurrentSpawnRate = _max_csr;
	}
	
	public virtual float GetMaxCurrentSpawnRate(){
		return maxCurrentSpawnRate;
	}
	
	public virtual void  AddMaxCurrentSpawnRate ( float _r  ){
		maxCurrentSpawnRate += _r;
	}
	
	public virtual void  SetCurrentSpawnRate ( float _csr  ){
		currentSpawnRate = _csr;
	}
	
	public virtual float GetCurrentSpawnRate(){
		return currentSpawnRate;
	}
	
	public virtual void  SetTimeLastBastard ( float _tlb  ){
		timeLastBastard = _tlb;
	}
	
	public virtual float GetTimeLastBastard(){
		return timeLastBastard;
	}
	
	public virtual void  AddTimeLastBastard ( float _t  ){
		timeLastBastard += _t;
	}
	
	public virtual float GetMyBlockCounter(){
		return myBlockCounter;
	}
	
	public virtual void  AddMyBlockCounter ( float _t  ){
		myBlockCounter += _t;
	}
	
	public virtual void  ResetMyBlockCounter (){
		myBlockCounter = 0;
	}
}
