/*
 * Scrolls the textures of this object's child renderers along the vertical texture axis every
 * frame. Awake gathers each distinct material once with a per-child speed multiplier and zeroes
 * its vertical offset; LateUpdate advances the offsets by a base speed, optionally tied to the
 * game state manager's current speed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TrackScroller : MonoBehaviour {

	public float scrollSpeed; //multiplier of material's offset speed
	
	private float offset=0;
	
	private Hashtable myMaterials;
	
	public bool useGlobalSpeed;
	public float globalSpeedMultiplier=1; //used with GLOBAL speed - the speed from game manager
	
	public GameStateManager gameStateManager;
		
	public void Awake()
	{
		
		myMaterials=new Hashtable();
		
		foreach(Transform child in transform)
		{
			if(child.renderer)
			{
			
				float scrollSpeedMultiplier=0;
				if(child.GetComponent(typeof(TrackScrollerSettings)))
				{
					scrollSpeedMultiplier=(child.GetComponent(typeof(TrackScrollerSettings)) as TrackScrollerSettings).scrollSpeedMultiplier;
				}else{
					scrollSpeedMultiplier=1;
				}

				for(int j=0;j<child.renderer.sharedMaterials.Length;j++)
				{	    

					// Materials are keyed by name, so one shared by several children is scrolled
					// once per frame, using the multiplier of the first child found.
					if(!myMaterials.ContainsKey(child.renderer.sharedMaterials[j].name))
					{
						ScrollableMaterial scrollableMaterial=new ScrollableMaterial(child.renderer.sharedMaterials[j],scrollSpeedMultiplier);
				     	myMaterials.Add(child.renderer.sharedMaterials[j].name,scrollableMaterial);
					}
				}
			
			}
		}
	
		
		if(useGlobalSpeed)
		{
			scrollSpeed=gameStateManager.GetCurrentSpeed()*globalSpeedMultiplier;
		}
	    
		//set offset of all materials to 0
		
		foreach( DictionaryEntry  pair in myMaterials)
		{
			ScrollableMaterial scrollableMaterial=pair.Value as ScrollableMaterial;
			Material material=scrollableMaterial.theMaterial;
			
		 	Vector2 textureOffset=material.mainTextureOffset;
		 	textureOffset.y=0;
		 	material.mainTextureOffset=textureOffset;
		}
			
	}

	public virtual void LateUpdate () {
	
		if(useGlobalSpeed)
		{
			scrollSpeed=gameStateManager.GetCurrentSpeed()*globalSpeedMultiplier;
		}

		foreach( DictionaryEntry  pair in myMaterials)
		{
			
			ScrollableMaterial scrollableMaterial=pair.Value as ScrollableMaterial;
			
			Material material=scrollableMaterial.theMaterial;
			float speed=scrollSpeed*(pair.Value as ScrollableMaterial).theSpeedMultiplier;
			
		 	Vector2 textureOffset=material.mainTextureOffset;
		 	textureOffset.y +=( speed* (Mathf.Sign(material.mainTextureScale.y)))*(Time.deltaTime);
		 	// The remainder keeps the offset within (-1, 1) with its sign, e.g. 1.25 becomes 0.25;
		 	// a negative vertical tiling reverses the direction of each step.
		 	textureOffset.y =  textureOffset.y%1; 
		 	material.mainTextureOffset=textureOffset;
		
		}
	
	}
	
}
