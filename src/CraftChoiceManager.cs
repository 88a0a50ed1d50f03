/*
 * On Awake, reads craftID from settingsManager, activates only the matching entry of crafts and
 * deactivates the rest. It then adjusts the BoxCollider and the EffectTrigger wreck object for
 * that choice. GetCurrentCraft returns the chosen craft.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (CraftController))]

public class CraftChoiceManager : MonoBehaviour
{

	
	public SettingsManager settingsManager;	
	public Transform[] crafts;
	public GameObject[] deadCrafts;
	
	private Transform currentCraft;

    public virtual void Awake()
    {
		// Runs settingsManager's Awake explicitly, because Unity does not fix Awake order between
		// objects and craftID is read next.
		settingsManager.Awake ();
		
		currentCraft = crafts[settingsManager.craftID];
		
		for (int i = 0; i < crafts.Length; i++)
		{
			if (crafts[i] != currentCraft) crafts[i].gameObject.SetActiveRecursively(false);
			else crafts[i].gameObject.SetActiveRecursively(true);		
		}	

		if (settingsManager.craftID == 1)
		{
			float _delta = 1;
			var _tempvec = (this.GetComponent(typeof(BoxCollider)) as BoxCollider).size;
			_tempvec.x = _delta;
			(this.GetComponent(typeof(BoxCollider)) as BoxCollider).size = _tempvec;		
		}
		
		// deadObject is replaced only when a wreck exists for this craft and an EffectTrigger is
		// present.
		if (deadCrafts[settingsManager.craftID])
		if (this.GetComponent(typeof(EffectTrigger)))
		(this.GetComponent(typeof(EffectTrigger)) as EffectTrigger).deadObject = deadCrafts[settingsManager.craftID];
		
    }
	
    public virtual Transform GetCurrentCraft()
    {
		return currentCraft;
    }
}
