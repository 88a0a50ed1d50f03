/*
 * Applies an upgrade value as the GameStateManager's starting life, truncating the float.
 * RequireComponent ensures the manager sits on the same object.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GameStateManager))]
public class GameStateUpgradable : Upgradable
{
    private GameStateManager gameStateManager;

    public GameStateUpgradable() { }

    public override void Awake() => gameStateManager = (GameStateManager)GetComponent(typeof(GameStateManager));

    public override void OnUpgrade(float val) => gameStateManager.initialLife = checked((int)val);

    public void Main() { }
}
