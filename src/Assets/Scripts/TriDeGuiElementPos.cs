/*
 * Snaps a 3D GUI element to an anchor on the main camera's screen (a corner, an edge midpoint or
 * the center) at its current camera depth. A pixel offset is added before projecting to world
 * space, and a local-space offset after it. It runs from Awake when setOnAwake is set, every frame
 * when updateConstantly is set, or when called from outside, as TriDeGuiAnimator does for its
 * children in its Awake.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class TriDeGuiElementPos : MonoBehaviour
{
    public Positions onScreenPos;
    public Vector2 offset;
    public Vector2 offsetPixels;
    public bool setOnAwake;
    public bool updateConstantly;
    /// <summary>
    /// Only the z component, the element's depth from the camera, is used below.
    /// </summary>
    private Vector3 originalScreenPos;

    public virtual void Awake()
    {
        if (this.setOnAwake)
        {
            this.SetElementPos();
        }
    }

    public virtual void Main()
    {
    }

    public virtual void SetElementPos()
    {
        // Keeps the element at its current distance from the camera, so only its screen X and Y
        // change.
        this.originalScreenPos = Camera.main.WorldToScreenPoint(this.transform.position);
        Vector3 worldPos;
        if (onScreenPos == Positions.leftTop)
        {
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3(0f + this.offsetPixels.x, Camera.main.pixelHeight + this.offsetPixels.y, this.originalScreenPos.z));
        }
        else if (onScreenPos == Positions.rightTop)
        {
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth + this.offsetPixels.x, Camera.main.pixelHeight + this.offsetPixels.y, this.originalScreenPos.z));
        }
        else if (onScreenPos == Positions.centerTop)
        {
            // pixelWidth is an int, so halving it is integer division: a width of 1023 gives 511.
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Camera.main.pixelWidth / 2) + this.offsetPixels.x, Camera.main.pixelHeight + this.offsetPixels.y, this.originalScreenPos.z));
        }
        else if (onScreenPos == Positions.leftBottom)
        {
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3(0f + this.offsetPixels.x, 0f + this.offsetPixels.y, this.originalScreenPos.z));
        }
        else if (onScreenPos == Positions.rightBottom)
        {
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth + this.offsetPixels.x, 0f + this.offsetPixels.y, this.originalScreenPos.z));
        }
        else if (onScreenPos == Positions.centerBottom)
        {
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Camera.main.pixelWidth / 2) + this.offsetPixels.x, 0f + this.offsetPixels.y, this.originalScreenPos.z));
        }
        else if (onScreenPos == Positions.centerCenter)
        {
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3((Camera.main.pixelWidth / 2) + this.offsetPixels.x, (Camera.main.pixelHeight / 2) + this.offsetPixels.y, this.originalScreenPos.z));
        }
        else if (onScreenPos == Positions.leftCenter)
        {
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3(0f + this.offsetPixels.x, (Camera.main.pixelHeight / 2) + this.offsetPixels.y, this.originalScreenPos.z));
        }
        else if (onScreenPos == Positions.rightCenter)
        {
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth + this.offsetPixels.x, (Camera.main.pixelHeight / 2) + this.offsetPixels.y, this.originalScreenPos.z));
        }
        else
        {
            // Any unlisted enum value falls back to the left-top anchor.
            worldPos = Camera.main.ScreenToWorldPoint(new Vector3(0f + this.offsetPixels.x, Camera.main.pixelHeight + this.offsetPixels.y, this.originalScreenPos.z));
        }
        // After snapping in world space, the offsets below are added in local (parent) units, not
        // in pixels.
        this.transform.position = worldPos;
        // Example: offset (0.5, -0.2) shifts the snapped local position by +0.5 in x and -0.2 in
        // y.
        float newX = this.transform.localPosition.x + this.offset.x;
        Vector3 localPosition = this.transform.localPosition;
        localPosition.x = newX;
        this.transform.localPosition = localPosition;
        float newY = this.transform.localPosition.y + this.offset.y;
        Vector3 shiftedPosition = this.transform.localPosition;
        shiftedPosition.y = newY;
        this.transform.localPosition = shiftedPosition;
    }

    public virtual void Update()
    {
        if (this.updateConstantly)
        {
            // Re-anchors every frame, so the element follows changes to the camera's pixel size or
            // position.
            this.SetElementPos();
        }
    }
}
