/*
 * Eases a GUI root along its local Z toward a depth picked by the game state, and turns it about Y
 * in proportion to how far the craft has moved in X since Awake. Awake records the authored depth
 * and derives the slomo and dash depths from it. It then positions the child elements and parks
 * the root at a fixed depth, so the standard state later eases it back in. Each frame runs the
 * depth easing first and the tilt second.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class TriDeGuiAnimator : MonoBehaviour
{
    public GameStateManager gameStateManager;
    public Transform theCraft;
    public float slomoZChange;
    public float dashZChange;
    public float zChangeDamping;
    public float gutenTagDamping;
    public float posToTiltMultiplier;
    private float slomoZ;
    private float dashZ;
    private float initialZ;
    private float aufWiedersehenZ;
    private float craftInitialPos;
    private Transform myTransform;

    public TriDeGuiAnimator()
    {
        this.posToTiltMultiplier = 0.6f;
        // Fixed local Z that Awake parks the root at, and that endgame and pause ease toward.
        this.aufWiedersehenZ = 0.4f;
    }

    public virtual void Awake()
    {
        // Must be read before the Z is overwritten below; otherwise initialZ, and so slomoZ and
        // dashZ, would be based on 0.4.
        this.initialZ = this.transform.localPosition.z;
        this.slomoZ = this.initialZ + this.slomoZChange;
        this.dashZ = this.initialZ + this.dashZChange;


        // Children are anchored while the root still sits at its authored depth, so their screen
        // projections use that depth rather than the parked one.
        foreach (Transform child in this.transform)
        {
            if (child.GetComponent(typeof(TriDeGuiElementPos)))
            {
                ((TriDeGuiElementPos)child.GetComponent(typeof(TriDeGuiElementPos))).SetElementPos();
            }
        }
        Vector3 localPosition = this.transform.localPosition;
        localPosition.z = this.aufWiedersehenZ;
        this.transform.localPosition = localPosition;
        if (this.theCraft)
        {
            // X reference for the tilt; left at 0 when no craft is assigned.
            this.craftInitialPos = this.theCraft.position.x;
        }
        this.myTransform = this.transform;
    }

    public virtual void Main()
    {
    }

    public virtual void Update()
    {
        this.UpdateStates();
        this.UpdateTilt();
    }

    public virtual void UpdateStates()
    {
        GameStates gameState = this.gameStateManager.GetGameState();
        if (gameState == GameStates.slomo)
        {
            // The factor deltaTime*damping moves Z a fraction of the remaining gap each frame; for
            // example 0.02 s * 5 = 0.1 closes 10% of the gap. Lerp clamps the factor at 1. Any
            // state not listed leaves Z unchanged.
            float newZ = Mathf.Lerp(this.myTransform.localPosition.z, this.slomoZ, Time.deltaTime * this.zChangeDamping);
            Vector3 localPosition = this.myTransform.localPosition;
            localPosition.z = newZ;
            this.myTransform.localPosition = localPosition;
        }
        else if (gameState == GameStates.dash)
        {
            float newZ = Mathf.Lerp(this.myTransform.localPosition.z, this.dashZ, Time.deltaTime * this.zChangeDamping);
            Vector3 localPosition = this.myTransform.localPosition;
            localPosition.z = newZ;
            this.myTransform.localPosition = localPosition;
        }
        else if (gameState == GameStates.standard)
        {
            float newZ = Mathf.Lerp(this.myTransform.localPosition.z, this.initialZ, Time.deltaTime * this.gutenTagDamping);
            Vector3 localPosition = this.myTransform.localPosition;
            localPosition.z = newZ;
            this.myTransform.localPosition = localPosition;
        }
        else if (gameState == GameStates.endgame)
        {
            float newZ = Mathf.Lerp(this.myTransform.localPosition.z, this.aufWiedersehenZ, Time.deltaTime * this.gutenTagDamping);
            Vector3 localPosition = this.myTransform.localPosition;
            localPosition.z = newZ;
            this.myTransform.localPosition = localPosition;
        }
        else if (gameState == GameStates.pause)
        {
            // Pause uses the same target as endgame but five times the easing rate.
            float newZ = Mathf.Lerp(this.myTransform.localPosition.z, this.aufWiedersehenZ, ((Time.deltaTime * this.gutenTagDamping) * 5f));
            Vector3 localPosition = this.myTransform.localPosition;
            localPosition.z = newZ;
            this.myTransform.localPosition = localPosition;
        }

    }

    public virtual void UpdateTilt()
    {
        if (this.theCraft)
        {
            // Example: craft at x=3 with start x=1 gives offset 2, times 0.6, for 1.2 degrees of Y
            // rotation.
            float craftOffset = this.theCraft.position.x - this.craftInitialPos;
            float tilt = craftOffset * this.posToTiltMultiplier;
            Vector3 localEulerAngles = this.myTransform.localEulerAngles;
            // Only the Y euler angle is replaced; the X and Z rotation stay as they are.
            localEulerAngles.y = tilt;
            this.myTransform.localEulerAngles = localEulerAngles;
        }
    }


}
