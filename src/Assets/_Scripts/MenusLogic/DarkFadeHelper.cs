/*
 * Drives a dark overlay PanelFader from the game state. The overlay is hidden in Awake, fades in
 * during pause or endgame, and fades out in every other state.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(PanelFader))]
public class DarkFadeHelper : StateChangeListener
{
	private PanelFader darkFade;

	public DarkFadeHelper()
	{
	}

	public virtual void Awake()
	{
		darkFade = (PanelFader) (GetComponent("PanelFader"));
		darkFade.SetOff();
	}

	public override void OnStateChange(GameStates gs)
	{
		if((gs == GameStates.endgame) || (gs == GameStates.pause))
		{
			darkFade.FadeIn();
		}
		else
		{
			darkFade.FadeOut();
		}
	}

	public virtual void Main()
	{
	}
}
