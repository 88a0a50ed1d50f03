/*
 * Cycles the track through pairs of legacy animation clips. After a random wait it plays a random
 * pair's in clip, and after another random wait it plays that pair's out clip, repeating while
 * gameplay runs. lastAnim and lastAnimType record the current pair and phase, and the two timers
 * measure the wait in each phase. On pause it saves the playing clip's time and stops, then
 * replays that clip from the saved time on resume. Clip speed can follow the game speed
 * multiplier.
 */
using UnityEngine;

[System.Serializable]
public class TrackAnimation
{
	public string inAnim;
	public string outAnim;
	
	public TrackAnimation(string i, string o)
	{
		inAnim = i;
		outAnim = o;
	}
}

public class TrackAnimationManager : MonoBehaviour
{

	public GameStateManager gameStateManager;

	private TrackAnimation up = new TrackAnimation("up_in", "up_out");
	private TrackAnimation down = new TrackAnimation("down_in", "down_out");
	private TrackAnimation left = new TrackAnimation("left_in", "left_out");
	private TrackAnimation right = new TrackAnimation("right_in", "right_out");
	private TrackAnimation leftUp = new TrackAnimation("left_up_in", "left_up_out");
	private TrackAnimation rightUp = new TrackAnimation("right_up_in", "right_up_out");
	private TrackAnimation leftDown = new TrackAnimation("left_down_in", "left_down_out");
	private TrackAnimation rightDown = new TrackAnimation("right_down_in", "right_down_out");
	private TrackAnimation twistLeft = new TrackAnimation("twist_left_in", "twist_left_out");
	private TrackAnimation twistRight = new TrackAnimation("twist_right_in", "twist_right_out");
	
	private UnityScript.Lang.Array anims;
	private TrackAnimation lastAnim;
	/// <summary>
	/// Starting in the out phase means the first action is waiting currentInRate and then playing
	/// an in clip.
	/// </summary>
	private AnimType lastAnimType = AnimType.outAnim;
	
	private float timeSinceLastOut = 0;
	private float timeSinceLastIn = 0;
	
	/// <summary>
	/// Together with animPausedTime, these hold the clip position captured once per pause.
	/// </summary>
	private bool animationPaused;
	private float animPausedTime;
	
	public int minRateForInAnimation = 10;
	public int maxRateForInAnimation = 15;
	public int minRateForOutAnimation = 10;
	public int maxRateForOutAnimation = 15;
	
	public float defaultAnimSpeed = 1;
	public bool gameSpeedAffectsAnimSpeed = false;
	
	public int DebugMinRateForInAnimation = 10;
	public int DebugMaxRateForInAnimation = 15;
	public int DebugMinRateForOutAnimation = 10;
	public int DebugMaxRateForOutAnimation = 15;
	public bool useDebugRates = false;
	
	private float currentInRate;
	private float currentOutRate;
	
	public TrackAnimationManager()
	{
		// Only these eight pairs are candidates for the random pick in Update.
		anims = new UnityScript.Lang.Array(new object[] { up, down, left, right, leftUp, rightUp, leftDown, rightDown });
	}
	
	public virtual void Awake()
	{
		// Stops any auto-played clip, so the first in clip appears only after the first random
		// wait.
		animation.Stop();
		
		// Seeds lastAnim so Update can set clip speeds before any pair has been picked.
		lastAnim = (TrackAnimation)anims[0];
		
		if(useDebugRates)
		{
			minRateForInAnimation = DebugMinRateForInAnimation;
			maxRateForInAnimation = DebugMaxRateForInAnimation;
			minRateForOutAnimation = DebugMinRateForOutAnimation;
			maxRateForOutAnimation = DebugMaxRateForOutAnimation;
		}
		// The int overload of Random.Range excludes its max. With the defaults of 10 and 15, each
		// wait is a whole number from 10 to 14 seconds.
		currentInRate = Random.Range(minRateForInAnimation, maxRateForInAnimation);
		currentOutRate = Random.Range(minRateForOutAnimation, maxRateForOutAnimation);
	}
	
	public virtual void Update()
	{
		// Speed is set each frame only on the current pair's clips.
		if(gameSpeedAffectsAnimSpeed)
		{
			animation[lastAnim.inAnim].speed = defaultAnimSpeed * gameStateManager.GetCurrentSpeedMultiplier();
			animation[lastAnim.outAnim].speed = defaultAnimSpeed * gameStateManager.GetCurrentSpeedMultiplier();
		}
		else
		{
			animation[lastAnim.inAnim].speed = defaultAnimSpeed;
			animation[lastAnim.outAnim].speed = defaultAnimSpeed;
		}
	
		// Phase logic runs only while no clip plays, so each wait is counted from the end of the
		// previous clip. Startgame, endgame and pause freeze it.
		if(!animation.isPlaying && gameStateManager.GetGameState() != GameStates.endgame && gameStateManager.GetGameState() != GameStates.startgame && gameStateManager.GetGameState() != GameStates.pause)
		{
			if(lastAnimType == AnimType.outAnim)
			{
				// A nonzero saved time means a pause interrupted this clip, so it is replayed from
				// that point before the timer advances.
				if(animationPaused && animPausedTime != 0)
				{
					animation.Play(lastAnim.outAnim);
					animation[lastAnim.outAnim].time = animPausedTime;
					animationPaused = false;
				}
				timeSinceLastOut += Time.deltaTime;
				if(timeSinceLastOut >= currentInRate)
				{
					// The pick may repeat the previous pair.
					int rand = Random.Range(0, anims.length);
					lastAnim = (TrackAnimation)anims[rand];
					animation.Play(lastAnim.inAnim);
					lastAnimType = AnimType.inAnim;
					
					currentInRate = Random.Range(minRateForInAnimation, maxRateForInAnimation);
					timeSinceLastIn = 0;
				}
			}
			
			else if(lastAnimType == AnimType.inAnim)
			{
				if(animationPaused && animPausedTime != 0)
				{
					animation.Play(lastAnim.inAnim);
					animation[lastAnim.inAnim].time = animPausedTime;
					animationPaused = false;
				}
				timeSinceLastIn += Time.deltaTime;
				if(timeSinceLastIn >= currentOutRate)
				{
					animation.Play(lastAnim.outAnim);
					lastAnimType = AnimType.outAnim;
					
					currentOutRate = Random.Range(minRateForOutAnimation, maxRateForOutAnimation);
					timeSinceLastOut = 0;
				}
			}
			// Clears the pause flag even when the saved time was zero, so nothing resumes in that
			// case.
			animationPaused = false;
		}
		
		else if(gameStateManager.GetGameState() == GameStates.pause && !animationPaused)
		{
			// The !animationPaused guard above makes this capture happen once per pause rather
			// than every paused frame.
			if(lastAnimType == AnimType.outAnim)
			{
				animPausedTime = animation[lastAnim.outAnim].time;
			}
			else animPausedTime = animation[lastAnim.inAnim].time;
			
			animation.Stop();
			animationPaused = true;
		}
	}
	
	/// <summary>
	/// Returns the clip name for the current phase of the current pair.
	/// </summary>
	public virtual string GetLastAnimString()
	{
		if(lastAnimType == AnimType.inAnim)
			return lastAnim.inAnim;
		else if(lastAnimType == AnimType.outAnim)
			return lastAnim.outAnim;
		else
			return lastAnim.inAnim;
	}
}
