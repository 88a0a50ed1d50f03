/*
 * Tags a menu screen with a string id and caches its required UIPanelAnimator, which is
 * NonSerialized and so is filled only in Awake.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(UIPanelAnimator))]
public class MenuScreen : MonoBehaviour
{
	public string id;

	[NonSerialized]
	public UIPanelAnimator animator;

	public MenuScreen()
	{
	}

	public virtual void Awake()
	{
		animator = (UIPanelAnimator) (GetComponent(typeof(UIPanelAnimator)));
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
