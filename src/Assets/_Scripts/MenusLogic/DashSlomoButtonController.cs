/*
 * While the game is in stateWhenActive, shows activeButton and eases this transform toward 1.3
 * times its starting scale. In any other state it hides the button and eases the scale back.
 */
using System;
using UnityEngine;

[Serializable]
public class DashSlomoButtonController : MonoBehaviour
{
	public GameStateManager gameStateManager;
	public Transform activeButton;
	public GameStates stateWhenActive;

	private Vector3 initialScale;

	public DashSlomoButtonController()
	{
	}

	public virtual void Awake()
	{
		initialScale = transform.localScale;
	}

	public virtual void Update()
	{
		if(gameStateManager.GetGameState() == stateWhenActive)
		{
			activeButton.gameObject.active = true;
			// A Lerp factor of deltaTime*10 closes about a sixth of the remaining gap each frame
			// at 60 fps.
			transform.localScale = Vector3.Lerp(transform.localScale, initialScale * 1.3f, Time.deltaTime * 10);
		}
		else
		{
			activeButton.gameObject.active = false;
			transform.localScale = Vector3.Lerp(transform.localScale, initialScale, Time.deltaTime * 10);
		}
	}

	public virtual void Main()
	{
	}
}
