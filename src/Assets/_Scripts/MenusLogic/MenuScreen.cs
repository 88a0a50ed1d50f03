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

	public override void Awake()
	{
		animator = (UIPanelAnimator) (GetComponent(typeof(UIPanelAnimator)));
	}

	public override void Update()
	{
	}

	public override void Main()
	{
	}
}
