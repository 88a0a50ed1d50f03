/*
 * Steers the craft sideways between two boundary colliders, lets it ride up a boundary's shoulder
 * when pushed against it, awards near-miss bonuses and resolves trigger hits with pickups,
 * barriers and orbs. FixedUpdate detects boundary contact and applies steering, while Update runs
 * shoulder moves, near-miss checks and the invincibility timer. Those steps share the touching
 * flags, isOnShoulder, onShoulderCounter and invincibilityCounter. Game state gates steering and
 * shoulder moves.
 */
using UnityEngine;

[System.Serializable]

public class CraftController : MonoBehaviour
{

	/// <summary>
	/// When true, BadCollisionEffect skips the life loss, but the damage panel, effects and
	/// invincibility still run.
	/// </summary>
	public bool godModeOn = false;//debug
	public SideCaptionsController sideCaptions;
	
	public float horizSpeed = 10;
	/// <summary>
	/// Distance the tracked near-miss obstacle must reach before the bonus pays. It is 15% larger
	/// in slomo.
	/// </summary>
	public float nearMissDistance = 1;
		
	public BoxCollider leftBoundary;
	public BoxCollider rightBoundary;
	public GameStateManager gameStateManager;
	public SpecialStatesManager specialStatesManager;
	
	public Transform theCamera;
	public Transform craftMainPart;
	public FXDashAnimator dashEffect;
	
	/// <summary>
	/// Once onShoulderCounter reaches this, ApplyCraftControls zeroes translation and horizInput.
	/// Only dirChanged resets the counter.
	/// </summary>
	public float maxTimeOnShoulder = 2;
	public DamagePanelController damagePanelController;
	
	public ExternalManagerIngame externalManagerIngame;
	
	/// <summary>
	/// Steering value read every physics step: negative moves left, positive moves right, and it is
	/// scaled by horizSpeed and deltaTime.
	/// </summary>
	public float horizInput = 0; 
	/// <summary>
	/// Never set true in this class. When it is true, ApplyCraftControls clears it and resets
	/// onShoulderCounter.
	/// </summary>
	public bool dirChanged = false;
	
	private float translation;
	private bool touchingLeftSide = false;
	private bool touchingRightSide = false;
	private bool touchingSides = false;

	/// <summary>
	/// Resting height captured in Awake. Shoulder riding lifts the craft, and ApplySideMoves eases
	/// it back to this height.
	/// </summary>
	private float defaultPosY;
	
	/// <summary>
	/// Owner of the last near-miss zone entered. It is cleared once the bonus pays or the owner's
	/// MoveAlongTrack goes inactive.
	/// </summary>
	private Transform forNearMiss = null;

	private bool isOnShoulder = false;
	private float onShoulderCounter = 0;
	
	/// <summary>
	/// Seconds of invincibility left. postDashInvincibility marks that the dash effect must be
	/// switched off when the time runs out.
	/// </summary>
	private float invincibilityCounter = 0;
	private bool postDashInvincibility = false;
	
	private Transform myTransform;
	private Transform leftBoundaryTransform;
	private Transform rightBoundaryTransform;
	
	private MusicPlayer musicPlayer;

	public virtual void Awake()
	{
		defaultPosY = transform.position.y;
		SwitchDashEffect(false);
		myTransform = transform;
		leftBoundaryTransform = leftBoundary.transform;
		rightBoundaryTransform = rightBoundary.transform;
		
		// MusicPlayer may be absent. Each PlaySound and PlayLooped call below retries the lookup
		// first while the reference is still null.
		if (GameObject.Find("MusicPlayer"))
		musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
	}
	
    public virtual void Update()
    {    	
    	// Shoulder moves are skipped in startgame and endgame but still run in pause, where
    	// ApplySideMoves itself blocks pushback and shoulder timing. Near-miss and invincibility
    	// run in every state.
    	if (gameStateManager.GetGameState() != GameStates.endgame && gameStateManager.GetGameState() != GameStates.startgame)
		ApplySideMoves();
				    	
    	ApplyNearMiss();				    	
		HandleInvincibility();		
    }
	
