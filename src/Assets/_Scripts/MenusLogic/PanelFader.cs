/*
 * Fades the alpha of a set of renderers' materials over several frames. FadeIn and FadeOut set
 * direction flags that Update advances by speed times deltaTime each frame, clamping at maxAlpha
 * or minAlpha; SetOn and SetOff jump straight to either end. A full fade-out deactivates each
 * renderer's object and then this object. That stops Update until FadeIn or SetOn reactivates it.
 */
using System;
using UnityEngine;

[Serializable]
public class PanelFader : MonoBehaviour
{
	public Renderer[] objectsToFade;
	/// <summary>
	/// When true, sharedMaterial is changed, which affects every renderer using that material.
	/// Otherwise Renderer.material gives each renderer its own instance.
	/// </summary>
	public bool useSharedMaterials;
	/// <summary>
	/// Measured in alpha units per second; the default of 0.1 takes ten seconds to go from 0 to 1.
	/// </summary>
	public float fadeInSpeed;
	public float fadeOutSpeed;
	public float minAlpha;
	public float maxAlpha;
	private bool isAppearing;
	private bool isDisappearing;
	private bool isFull;
	private bool isZero;

	public PanelFader()
	{
		useSharedMaterials = true;
		fadeInSpeed = 0.1f;
		fadeOutSpeed = 0.1f;
		maxAlpha = 1f;
	}

	public virtual void Awake()
	{
	}

	public virtual void Update()
	{
		Material material = null;
		if(isAppearing)
		{
			bool allFull = true;
			for(int i = 0; i < objectsToFade.Length; i = checked(i + 1))
			{
				objectsToFade[i].gameObject.active = true;
				if(useSharedMaterials)
				{
					material = objectsToFade[i].sharedMaterial;
				}
				else
				{
					material = objectsToFade[i].material;
				}
				Color color = material.color;
				color.a += fadeInSpeed * Time.deltaTime;
				material.color = color;
				// Each renderer is clamped once it reaches maxAlpha, and the panel counts as full
				// only when every one has. An empty array counts as full on the first frame.
				if(!(material.color.a < maxAlpha))
				{
					color = material.color;
					color.a = maxAlpha;
					material.color = color;
				}
				else allFull = false;
			}
			if(allFull)
			{
				isAppearing = false;
				isFull = true;
				isZero = false;
			}
		}
		if(isDisappearing)
		{
			bool allZero = true;
			for(int i = 0; i < objectsToFade.Length; i = checked(i + 1))
			{
				if(useSharedMaterials)
				{
					material = objectsToFade[i].sharedMaterial;
				}
				else
				{
					material = objectsToFade[i].material;
				}
				Color color = material.color;
				color.a -= fadeOutSpeed * Time.deltaTime;
				material.color = color;
				if(!(material.color.a > minAlpha))
				{
					color = material.color;
					color.a = minAlpha;
					material.color = color;
					// Objects are switched off one by one as each reaches minAlpha.
					objectsToFade[i].gameObject.active = false;
				}
				else allZero = false;
			}
			if(allZero)
			{
				isDisappearing = false;
				isZero = true;
				isFull = false;
				// Switching this object off ends the fade because Update no longer runs; calling
				// FadeOut on it while inactive starts nothing.
				gameObject.active = false;
			}
		}
	}

	public virtual void SetOff()
	{
		Material material = null;
		for(int i = 0; i < objectsToFade.Length; i = checked(i + 1))
		{

			if(useSharedMaterials)
			{
				material = objectsToFade[i].sharedMaterial;
			}
			else
			{
				material = objectsToFade[i].material;
			}
			Color color = material.color;
			color.a = minAlpha;
			material.color = color;
			objectsToFade[i].gameObject.active = false;
		}
		gameObject.active = false;
		isZero = true;
		isFull = false;
	}

	public virtual void SetOn()
	{
		Material material = null;
		for(int i = 0; i < objectsToFade.Length; i = checked(i + 1))
		{
			if(useSharedMaterials)
			{
				material = objectsToFade[i].sharedMaterial;
			}
			else
			{
				material = objectsToFade[i].material;
			}
			Color color = material.color;
			color.a = maxAlpha;
			material.color = color;
			objectsToFade[i].gameObject.active = true;
		}
		gameObject.active = true;
		isFull = true;
		isZero = false;
	}

	public virtual void FadeIn()
	{
		gameObject.active = true;
		for(int i = 0; i < objectsToFade.Length; i = checked(i + 1))
		{
			objectsToFade[i].gameObject.active = true;
		}
		isAppearing = true;
		isDisappearing = false;
	}

	public virtual void FadeOut()
	{
		isAppearing = false;
		isDisappearing = true;
	}

	public virtual bool IsFull()
	{
		return isFull;
	}

	public virtual bool IsZero()
	{
		return isZero;
	}

	public virtual void Main()
	{
	}
}
