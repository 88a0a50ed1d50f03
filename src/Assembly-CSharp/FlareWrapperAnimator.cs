/*
 * Scales the flare uniformly by game state: larger by a set percentage during dash or slomo, and
 * at its base size otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class FlareWrapperAnimator : MonoBehaviour
{
    public GameStateManager gameStateManager;
    public float dashScalePercChange;
    public float slomoScalePercChange;
    private float dashScaleChange;
    private float slomoScaleChange;
    private float defaultScale;

    public virtual void Awake()
    {
        // The x scale becomes the base size and y and z are forced to match, so a non-uniform
        // editor scale ends up uniform.
        defaultScale = transform.localScale.x;
        var scale = transform.localScale;
        scale.y = defaultScale;
        transform.localScale = scale;
        scale = transform.localScale;
        scale.z = defaultScale;
        transform.localScale = scale;
        // Percentages become absolute offsets; for example, base 2 with dashScalePercChange 50
        // gives an offset of 1, so the dash scale is 3.
        dashScaleChange = (dashScalePercChange * defaultScale) / 100;
        slomoScaleChange = (slomoScalePercChange * defaultScale) / 100;
    }

    public virtual void Update()
    {
        // With no manager assigned, the scale is left untouched.
        if (gameStateManager)
        {
            if (gameStateManager.GetGameState() == GameStates.dash)
                transform.localScale = new Vector3(defaultScale + dashScaleChange, defaultScale + dashScaleChange, defaultScale + dashScaleChange);
            else
            {
                if (gameStateManager.GetGameState() == GameStates.slomo)
                    transform.localScale = new Vector3(defaultScale + slomoScaleChange, defaultScale + slomoScaleChange, defaultScale + slomoScaleChange);
                else
                    transform.localScale = new Vector3(defaultScale, defaultScale, defaultScale);
            }
        }
    }

    public void Main()
    {
    }
}