    public virtual void FixedUpdate()
    {
    			
		// Compares the craft's half-width edge with the inner face of each boundary. Example: a
		// craft at x -4 with width 1 has its left edge at -4.5, and a left boundary at -5 with
		// width 1 has its face at -4.5, so the craft counts as touching.
		if (myTransform.position.x - collider.bounds.size.x / 2 <= leftBoundaryTransform.position.x + leftBoundary.bounds.size.x / 2)
		//touching left
		{
			touchingSides = true;
			touchingLeftSide = true;
		}
		else
		if (myTransform.position.x + collider.bounds.size.x / 2 >= rightBoundaryTransform.position.x - rightBoundary.bounds.size.x / 2)
		//touching right
		{
			touchingSides = true;
			touchingRightSide = true;
		}
		else
		{
			touchingSides = false;
			touchingLeftSide = false;
			touchingRightSide = false;
			// Clearing both boundaries ends shoulder riding and stops its looped sound.
			if (isOnShoulder)
			{
				isOnShoulder = false;
				if (musicPlayer) musicPlayer.StopLooped(11);
			}
		}
		
    	

    	
    	// Steering is off in startgame, endgame and pause.
    	if (gameStateManager.GetGameState() != GameStates.endgame && gameStateManager.GetGameState() != GameStates.startgame && gameStateManager.GetGameState() != GameStates.pause)  
		ApplyCraftControls();
		
    }
	
	/// <summary>
	/// Applies horizontal steering. Movement toward a touched boundary is blocked, and input is cut
	/// once shoulder time runs out.
	/// </summary>
	private void ApplyCraftControls ()
	{

		// Example: horizInput 1, a step of 0.02 s and horizSpeed 10 give 0.2 units to the right.
		translation = horizInput * Time.deltaTime * horizSpeed;
		//blocking tilt in one direction
		if (translation < 0 && touchingLeftSide) translation = 0; else
		if (translation > 0 && touchingRightSide) translation = 0;
		
		
		// A direction change grants a fresh shoulder allowance.
		if (dirChanged) 
		{
			onShoulderCounter = 0;
			dirChanged = false;
		}
		
		
		if (onShoulderCounter >= maxTimeOnShoulder)
		{
			translation = 0;
			horizInput = 0;
		}

		// Moves in world space, so the craft's own rotation does not bend the sideways path.
		myTransform.Translate(translation, 0, 0, Space.World);	

		
	}
	
