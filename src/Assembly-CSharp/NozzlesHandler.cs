/*
 * Restyles every child TrailRenderer to match the game state: dash and slomo use their own
 * parameter sets, and every other state uses the normal one. Awake gathers the trails once from
 * direct children and applies the normal set. Update polls the GameStateManager and reapplies
 * settings only when the state changes.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Per-state trail settings copied onto each nozzle trail.
/// </summary>
[Serializable]
public class NozzlesParameters
{
    public float time;
    public float startWidth;
    public float endWidth;
    public Color tintColor;
}

[Serializable]
public class NozzlesHandler : MonoBehaviour
{
    public GameStateManager gameStateManager;
    public NozzlesParameters normalParameters;
    public NozzlesParameters dashParameters;
    public NozzlesParameters slomoParameters;
    private UnityScript.Lang.Array myNozzles;
    private GameStates currentGameState;

    /// <summary>
    /// Starting as standard makes Awake apply the normal parameters.
    /// </summary>
    public NozzlesHandler() => currentGameState = GameStates.standard;

    public virtual void Awake()
    {
        myNozzles = new UnityScript.Lang.Array();
        // Only direct children are scanned; trails deeper in the hierarchy are not collected.
        foreach (Transform child in transform)
        {
            if (child.GetComponent(typeof(TrailRenderer)))
            {
                myNozzles.Push(child.GetComponent(typeof(TrailRenderer)));
            }
        }
        
        SetNozzlesParams(currentGameState);
    }

    public virtual void Update()
    {
        if (gameStateManager && gameStateManager.GetGameState() != currentGameState)
        {
            currentGameState = gameStateManager.GetGameState();
            SetNozzlesParams(currentGameState);
        }
    }

    public virtual void SetNozzlesParams(GameStates gs)
    {
        // Dash maps to dashParameters, slomo to slomoParameters, and every other state to
        // normalParameters.
        var parameters = gs != GameStates.standard ? (gs != GameStates.dash ? (gs != GameStates.slomo ? normalParameters : slomoParameters) : dashParameters) : normalParameters;

        foreach (TrailRenderer renderer in myNozzles)
        {
            renderer.time = parameters.time;
            renderer.startWidth = parameters.startWidth;
            renderer.endWidth = parameters.endWidth;
            // Renderer.material gives each trail its own material instance, so tinting one does
            // not change a shared asset.
            renderer.material.SetColor("_TintColor", parameters.tintColor);
        }
    }

    public void Main()
    {
    }
}
