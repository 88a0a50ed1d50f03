/*
 * Sphere trigger that pulls SmallGoodie objects toward magnetCenter. On entry it disables their
 * MoveAlongTrack and BastardBirthController and enables MagnetMovement aimed at magnetCenter. The
 * radius follows game state: it is multiplied in slomo, zero in pause and the default otherwise.
 * SetColliderRadius replaces that default.
 */
using UnityEngine;

[System.Serializable]

public class MagnetTrigger : StateChangeListener
{
	public GameStateManager gameStateManager;
	
	public Transform magnetCenter;
	public float slomoSizeMultiply = 1;
	
	private float colliderDefaultRadius;
	private SphereCollider myCollider;
	
	/// <summary>
	/// Awake can also be called by SetColliderRadius. This flag stops the default radius from being
	/// re-read, which would lose an upgraded value.
	/// </summary>
	private bool wasAwaken = false;
	
	private MusicPlayer musicPlayer;
	
    public virtual void Awake()
    {
    	if (!wasAwaken)
    	{
    		myCollider = this.GetComponent(typeof(SphereCollider)) as SphereCollider;
    		colliderDefaultRadius = myCollider.radius;
			
			if (GameObject.Find("MusicPlayer"))
			musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
			
    		wasAwaken = true;
    	}
    	

    }

    public virtual void OnTriggerEnter (Collider other)
    {
		if (other.tag == "SmallGoodie")
		{	
			(other.GetComponent("MoveAlongTrack") as MoveAlongTrack).enabled = false;
			
			var bbc = other.GetComponent("BastardBirthController") as BastardBirthController;
			bbc.enabled = false;
			
			(other.GetComponent("MagnetMovement") as MagnetMovement).magnetCenter = magnetCenter;
			(other.GetComponent("MagnetMovement") as MagnetMovement).enabled = true;
			if (!musicPlayer && GameObject.Find("MusicPlayer"))
				musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
			if (musicPlayer) musicPlayer.PlaySound(8, 0.65f);
		}
    }
    
    public virtual void SetColliderRadius(float rad)
    {
    	// Makes sure myCollider is set even when an upgrade arrives before Unity calls Awake.
    	Awake ();
    	
    	colliderDefaultRadius = rad;
    	myCollider.radius = colliderDefaultRadius;
    }

    public override void OnStateChange (GameStates gs)
    {
    	if (gs == GameStates.slomo) myCollider.radius = colliderDefaultRadius * slomoSizeMultiply;
    	else
    	if (gs == GameStates.pause) myCollider.radius = 0;
    	else
    	myCollider.radius = colliderDefaultRadius;
    }
}
