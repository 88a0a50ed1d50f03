/*
 * Steps a sprite-sheet animation by moving the main texture offset of shredPrefab's shared
 * material one tile per frame along a row, then one row down. After tilesY rows it wraps back to
 * the starting offset. Every renderer sharing that material animates together.
 */
using UnityEngine;

[System.Serializable]

public class AllShredsAnimation : MonoBehaviour
{
	public Renderer shredPrefab;
	public float tileSize;
	public int tilesX, tilesY;
	
	private float currentOffsetX, currentOffsetY;
	private float currentTileX, currentTileY;
	
	private float initialOffsetX, initialOffsetY;

    public virtual void Awake()
    {
		initialOffsetX = shredPrefab.sharedMaterial.GetTextureOffset("_MainTex").x;
		initialOffsetY = shredPrefab.sharedMaterial.GetTextureOffset("_MainTex").y;
		
		currentOffsetX = initialOffsetX;
		currentOffsetY = initialOffsetY;
	}
	
    public virtual void Update()
    {
		// Example with initial offset 0, tilesX 4 and tileSize 0.25: X goes 0, 0.25, 0.5, 0.75,
		// then resets to 0 while Y drops by 0.25.
		if (currentTileX > tilesX - 1)
		{
			currentTileX = 0;
			currentOffsetX = initialOffsetX;
			currentTileY = currentTileY + 1;
			currentOffsetY -= tileSize;
		}
		if (currentTileY > tilesY - 1)
		{
			currentTileY = 0;
			currentOffsetY = initialOffsetY;
		}

		currentOffsetX %= 1;
		currentOffsetY %= 1;
		shredPrefab.sharedMaterial.SetTextureOffset("_MainTex", new Vector2 (currentOffsetX, currentOffsetY));
		
		currentTileX += 1;
		currentOffsetX += tileSize;
    }
}
