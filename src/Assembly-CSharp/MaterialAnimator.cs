/*
 * Plays a sprite sheet by stepping the main texture offset. Every frameDelay seconds it moves one
 * tile right. After tilesX tiles it wraps to the next row down, and after tilesY rows it returns
 * to the starting offset.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialAnimator : MonoBehaviour
{
    public float tileSize;
    public int tilesX;
    public int tilesY;
    public float frameDelay;
    private float currentOffsetX;
    private float currentOffsetY;
    private float currentTileX;
    private float currentTileY;
    private float initialOffsetX;
    private float initialOffsetY;
    private float timeSinceLastFrame;

    public virtual void Awake()
    {
        initialOffsetX = renderer.material.GetTextureOffset("_MainTex").x;
        initialOffsetY = renderer.material.GetTextureOffset("_MainTex").y;
        currentOffsetX = initialOffsetX;
        currentOffsetY = initialOffsetY;
    }

    public virtual void Update()
    {
        timeSinceLastFrame += Time.deltaTime;
        if (timeSinceLastFrame >= frameDelay)
        {
            timeSinceLastFrame = 0;
            checked
            {
                // Wrap checks run before applying, so the applied offset always belongs to a valid
                // tile. With tilesX 2, tileSize 0.5 and start 0: frame 1 applies x 0, frame 2
                // applies x 0.5, and frame 3 wraps to (0, −0.5).
                if (currentTileX > (tilesX - 1))
                {
                    currentTileX = 0;
                    currentOffsetX = initialOffsetX;
                    currentTileY++;
                    currentOffsetY -= tileSize;
                }
                
                if (currentTileY > (tilesY - 1))
                {
                    currentTileY = 0;
                    currentOffsetY = initialOffsetY;
                }
                
                // The % operator keeps its sign, so the offsets stay within (−1, 1); a y of −0.5
                // remains −0.5.
                currentOffsetX %= 1;
                currentOffsetY %= 1;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(currentOffsetX, currentOffsetY));
                currentTileX++;
                currentOffsetX += tileSize;
            }
        }
    }

    public void Main()
    {
    }
}
