/*
 * Shows captions on two renderers by moving the texture x offset looked up by caption id, and
 * crossfades between each renderer's two materials to change captions. SetCaption fills the
 * fading-in material and starts a fade and a timer; when the timer ends, Update fades back to the
 * default caption. The right renderer's alphas mirror the left ones, and the two material roles
 * swap after every finished fade.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class SideCaptionsController : MonoBehaviour {
	
	public Renderer leftRepresentant;
	public Renderer rightRepresentant;
	public Caption[] captions;
	public float fadeSpeed = 0.5f;
	
	private float defaultCaption = 0;
	private Hashtable captionsHash;
	/// <summary>
	/// Caption timer: -1 means idle, above 0 counts down the current caption, and exactly 0 makes
	/// the next Update fade to the default caption.
	/// </summary>
	private float captionCounter = -1;
	
	private Material firstMaterialLeft;
	private Material secondMaterialLeft;
	
	private Material firstMaterialRight;
	private Material secondMaterialRight;
	
	private bool isFading = false;
	
	public void Awake () {
		captionsHash = new Hashtable();
		
		for(var i = 0; i < captions.Length; i++) {
			captionsHash[captions[i].id] = captions[i].offset;
		}
		
		// The cast needs a "none" entry holding a float; a missing key yields null, and unboxing
		// it throws.
		defaultCaption = (float) captionsHash["none"];
		
		// hack
		
		var offset = leftRepresentant.sharedMaterial.mainTextureOffset;
		offset.x = defaultCaption;
		leftRepresentant.sharedMaterial.mainTextureOffset = offset;
		
		offset = rightRepresentant.sharedMaterial.mainTextureOffset;
		offset.x = defaultCaption;
		rightRepresentant.sharedMaterial.mainTextureOffset = offset;
		
		var rows = 2;
		var scale = leftRepresentant.sharedMaterial.mainTextureScale;
		scale.y = rows;
		leftRepresentant.sharedMaterial.mainTextureScale = scale;
		
		// Each renderer needs at least two shared materials; index 0 starts as the layer that
		// fades out and index 1 as the one that fades in.
		firstMaterialLeft = leftRepresentant.sharedMaterials[0];
		secondMaterialLeft = leftRepresentant.sharedMaterials[1];
		
		firstMaterialRight = rightRepresentant.sharedMaterials[0];
		secondMaterialRight = rightRepresentant.sharedMaterials[1];
		
	}

	public void Update () {
		// Copies the first material's emission color to the second every frame so both layers
		// share it.
		rightRepresentant.sharedMaterials[1].SetColor("_Emission",
			rightRepresentant.sharedMaterials[0].GetColor("_Emission"));
		
		leftRepresentant.sharedMaterials[1].SetColor("_Emission",
			leftRepresentant.sharedMaterials[0].GetColor("_Emission"));
		
		if(isFading) {	
				
			// handles fading
			var color = firstMaterialLeft.color;
			// With fadeSpeed 0.5, a full fade from alpha 1 to 0 takes 2 seconds.
			color.a -= fadeSpeed * Time.deltaTime;
			firstMaterialLeft.color = color;
			
			color = secondMaterialLeft.color;
			color.a += fadeSpeed * Time.deltaTime;
			secondMaterialLeft.color = color;
			
			color = firstMaterialLeft.color;
			color.a = Mathf.Clamp(color.a, 0, 1);
			firstMaterialLeft.color = color;
			
			color = secondMaterialLeft.color;
			color.a = Mathf.Clamp(color.a, 0, 1);
			secondMaterialLeft.color = color;
			
			color = firstMaterialRight.color;
			color.a = firstMaterialLeft.color.a;
			firstMaterialRight.color = color;
			
			color = secondMaterialRight.color;
			color.a = secondMaterialLeft.color.a;
			secondMaterialRight.color = color;
			
			// handles change and texture switching
			
			if(firstMaterialLeft.color.a <= 0) {
				isFading = false;
				
				var tempM = firstMaterialLeft;
				firstMaterialLeft = secondMaterialLeft;
				secondMaterialLeft = tempM;
				
				tempM = firstMaterialRight;
				firstMaterialRight = secondMaterialRight;
				secondMaterialRight = tempM;
			}
		}		
		
		if(captionCounter > 0) {
			captionCounter -= Time.deltaTime;
			// Clamping lands exactly on 0, which the else branch then treats as the moment to
			// revert.
			captionCounter = Mathf.Clamp(captionCounter, 0, 99999);
		} else {				
			if(captionCounter == 0) {
				// handle defaultCaption conversion			
				var offset = secondMaterialLeft.mainTextureOffset;
				offset.x = defaultCaption;
				secondMaterialLeft.mainTextureOffset = offset;
				
				offset = secondMaterialRight.mainTextureOffset;
				offset.x = defaultCaption;
				secondMaterialRight.mainTextureOffset = offset;
				
				if(defaultCaption == 0) {
					var rows = 2;
					var scale = secondMaterialLeft.mainTextureScale;
					scale.y = rows;
					secondMaterialLeft.mainTextureScale = scale;
				}
				else {
					var backRows = -2;
					var scale = secondMaterialLeft.mainTextureScale;
					scale.y = backRows;
					secondMaterialLeft.mainTextureScale = scale;
				}
				
				isFading = true;
				
				captionCounter = -1;
			}
		}		
	}
	
	public void SetCaption (string id, float time) {
		if(captionsHash[id] != null) {
			var offset = (float) captionsHash[id];
			
			// start chaning for non-default
			var textureOffset = secondMaterialLeft.mainTextureOffset;
			textureOffset.x = offset;
			secondMaterialLeft.mainTextureOffset = textureOffset;
			
			textureOffset = secondMaterialRight.mainTextureOffset;
			textureOffset.x = offset;
			secondMaterialRight.mainTextureOffset = textureOffset;
			
			// the magic hack for changing offsets; going negative!
			var backRows = -2;
			var scale = secondMaterialLeft.mainTextureScale;
			scale.y = backRows;
			secondMaterialLeft.mainTextureScale = scale;
			
			isFading = true;
			
			// A time of 0 reverts on the next frame; a negative time keeps the caption until
			// another call.
			captionCounter = time;
		}
		else
		UnityEngine.Debug.LogWarning("There is no offset specified for a following caption: " + id);
	}
	
	public void SetDefaultCaption (string id) {
		// An unknown id unboxes null and throws; setting the counter to 0 makes the next Update
		// fade to the new default.
		defaultCaption = (float) captionsHash[id];
		captionCounter = 0;
	}
	
	public void ResetDefaultCaption ()
	{
		SetDefaultCaption("none");
	}
	
}
