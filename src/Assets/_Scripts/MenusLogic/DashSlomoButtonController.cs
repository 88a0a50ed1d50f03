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

	public override void Awake()
	{
		initialScale = transform.localScale;
	}

	public override void Update()
	{
		if(gameStateManager.GetGameState() == stateWhenActive)
		{
			activeButton.gameObject.active = true;
			transform.localScale = Vector3.Lerp(transform.localScale, initialScale * 1.3f, Time.deltaTime * 10);
		}
		else
		{
			activeButton.gameObject.active = false;
			transform.localScale = Vector3.Lerp(transform.localScale, initialScale, Time.deltaTime * 10);
		}
	}

	public override void Main()
	{
	}
}