	/// <summary>
	/// Handles boundary contact. Pushing into a boundary climbs its shoulder, and otherwise the
	/// craft is pushed back inward. Height is then eased toward defaultPosY, and shoulder time is
	/// counted.
	/// </summary>
	private void ApplySideMoves()
	{
	
		// Pushing right while touching the right boundary creeps outward at 1.25 times the input
		// and rises 0.1 units/s. The looped sound starts on the first frame of riding. Within 0.4
		// of the boundary's centre, no branch matches and the craft holds its sideways position.
		if (touchingRightSide && horizInput > 0 && (transform.position.x < rightBoundary.transform.position.x - 0.4f))
		{
			myTransform.Translate(horizInput * Time.deltaTime * 1.25f , Time.deltaTime * .1f, 0, Space.World);
			if (!isOnShoulder) {isOnShoulder = true;
			if (!musicPlayer && GameObject.Find("MusicPlayer"))
			musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
			if (musicPlayer) musicPlayer.PlayLooped(11);} 				
		}
		else if (touchingRightSide && horizInput <= 0 && gameStateManager.GetGameState() != GameStates.pause)	
		{
			// Not pushing into the right side slides the craft left at 2.5 units/s and sinks it
			// 0.1 units/s, except in pause.
			myTransform.Translate(-Time.deltaTime * 2.5f, -Time.deltaTime * .1f, 0, Space.World);
			if (isOnShoulder) {isOnShoulder = false; if (musicPlayer) musicPlayer.StopLooped(11);}
		}
		else if (touchingLeftSide && horizInput < 0 && (transform.position.x > leftBoundary.transform.position.x + 0.4f))
		{
			// Mirror of the right-side climb for the left boundary.
			myTransform.Translate(horizInput * Time.deltaTime * 1.25f, Time.deltaTime * .1f, 0, Space.World);
			if (!isOnShoulder) {isOnShoulder = true;
			if (!musicPlayer && GameObject.Find("MusicPlayer"))
			musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
			if (musicPlayer) musicPlayer.PlayLooped(11);}
		}
		else if (touchingLeftSide && horizInput >= 0 && gameStateManager.GetGameState() != GameStates.pause)
		{
			// Mirror of the right-side pushback, sliding right.
			myTransform.Translate(Time.deltaTime * 2.5f, -Time.deltaTime * .1f, 0, Space.World);
			if (isOnShoulder) {isOnShoulder = false; if (musicPlayer) musicPlayer.StopLooped(11);}
		}
		 
		
		// On a shoulder, height is pulled down at 0.5 units/s only when it is more than 1 unit
		// above rest, which caps the 0.1 units/s climb near that band.
		if (touchingSides)
			if (transform.position.y > (defaultPosY + 1))
			{
				var _tempvec = myTransform.position;
				_tempvec.y = myTransform.position.y - Time.deltaTime * 0.5f;
				myTransform.position = _tempvec;
			}
		if (!touchingSides)
		{
			// Away from the boundaries, the craft sinks at 0.5 units/s and is clamped so it never
			// ends below defaultPosY.
			if (transform.position.y > defaultPosY)
			{
				var _tempvec = myTransform.position;
				_tempvec.y = myTransform.position.y - Time.deltaTime * 0.5f;
				myTransform.position = _tempvec;
				if (myTransform.position.y < defaultPosY)
				{
					_tempvec = myTransform.position;
					_tempvec.y = defaultPosY;
					myTransform.position = _tempvec;
				}
			}
		}
		// Below rest height, the craft rises back at 0.5 units/s.
		if (!touchingSides)
			if (transform.position.y < defaultPosY)
			{
				var _tempvec = myTransform.position;
				_tempvec.y = myTransform.position.y + Time.deltaTime * 0.5f;
				myTransform.position = _tempvec;
			}
			
		// Shoulder time feeds both the input cut-off and the overall stats, converted from seconds
		// to minutes.
		if (isOnShoulder && gameStateManager.GetGameState() != GameStates.pause)
		{
			onShoulderCounter += Time.deltaTime;
			gameStateManager.statsManager.overallStats.AddShouldersMinutes(Time.deltaTime /60);
		}

				
	}
	
	/// <summary>
	/// Pays a near-miss bonus once the tracked obstacle has moved away.
	/// </summary>
	private void ApplyNearMiss()
	{

		if (forNearMiss != null)
		{
			float _fDist = Vector3.Distance(forNearMiss.position, myTransform.position);
			float _fDistAllowed = nearMissDistance;
			
			//slo-mo bonus
			if (gameStateManager.GetGameState() == GameStates.slomo) _fDistAllowed *= 1.15f;
			
			// Pays when the 3D distance reaches the allowance, the obstacle's MoveAlongTrack is
			// active and the craft is not shoulder riding. In slomo, nearMissDistance 1 becomes
			// 1.15. An inactive obstacle is dropped without paying.
			if (_fDist >= _fDistAllowed && (forNearMiss.GetComponent(typeof(MoveAlongTrack)) as MoveAlongTrack).isActive && !isOnShoulder)
			{				
				
				gameStateManager.statsManager.raceStats.AddNearMissCount(1);

				// Example: multiplier 1.5 gives 300. Rounding comes before both the score and the
				// caption, so they show the same number.
				var _fAddingPoints = 200 * gameStateManager.levelsManager.GetCurrentMultiplier();
				//додано, щоб відобразити правильну цифру
				var _iAddingPoints = Mathf.RoundToInt(_fAddingPoints);
				gameStateManager.AddPoints(_iAddingPoints);
				
				//додаємо ефекти та надпис
				var et = this.GetComponent(typeof(EffectTrigger)) as EffectTrigger;
				if (et)
				{
					float xOffset;
					
					// The caption appears on the side the obstacle passed.
					if (forNearMiss.position.x < myTransform.position.x)
					xOffset = -0.5f; else xOffset = 0.5f;
					
					et.CreateFloatingText("close!\n+" + _iAddingPoints, 0.07f, 
					new Vector3 (xOffset, 0.3f, 1.5f));

					if (!musicPlayer && GameObject.Find("MusicPlayer"))
					musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
					if (musicPlayer) musicPlayer.PlaySound(13);
				}
				
				// Cleared so each obstacle pays once.
				forNearMiss = null;

			}
			else
				if (!(forNearMiss.GetComponent(typeof(MoveAlongTrack)) as MoveAlongTrack).isActive) forNearMiss = null;
		}
	}
	
