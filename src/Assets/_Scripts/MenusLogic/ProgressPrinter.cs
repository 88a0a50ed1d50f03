/*
 * Shows StatsManager's objectives progress as "progress: N%" on this TextMesh, on Awake and again
 * after a confirmed reset.
 */
using System;
using UnityEngine;

[Serializable]
public class ProgressPrinter : MonoBehaviour
{
	public StatsManager statsManager;

	public ProgressPrinter()
	{
	}

	public virtual void Awake()
	{
		// Calls StatsManager's Awake so the stats are loaded whatever the Awake order between
		// objects.
		statsManager.Awake();
		((TextMesh) (GetComponent(typeof(TextMesh)))).text = "progress: " + statsManager.overallStats.GetObjectivesProgress() + "%";
	}

	public virtual void OnButtonUp(string buttonID)
	{
		if(buttonID == "reset_yes")
		{
			statsManager.Awake();
			((TextMesh) (GetComponent(typeof(TextMesh)))).text = "progress: " + statsManager.overallStats.GetObjectivesProgress() + "%";
		}

	}

	public virtual void Main()
	{
	}
}
