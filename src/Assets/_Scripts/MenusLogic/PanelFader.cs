using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PanelFader : MonoBehaviour
{
	public Renderer[] objectsToFade;
	public bool useSharedMaterials;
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
		Material val = null;
		if(isAppearing)
		{
			bool allFull = true;
			for(int i = 0; i < objectsToFade.Length; i = checked(i + 1))
			{
				objectsToFade[i].gameObject.active = true;
				if(useSharedMaterials)
				{
					val = objectsToFade[i].sharedMaterial;
				}
				else
				{
					val = objectsToFade[i].material;
				}
				float num = val.color.a + fadeInSpeed * Time.deltaTime;
				Color color = val.color;
				color.a = num;
				val.color = color;
				if(!(val.color.a < maxAlpha))
				{
					float num3 = maxAlpha;
					Color color3 = val.color;
					color3.a = num3;
					val.color = color3;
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
					val = objectsToFade[i].sharedMaterial;
				}
				else
				{
					val = objectsToFade[i].material;
				}
				float num5 = val.color.a - fadeOutSpeed * Time.deltaTime;
				Color color5 = val.color;
				color5.a = num5;
				val.color = color5;
				if(!(val.color.a > minAlpha))
				{
					float num7 = minAlpha;
					Color color7 = val.color;
					color7.a = num7;
					val.color = color7;
					objectsToFade[i].gameObject.active = false;
				}
				else allZero = false;
			}
			if(allZero)
			{
				isDisappearing = false;
				isZero = true;
				isFull = false;
				gameObject.active = false;
			}
		}
	}

	public virtual void SetOff()
	{
		Material val = null;
		for(int i = 0; i < objectsToFade.Length; i = checked(i + 1))
		{

			if(useSharedMaterials)
			{
				val = objectsToFade[i].sharedMaterial;
			}
			else
			{
				val = objectsToFade[i].material;
			}
			float num = minAlpha;
			Color color = val.color;
			color.a = num;
			val.color = color;
			objectsToFade[i].gameObject.active = false;
		}
		gameObject.active = false;
		isZero = true;
		isFull = false;
	}

	public virtual void SetOn()
	{
		Material val = null;
		for(int i = 0; i < objectsToFade.Length; i = checked(i + 1))
		{
			if(useSharedMaterials)
			{
				val = objectsToFade[i].sharedMaterial;
			}
			else
			{
				val = objectsToFade[i].material;
			}
			float num = maxAlpha;
			Color color = val.color;
			color.a = num;
			val.color = color;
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
