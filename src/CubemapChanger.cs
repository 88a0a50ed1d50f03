/*
 * On Start, sets the shared material's _Cube texture to hangar in the MainMenu scene and to track
 * everywhere else.
 */
using UnityEngine;

[System.Serializable]

public class CubemapChanger : MonoBehaviour
{
	public Cubemap hangar;
	public Cubemap track;
	
    public virtual void Start()
    {

    if (Application.loadedLevelName == "MainMenu")
				renderer.sharedMaterial.SetTexture("_Cube",hangar);
			else renderer.sharedMaterial.SetTexture("_Cube",track);
    }
}