    /// <summary>
    /// Counts the timer down to zero. On the next call after it reaches zero, a dash-granted period
    /// also turns the dash effect off.
    /// </summary>
    private void HandleInvincibility()
    {
        if (invincibilityCounter > 0) {
            invincibilityCounter -= Time.deltaTime;
            invincibilityCounter = Mathf.Clamp(invincibilityCounter, 0f, 666f);

        } else {
            if (postDashInvincibility) {
                SwitchDashEffect(false);
                postDashInvincibility = false;
            }
        }        
    }	

	public virtual void SwitchDashEffect (bool isOn)
	{
		dashEffect.willAppear(isOn);
	}
	
	/// <summary>
	/// Most checks require the other object's MoveAlongTrack to be active. Tags drive race stats,
	/// layers drive effects, and layer 17 sets the near-miss target.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other)
	{
		
		EffectTrigger et = null;
			
		var _gameState = gameStateManager.GetGameState();
		
		// Read before the effects below send messages to the object, so their effect on isActive
		// cannot change this result.
		var orbCollected = other.tag == "SmallGoodie" && (other.GetComponent(typeof(MoveAlongTrack)) as MoveAlongTrack).isActive;
		
		if (other.tag == "BigGoodie" || other.tag == "BigGoodieHealth")
		{
			if ((other.GetComponent(typeof(MoveAlongTrack)) as MoveAlongTrack).isActive)
			{
				gameStateManager.statsManager.raceStats.AddGoodBarriers(1);			
			}
		}
		
		// A BigBaddie counts as an evil barrier in any state, but it breaks the good-barrier
		// streak only outside dash and when the craft is not invincible.
		if (other.tag == "BigBaddie" )
		{
			if ((other.GetComponent(typeof(MoveAlongTrack)) as MoveAlongTrack).isActive)
				gameStateManager.statsManager.raceStats.AddEvilBarriers(1);
		}
		
		if (other.tag == "BigBaddie" && _gameState != GameStates.dash)
		{
			if ((other.GetComponent(typeof(MoveAlongTrack)) as MoveAlongTrack).isActive && !IsInvincible())
				gameStateManager.statsManager.raceStats.ResetGoodBarriersInRowCount();
		}
		
		// Layer 14 scores. Layer 15 scores during dash, gives a softened hit while invincible and
		// otherwise costs a life. Layer 16 scores and tries a health bonus.
		if ((other.GetComponent(typeof(MoveAlongTrack)) as MoveAlongTrack) && (other.GetComponent(typeof(MoveAlongTrack)) as MoveAlongTrack).isActive)
		{
			if (other.gameObject.layer == 14)//collectable layer
			{
				GoodCollisionEffect(other);
			}
			else
			if (other.gameObject.layer == 15)//barrier layer
			{
				if (_gameState == GameStates.dash) 
				{
					GoodCollisionEffect(other);
				}
				else
					if (IsInvincible()) BadInvincibleCollistionEffect(other);
					else BadCollisionEffect(other);
			}
			else
			if (other.gameObject.layer == 16)
			{
				GoodCollisionEffect(other);
				HealthCollisionEffect(other);
			}
			
		}//of move
		
		
		// A later zone replaces any earlier target.
		if (other.gameObject.layer == 17)
		{
			forNearMiss = (other.GetComponent(typeof(NearMissZoneController)) as NearMissZoneController).GetOwner();

		}	
		
		//ion orb: energy, the race's counts, a kion; the orb goes back to mother
		if (orbCollected)
		{
			specialStatesManager.AddEnergyPortion();
			gameStateManager.statsManager.raceStats.AddEnergyCells(1);
			if (_gameState == GameStates.slomo) gameStateManager.statsManager.raceStats.AddEnergyCellsFocusCount(1);
			gameStateManager.statsManager.raceStats.AddCreditsForOrbs(1);
			gameStateManager.statsManager.overallStats.AddMyCredits(1);
			// DontRequireReceiver keeps the message from raising an error when nothing on the orb
			// handles OnDeath.
			other.gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
		}

	}

