/*
 * Writes preText followed by statsManager.overallStats.GetMyCredits() into this object's TextMesh.
 * It copies that text to up to two shadow meshes, and does so on Awake and again after a confirmed
 * reset.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditsPrinter : MonoBehaviour
{
	public StatsManager statsManager;

	public TextMesh myShadow;
	public TextMesh myShadow2;
	public string preText;

	public CreditsPrinter()
	{
		preText = String.Empty;
	}

	public virtual void Awake()
	{
		Print();
	}

	public virtual void OnButtonUp(string buttonID)
	{
		if(buttonID == "reset_yes")
		{
			Print();
		}

	}

	public virtual void Print()
	{
		// Runs StatsManager's Awake first so the stats are loaded even if its own Awake has not
		// run yet, since Unity sets no Awake order across objects.
		statsManager.Awake();
		((TextMesh) (GetComponent(typeof(TextMesh)))).text = preText + statsManager.overallStats.GetMyCredits();
		if(myShadow)
		{
			myShadow.text = ((TextMesh) (GetComponent(typeof(TextMesh)))).text;
		}
		if(myShadow2)
		{
			myShadow2.text = ((TextMesh) (GetComponent(typeof(TextMesh)))).text;
		}
	}

	public virtual void Main()
	{
	}
}
