/*
 * Shows one craft in the menu. Awake starts its default animation and sets emission and reflect
 * colours on the first child's shared material when the shader has them. OnButtonUp plays the exit
 * and intro animations only when myID matches the selected craftID.
 */
using UnityEngine;

[System.Serializable]

public class MenuCraftController : MonoBehaviour
{
	public SettingsManager settingsManager;
	
	public Animation menuAnimator;
	public Transform myCraft;
	public int myID;
	
    public virtual void Awake()
    {
		myCraft.animation.Play("craft_default");
		if (myCraft.GetChild(0).renderer && myCraft.GetChild(0).renderer.sharedMaterial.HasProperty("_Emission")) 
		myCraft.GetChild(0).renderer.sharedMaterial.SetColor("_Emission", new Color (0.5f, 0.5f, 0.5f));
		if (myCraft.GetChild(0).renderer && myCraft.GetChild(0).renderer.sharedMaterial.HasProperty("_ReflectColor")) 
		myCraft.GetChild(0).renderer.sharedMaterial.SetColor("_ReflectColor", new Color (1, 1, 1));
    }
	
    public virtual void Update()
    {  
    }
	
    public virtual void OnButtonUp()
    {      
		if (settingsManager.craftID == myID)
		{
			menuAnimator.CrossFade("menucraft_getout", 0.16f);
			
			// Speed 1 plays the intro forward at normal rate.
			myCraft.animation["craft_intro"].speed = 1;
			myCraft.animation.CrossFade("craft_intro", 0.2f);
		}
    }
}
