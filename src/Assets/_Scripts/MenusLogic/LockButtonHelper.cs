/*
 * Enables this object's collider only while MainMenuManager reports the main menu and disables it
 * otherwise. Checking the current state first avoids writing the same value every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class LockButtonHelper : MonoBehaviour
{
	public MainMenuManager mainMenuManager;

	public LockButtonHelper()
	{
	}

	public virtual void Update()
	{
        if (mainMenuManager.IsMainMenu() && !GetComponent<Collider>().enabled) GetComponent<Collider>().enabled = true;
        else if (!mainMenuManager.IsMainMenu() && GetComponent<Collider>().enabled) GetComponent<Collider>().enabled = false;
	}

	public virtual void Main()
	{
	}
}