	/// <summary>
	/// Scores 100 times the level multiplier, rounded. Example: multiplier 2 shows and adds +200.
	/// It then deactivates the object, plays its effects, shakes the camera lightly and plays a
	/// sound.
	/// </summary>
	public virtual void GoodCollisionEffect (Collider other)
	{
		EffectTrigger et = null;

		//add points
		var _fAddingPoints = 100 * gameStateManager.levelsManager.GetCurrentMultiplier();

		//додано, щоб відобразити правильну цифру
		var _iAddingPoints = Mathf.RoundToInt(_fAddingPoints);
		gameStateManager.AddPoints(_iAddingPoints);
		
		other.gameObject.SendMessage ("OnDeactivate", SendMessageOptions.DontRequireReceiver);
		
		//effect
		et = other.GetComponent(typeof(EffectTrigger)) as EffectTrigger;
		if (et) 
		{
			et.CreateEffect();
			et.CreateDead();			
			et.CreateFloatingText("+" +  _iAddingPoints);
		}
		
		if (theCamera)		
		iTween.ShakeRotation(theCamera.gameObject, new Vector3 (0.5f, 0.5f, 0.8f), 0.35f);	

		if (!musicPlayer && GameObject.Find("MusicPlayer"))
		musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
		if (musicPlayer) musicPlayer.PlaySound(5);
		
		
	}
	
	/// <summary>
	/// The sound plays whether or not the bonus applies. Effects and the caption appear only when
	/// AddLifeBonus returns true.
	/// </summary>
	public virtual void HealthCollisionEffect (Collider other)
	{
		EffectTrigger et = null;
		if (!musicPlayer && GameObject.Find("MusicPlayer"))
			musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
			if (musicPlayer) musicPlayer.PlaySound(19);
			
		//renew life
		if (gameStateManager.AddLifeBonus()) //indeed you need it
		{
			//effect
			et = other.GetComponent(typeof(EffectTrigger)) as EffectTrigger;
			if (et) 
			{
				et.CreateEffect();
				et.CreateDead();			
				et.CreateFloatingText("Shields up!");
			}
		}
		
	}

	/// <summary>
	/// Costs a life unless godModeOn is set, deactivates the barrier and grants 0.5 s of
	/// invincibility. Hits during that time go to BadInvincibleCollistionEffect instead.
	/// </summary>
	public virtual void BadCollisionEffect (Collider other)
	{
		
		EffectTrigger et = null;
		
		if (!godModeOn)gameStateManager.AddLife(-1);
		damagePanelController.DoDamage();
		
		other.gameObject.SendMessage ("OnDeactivate", SendMessageOptions.DontRequireReceiver);
		
		//effect
		et = other.GetComponent(typeof(EffectTrigger)) as EffectTrigger;
		if (et) 
		{
			et.CreateEffect();
			et.CreateDead();
			
		}
		
		if (theCamera)		
		iTween.ShakeRotation(theCamera.gameObject, new Vector3 (3f, 3f, 5f), 0.58f);	
		
		SetInvincible (0.5f);

		// At zero lives, the barrier's collider is disabled and the crash sequence runs. The hit
		// sound still plays afterward.
		if (gameStateManager.GetLife() <= 0)
		{
			other.enabled = false;
			OnDeath();
		}
			
		if (!musicPlayer && GameObject.Find("MusicPlayer"))
		musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
		if (musicPlayer) musicPlayer.PlaySound(6);
	}
	
