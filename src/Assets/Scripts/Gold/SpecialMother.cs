/*
 * Owns a list of spawn events for the Mother on the same object. Awake initializes every event and
 * activates one at random. Update then drives only that event, and only outside the pause, start
 * and end states. When the event clears its active flag, another is drawn at random, and the draw
 * can pick the same one again.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (Mother))]
public class SpecialMother : MonoBehaviour
{
	public GameStateManager gameStateManager;
	public SideCaptionsController sideCaptionsController;
    public Achtung[] achtungs;
    private Achtung currentAchtung;

    public virtual void Awake ()
	{
		int i = 0;
		while (achtungs.Length > i) {
			achtungs[i].AwakeMe((Mother) GetComponent(typeof(Mother)), gameStateManager, sideCaptionsController);
			i++;
		}
        // achtungs must hold at least one entry for this pick to succeed.
        int a = UnityEngine.Random.Range(0, achtungs.Length);
        currentAchtung = achtungs[a];
        currentAchtung.setActive(true);
	}
	
	public virtual void Update ()
	{
		if (gameStateManager.GetGameState() != GameStates.pause && gameStateManager.GetGameState() != GameStates.startgame && gameStateManager.GetGameState() != GameStates.endgame)
		{
			currentAchtung.UpdateMe();
			if (!currentAchtung.isActive())
			{
				int i = UnityEngine.Random.Range(0, achtungs.Length);
				currentAchtung = achtungs[i];
				currentAchtung.setActive(true);
			}
		}
	}
}
