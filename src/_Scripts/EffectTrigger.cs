/*
 * Creates one particle effect, one dead object and one floating text from prefabs in Awake, all
 * inactive, then reuses those instances. CreateEffect, CreateDead and the CreateFloatingText
 * overloads move their instance to the trigger's current position and switch it on. Only the
 * effect is parented to this transform. The dead object and the text stay in the world where they
 * were placed. When a prefab is unset, its related methods do nothing.
 */
using UnityEngine;

[System.Serializable]
public class EffectTrigger : MonoBehaviour {
	
	public ParticleEmitter effect;
	public Vector3 effectOffset = new Vector3(0,0,0);
	public GameObject deadObject;
	public TextMesh floatingText;
	public Vector3 floatingTextOffset = new Vector3(0,0,0);
	
	private ParticleEmitter effectInstance;
	private GameObject deadObjectInstance;
	private TextMesh floatingTextInstance;
	
	private AwesomeActivator deadObjectActivator;
	private DeadObjectController deadObjectController;

	public virtual void Awake () {
		
		if(effect){
			Vector3 effectPosition = transform.position + effectOffset;
			// Uses the trigger's rotation and becomes a child, so the effect follows this object.
			effectInstance = (ParticleEmitter)Instantiate(effect, effectPosition, transform.rotation);
			effectInstance.transform.parent = transform;
			// Kept from emitting until CreateEffect.
			effectInstance.emit = false;
		}
		
		if(deadObject){
			// Keeps the prefab's own rotation rather than the trigger's, and is not parented, so
			// the debris stays behind when this object moves.
			deadObjectInstance = (GameObject)Instantiate(deadObject, transform.position, deadObject.transform.rotation);
			deadObjectInstance.SetActiveRecursively(false);
		}
		if(deadObjectInstance && deadObjectInstance.GetComponent(typeof(AwesomeActivator))){
			deadObjectActivator = (AwesomeActivator)deadObjectInstance.GetComponent(typeof(AwesomeActivator));
		}
		if(deadObjectInstance && deadObjectInstance.GetComponent(typeof(DeadObjectController))){
			deadObjectController = (DeadObjectController)deadObjectInstance.GetComponent(typeof(DeadObjectController));
		}
		
		if(floatingText){
			floatingTextInstance = (TextMesh)Instantiate(floatingText, transform.position, floatingText.transform.rotation);
			floatingTextInstance.gameObject.SetActiveRecursively(false);
		}
	}

	public virtual void Update () { }
	
	public virtual void CreateEffect () {
		
		if(effectInstance){
			effectInstance.transform.position = transform.position + effectOffset;
			effectInstance.emit = true;
			effectInstance.renderer.enabled = true;
			
			// The effect prefab must carry StopEmittingAfterDelay, because its Start is called
			// here on every trigger and a missing component would throw.
			var stopEmittingScript = (StopEmittingAfterDelay)effectInstance.GetComponent("StopEmittingAfterDelay");
			stopEmittingScript.Start();
		}
	}	
	
	public virtual GameObject CreateDead () {
		
		if(deadObjectInstance){
			deadObjectInstance.transform.position = transform.position;
			
			// Prefers the activator when the prefab has one; otherwise the whole hierarchy is
			// activated.
			if(deadObjectActivator){
				deadObjectActivator.ActivateAll();
			} else {
				deadObjectInstance.SetActiveRecursively(true);
			}
			
			if(deadObjectController){
				// Resets first so the pieces are pushed from their recorded pose and the lifetime
				// timer restarts.
				deadObjectController.ResetCracks();
				deadObjectController.ApplyPhysicsToChildren();
			}
			
			return deadObjectInstance;
		}
		return null;
	} 
	
	public virtual void CreateFloatingText() {
		
		if(floatingTextInstance){
			floatingTextInstance.transform.position = transform.position + floatingTextOffset;
			// Sets active on the text object itself only, not on its children.
			floatingTextInstance.gameObject.active = true;
		}
	}
	
	public virtual void CreateFloatingText (string text, float size) {
		
		if(floatingTextInstance){
			floatingTextInstance.text = text;
			floatingTextInstance.characterSize = size;
			CreateFloatingText();
		}
	}
	
	public virtual void CreateFloatingText (string text) {
		
		if(floatingTextInstance){
			floatingTextInstance.text = text;
			CreateFloatingText();
		}
	}
	
	/// <summary>
	/// Does not call the plain overload, because that overload would overwrite the position that
	/// includes addOffset.
	/// </summary>
	public virtual void CreateFloatingText (string text, float size, Vector3 addOffset) {
		
		if(floatingTextInstance){
			floatingTextInstance.text = text;
			floatingTextInstance.characterSize = size;
			floatingTextInstance.transform.position = transform.position + floatingTextOffset + addOffset;
			floatingTextInstance.gameObject.active = true;
		}
	}
	
	public virtual GameObject GetDeadObjectInstance () {
		return deadObjectInstance;
	}
	
	public virtual void DeactivateDeadObject () {
		if(deadObjectInstance){
			if(deadObjectActivator){
				deadObjectActivator.DeactivateAll();
			} else {
				deadObjectInstance.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Expects a deadObject prefab to have been set, since deadObjectInstance is used here without
	/// a check.
	/// </summary>
	public virtual Transform GetDeadObjectMainCrack () {
		var controller = (DeadObjectController)deadObjectInstance.GetComponent(typeof(DeadObjectController));
		if(controller){
			return controller.mainCrack;
		}
		return null;
	}
}
