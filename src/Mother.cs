using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// Spawns pooled instances of each type along the track-bone path; spawn intervals drift toward
/// final values and a spawn can block other types.
/// </summary>
public class Mother : MonoBehaviour {

public GameStateManager gameStateManager;

public Transform frontLeafBone;
public Transform frontRootBone;
public Transform backLeafBone;
public Transform backRootBone;

public BastardBirthController[] bastardsTypes;
public bool syncRatiosWithSpeed;

Array[] bastardsInstances;

int bastardsTypesCount;

float timeCounter = 0;

float trackWidth;

Array pathHelper = new Array();

//path is built by walking the track's bone hierarchy
public Transform[] path;

float timeLastAnyBastard = 0;

public void Awake () {
	
	// The path must exist before instances are fitted to it below.
	path = SetUpBastardsPath();
	trackWidth = collider.bounds.size.x;
	
	bastardsTypesCount = bastardsTypes.Length;
	bastardsInstances = new Array[bastardsTypesCount];
	
	for (int i = 0; i < bastardsTypesCount; ++i)
	{
		bastardsTypes[i].Awake();
		
		bastardsTypes[i].moveAlongTrack.frontLeafBone = frontLeafBone;
		bastardsTypes[i].moveAlongTrack.frontRootBone = frontRootBone;
		bastardsTypes[i].moveAlongTrack.backLeafBone = backLeafBone;
		bastardsTypes[i].moveAlongTrack.backRootBone = backRootBone;
		
		bastardsTypes[i].moveAlongTrack.gameStateManager = gameStateManager;
	
		bastardsTypes[i].SetHorizOffset(trackWidth);
	
		//attaching instances of bastards this bastard has to block
		//for each block of current bast...
		for (int k = 0; k < bastardsTypes[i].block.Length; ++k)
			//...for each bast type...
			for (int l = 0; l < bastardsTypesCount; ++l)
				//...look for the one
				if (bastardsTypes[i].block[k].which.name == bastardsTypes[l].name)
				{
					//when found set current block to block it (if found)
					bastardsTypes[i].block[k].SetWhichIndex(l);
					// Only the first type with a matching name is linked; an entry matching no
					// type gets no index here.
					break;
				}
	
		//instantiate all, set them disabled
		bastardsInstances[i] = new UnityScript.Lang.Array();
		
		//...for howManyInstances times 
		for (int j = 0; j < bastardsTypes[i].howManyInstances; ++j)
		{
			//...create instance of this bastard...
			var instance = (BastardBirthController)UnityEngine.Object.Instantiate(bastardsTypes[i]);
			
			//assigning critters-to-block to newly created one
			instance.block = bastardsTypes[i].block;
			
			//...and fit him into the path
			instance.moveAlongTrack.SetUpPath(path);
			
			//...also it needs to be "disabled"
			instance.OnDeath();
			
			//remember it in the dedicated "instances" array
			bastardsInstances[i].Push(instance);
		}
	}
}
	
public void Update () {
	
	//counters
	timeLastAnyBastard += Time.deltaTime;
	
	//for each bastard type...
	for (int i = 0; i < bastardsTypesCount; ++i)
	{
		//temporary bastard controller (to bring back indexing like in js)
		var bast = bastardsTypes[i];
		
		bast.AddTimeLastBastard(Time.deltaTime);
		
		if (bast.GetMyBlockCounter() > 0)
			bast.AddMyBlockCounter(-Time.deltaTime);
		
		float spawnChoose = bast.GetCurrentSpawnRate();
		// Faster game, shorter interval: 3 s at a multiplier of 1.5 becomes 2 s.
		if (syncRatiosWithSpeed) spawnChoose /= gameStateManager.GetSpeedMultiplierFromBase();
		
		if (bast.GetTimeLastBastard() >= spawnChoose &&		
			bast.GetMyBlockCounter() <= 0)
		{
				// Reset on every attempt, even when no dead instance is free.
				bast.ResetMyBlockCounter();
				
				//look for dead bastard of this type;
				//if found spawn him in mother's position;
				//reset "time from last now alive bastard spawned" variable
				//set current spawn interval
				
				int deadBastardID = -1;
				//only when this bast type has more than 0 howManyInstances
				for (int j = 0; j < bast.howManyInstances; ++j)
					//if instance id is not alive
					if ( ((BastardBirthController)(bastardsInstances[i][j])).moveAlongTrack.isAlive == false) 
					{
						deadBastardID = j;
						break;
					}
				
				//if any dead was found
				if (deadBastardID >= 0 && bast.howManyInstances > 0)
				{
					//get him from the instances and revive him
					((BastardBirthController)(bastardsInstances[i][deadBastardID])).DecideHorizOffset(trackWidth);
					((BastardBirthController)(bastardsInstances[i][deadBastardID])).OnRebirth();
					((BastardBirthController)(bastardsInstances[i][deadBastardID])).enabled = true;
					
					//reseting counter
					timeLastAnyBastard = 0;
					// Timers reset only when an instance actually spawned; with an empty pool the
					// type stays due.
					bast.SetTimeLastBastard(0);
					
					// The next interval is random between the current min and max rates.
					bast.SetCurrentSpawnRate(UnityEngine.Random.Range(bast.GetMinCurrentSpawnRate(), bast.GetMaxCurrentSpawnRate()));
					
					//in each block of this bastard type
					for (int k = 0; k < bast.block.Length; ++k)
						//while entering, each block of this bast knows which block to block. now it's time to actually block this
						bastardsTypes[ bast.block[k].GetWhichIndex() ].BecomeBlocked(bast.block[k].howLong); 
				}
				//if no dead bast found and his "how many" is higher than 0, we have a problem
				else if (deadBastardID == -1 && bast.howManyInstances > 0) UnityEngine.Debug.LogWarning("I'm out of dead instances! Bastard type " + bast.name);
		}
	}
	
	timeCounter += Time.deltaTime;
	
	//every second (so valuse are in form "per second")
	if (timeCounter >= 1)
	{
		for (int i = 0; i < bastardsTypesCount; ++i)
		{
			var bast = bastardsTypes[i];
				
			// Each second, min and max rates move one step toward the final rates: min 6, final 4,
			// step 0.5 arrives after 4 s.
			if (bast.GetMinCurrentSpawnRate() > bast.minFinalSpawnRate)
				bast.AddMinCurrentSpawnRate( -bast.spawnRateChangePerSecond );
			else
			if (bast.GetMinCurrentSpawnRate() < bast.minFinalSpawnRate)
				bast.AddMinCurrentSpawnRate( bast.spawnRateChangePerSecond );
			
			if (bast.GetMaxCurrentSpawnRate() > bast.maxFinalSpawnRate)
				bast.AddMaxCurrentSpawnRate( -bast.spawnRateChangePerSecond );
			else
			if (bast.GetMaxCurrentSpawnRate() < bast.maxFinalSpawnRate)
				bast.AddMaxCurrentSpawnRate( bast.spawnRateChangePerSecond );
			
		}
		
		// Reset to 0, so time past the full second is dropped.
		timeCounter = 0;
	}
}

public void OnDrawGizmos() 
{
	Gizmos.DrawIcon(transform.position, "pregnant_sign.jpg");
}

/// <summary>
/// Walks from frontLeafBone up through parents to frontRootBone, then from backRootBone's first
/// child down to backLeafBone, taking the first child not tagged NotBone, or child 0 if all are.
/// backRootBone itself is left out. backLeafBone must be reachable this way or the loop never ends.
/// </summary>
public Transform[] SetUpBastardsPath () 
{
	Transform iterator = frontLeafBone;
	int searching = -1;
	int pathLength = 0;
	
	while (true) //we'll happily break from this
	{

		pathHelper.Push(iterator);
		++pathLength;
		
		if (iterator == frontRootBone) 
		{
			iterator = backRootBone.GetChild(0); 
			searching = 1;
		}
		else if (iterator == backLeafBone) 
			break;
		else if (searching<0) 
			iterator = iterator.parent;
		else if (searching>0) 
		{
			var ii = 0;
			//an ugly little hack to get to the first valid transform child:
			//just skipping transforms with tag 'NotBone'
			for (int k = 0; k < iterator.childCount; ++k)
				if (iterator.GetChild(k).gameObject.tag != "NotBone")
				{
					ii = k;
					break;
				}
			iterator = iterator.GetChild(ii);
		}
	}
	
	path = new Transform[pathLength];
	
	for (int ix = 0; ix < pathLength; ++ix)
	{
		path[ix] = ((Transform)(pathHelper[ix]));
	}
	
	return path;
}

public Array[] GetBastardsInstances()
{
	return bastardsInstances;
}

}
