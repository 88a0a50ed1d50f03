/*
 * Fills in the end-of-game score, hi score and stats only once, on the first Update that finds the
 * game in the endgame state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SummaryController : MonoBehaviour {
	
	public GameStateManager gameStateManager;
	
	public TextMesh score;
	public TextMesh hiScore;
	
	public TriDeStatsPrinter stats;
	
	private bool wasPrinted;
	
	public SummaryController() {
	}
	
	public void Update () {		
		if(gameStateManager.GetGameState() == GameStates.endgame && !wasPrinted) {
			wasPrinted = true;
			
			score.text = gameStateManager.GetPoints().ToString();
			
			// When the stored hi score equals the points, the message is shown instead of the
			// number.
			if(gameStateManager.statsManager.overallStats.GetHiScore() == gameStateManager.GetPoints()) hiScore.text = "new hi score!";
			else hiScore.text = gameStateManager.statsManager.overallStats.GetHiScore().ToString();
			
			stats.PrintStats();
		}
		
	}
	
}
