/*
 * Drives the emission colour of materials under this object. Awake gathers the shared materials of
 * children whose material has _Emission into a table keyed by material name, each with saturation
 * and value multipliers from TrackColorSettings or 1. Update cycles through colors or eases toward
 * the current level's colour, brightens or darkens it during dash or slomo, and writes the scaled
 * result to each gathered material. Because shared materials change, every renderer using them
 * changes too. GetNewColor returns the colour before per-material scaling.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CollorableMaterial {
	public Material theMaterial;
	public float colorValMultiplier;
	public float colorSatMultiplier;
	
	public CollorableMaterial(Material mat, float cvm, float csm)
	{
		theMaterial = mat;
		colorValMultiplier = cvm;
		colorSatMultiplier = csm;
	}
}

public class TrackColorManager : MonoBehaviour {

	public GameStateManager gameStateManager;
	
	private Color currentColor;
	private Color newColor;
	private int colorIndex = 0;
	private float counter = 0;
	public Color[] colors;
	
	public float speed = 1;
	public float dashChange;
	public float slomoChange;
	public float slomoDashSpeed = 1;
	private float slomoDashCounter = 0;
	
	public bool updateWithLevels;
	public LevelsManager levelsManager;
	
	/// <summary>
	/// Keyed by material name, so materials with the same name share one entry.
	/// </summary>
	private Hashtable collorableMaterials = new Hashtable();
	
	public virtual void Awake()
	{
		int colBase;
		// The int overload excludes the max, so any index of colors can be picked. In level mode
		// the level number is used directly as the index.
		if(!updateWithLevels) colBase = Random.Range(0, colors.Length);
		else colBase = levelsManager.GetCurrentLevel();
		
		currentColor = colors[colBase];

		newColor = currentColor;
		
		Transform[] childTransforms = gameObject.transform.GetComponentsInChildren<Transform>();
		
		foreach(Transform trans in childTransforms)
		{
			if(trans.renderer && trans.renderer.sharedMaterial.HasProperty("_Emission"))
			{
				float sVM = 1;
				float sVS = 1;
				if(trans.GetComponent<TrackColorSettings>())
				{
					sVM = trans.GetComponent<TrackColorSettings>().colorValMultiplier;
					sVS = trans.GetComponent<TrackColorSettings>().colorSatMultiplier;
				}
				// The first renderer seen creates the entry. A later renderer with
				// TrackColorSettings overwrites the multipliers, so the last one found wins.
				if(!collorableMaterials.ContainsKey(trans.renderer.sharedMaterial.name))
				{
					CollorableMaterial newCollMat = new CollorableMaterial(trans.renderer.sharedMaterial, sVM, sVS);
					collorableMaterials.Add(trans.renderer.sharedMaterial.name, newCollMat);
				}
				else if(trans.GetComponent<TrackColorSettings>())
				{
					((collorableMaterials[trans.renderer.sharedMaterial.name]) as CollorableMaterial).colorSatMultiplier = sVS;
					((collorableMaterials[trans.renderer.sharedMaterial.name]) as CollorableMaterial).colorValMultiplier = sVM;
				}
				
				// A saturation multiplier of 0.5 halves the HSV saturation of the base colour for
				// that material.
				ColorHSV hsv = new ColorHSV(newColor);
				hsv.s *= ((collorableMaterials[trans.renderer.sharedMaterial.name] as CollorableMaterial).colorSatMultiplier);
				hsv.v *= ((collorableMaterials[trans.renderer.sharedMaterial.name] as CollorableMaterial).colorValMultiplier);
				
				trans.renderer.sharedMaterial.SetColor("_Emission", hsv.ToColor());
			}
		}
	}
	
	public virtual void Update()
	{
		switch(gameStateManager.GetGameState())
		{
			case GameStates.endgame:
				break;
			case GameStates.startgame:
				break;
			case GameStates.pause:
				break;
			default:
				if(!updateWithLevels)
				{
					if(colors != null && colors.Length > 1)
					{
						// counter grows by speed/10000 each frame, so the lerp factor starts at
						// zero and keeps rising. Once the colours compare equal, counter resets
						// and the index advances, wrapping to 0 after the last entry.
						currentColor = Color.Lerp(currentColor, colors[colorIndex], counter * Time.deltaTime);
						newColor = currentColor;
						
						if(currentColor == colors[colorIndex])
						{
							counter = 0;
							if(colorIndex < colors.Length - 1)
								colorIndex ++;
							else
								colorIndex = 0;
						}
						counter += speed / 10000;
						
					}
				}
				else
				{
					// Level mode eases toward the level colour, closing a fraction of the gap each
					// frame.
					currentColor = Color.Lerp(currentColor, colors[levelsManager.GetCurrentLevel()], Time.deltaTime);
					newColor = currentColor;
				}
				
				// Dash and slomo offsets apply only to newColor, so currentColor keeps its smooth
				// blend and the offset disappears as soon as the state ends.
				if(gameStateManager.GetGameState() == GameStates.dash)
				{
					newColor.r = newColor.r + dashChange;
					newColor.g = newColor.g + dashChange;
					newColor.b = newColor.b + dashChange;
				}
				else if(gameStateManager.GetGameState() == GameStates.slomo)
				{
					newColor.r = newColor.r - slomoChange;
					newColor.g = newColor.g - slomoChange;
					newColor.b = newColor.b - slomoChange;
				}
				else slomoDashCounter = 0;
				
				foreach(DictionaryEntry kvp in collorableMaterials)
				{
					CollorableMaterial mm = (kvp.Value) as CollorableMaterial;
					ColorHSV hsv = new ColorHSV(newColor);
					hsv.s *= mm.colorSatMultiplier;
					hsv.v *= mm.colorValMultiplier;
					mm.theMaterial.SetColor("_Emission", hsv.ToColor());
				}
				break;
		}
	}
	
	public virtual Color GetNewColor()
	{
		return newColor;
	}
}