	/// <summary>
	/// Hit while invincible: no life loss and no timer reset, only effects, a milder shake and a
	/// quieter sound.
	/// </summary>
	public virtual void BadInvincibleCollistionEffect (Collider other)
	{
		EffectTrigger et = null;
		other.gameObject.SendMessage ("OnDeactivate", SendMessageOptions.DontRequireReceiver);
		
		//effect
		et = other.GetComponent(typeof(EffectTrigger)) as EffectTrigger;
		if (et) 
		{
			et.CreateEffect();
			et.CreateDead();
			
		}
		
		if (theCamera)		
		iTween.ShakeRotation(theCamera.gameObject, new Vector3 (1f, 1f, 1.5f), 0.45f);	

		if (!musicPlayer && GameObject.Find("MusicPlayer"))
		musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
		if (musicPlayer) musicPlayer.PlaySound(5, 0.55f);

	}	
	
	/// <summary>
	/// Crash sequence: records the crash, aims the endgame camera at the wreck, switches to
	/// endgame, hides every renderer under the craft, then plays the craft's effects and sound.
	/// </summary>
	public virtual void OnDeath()
	{
		
		//report about death
		if (externalManagerIngame) externalManagerIngame.showBan1();
		
		EffectTrigger et = null;
		
		gameStateManager.statsManager.overallStats.AddCraftCrashes();
				
		var et1 = this.GetComponent(typeof(EffectTrigger)) as EffectTrigger;
		
		(theCamera.GetComponent(typeof(CameraController)) as CameraController).endgameCam.SetCraftWreckMain(et1.GetDeadObjectMainCrack().transform);

		gameStateManager.SetGameState(GameStates.endgame);
		
		//это жестко но кости будут чистые
		MakeAllChildrenInvisible(this.transform);

		//effect
		et = this.GetComponent(typeof(EffectTrigger)) as EffectTrigger;
		if (et) 
		{
			et.CreateEffect();
			et.CreateDead();			
		}
		
		if (theCamera)		
		iTween.ShakeRotation(theCamera.gameObject, new Vector3 (4f, 4f, 6f), 0.1f);	
		
		//hide sideview
		if (sideCaptions) sideCaptions.SetCaption("endgame", -1f);
		
		if (!musicPlayer && GameObject.Find("MusicPlayer"))
		musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
		if (musicPlayer) musicPlayer.PlaySound(9);
		
	}
	
	/// <summary>
	/// Disables the renderer of each descendant, depth first. The root's own renderer stays on.
	/// </summary>
	public virtual void MakeAllChildrenInvisible (Transform daddy)
	{
		EffectTrigger et = null;

		foreach (Transform ourChild in daddy)
		{
			if (ourChild.renderer)
			{
				ourChild.renderer.enabled = false;
			}
			MakeAllChildrenInvisible(ourChild);
		}
	}
	

	
    public virtual float GetTranslation()
    {
    	return translation;
    }
	
    public virtual bool IsTouchingSides()
    {
    	return touchingSides;
    }
	
    /// <summary>
    /// Replaces any remaining time instead of adding to it, and marks the period as not
    /// dash-granted.
    /// </summary>
    public virtual void SetInvincible(float _t)
    {
        invincibilityCounter = _t;
        postDashInvincibility = false;
    }

    /// <summary>
    /// A dash-granted period makes HandleInvincibility switch the dash effect off when it ends.
    /// </summary>
    public virtual void SetDashInvincible(float _t)
    {
        invincibilityCounter = _t;
		postDashInvincibility = true;
    }

    public virtual bool IsInvincible()
    {
        return (invincibilityCounter > 0);
    }
}
