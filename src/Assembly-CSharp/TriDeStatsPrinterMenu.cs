/*
 * Builds an eight-entry table of caption and value pairs from the overall game stats, and prints
 * it when a button with ID "stats" is released. PrepareStats has to run before the inherited
 * PrepareTextMeshes and PrintPrepared, because those work from the stats array it fills.
 * wasPrinted records that a print has happened.
 */
using UnityEngine;

public class TriDeStatsPrinterMenu : TriDeStatsPrinter {
	public bool wasPrinted;
	public override void PrepareStats(){
		stats = new Stat[8];
		OverallGameStats s = statsManager.overallStats;
		stats[0] = new Stat();
		stats[0].caption = "hi score";
		// A hi score of zero or below is shown as "?" instead of a number; top speed is handled
		// the same way.
		if (s.GetHiScore() <= 0) stats[0].val = "?";
		else stats[0].val = s.GetHiScore().ToString();
		stats[1] = new Stat();
		stats[1].caption = "top speed";
		if (s.GetMaxSpeedMultiplied() <= 0) stats[1].val = "?";
		else stats[1].val = s.GetMaxSpeedMultiplied() + " mph";
		stats[2] = new Stat();
		stats[2].caption = "barriers crushed";
		stats[2].val = s.GetBarriers().ToString();
		stats[3] = new Stat();
		stats[3].caption = "ion orbs";
		stats[3].val = s.GetEnergyCells().ToString();
		stats[4] = new Stat();
		stats[4].caption = "time in dash";
		// The minute count is multiplied by 60 before formatting, so 3 minutes passes 180.
		stats[4].val = Helpers.GetFormatTime(s.GetMinutesInDash() * 60);
		stats[5] = new Stat();
		stats[5].caption = "time in focus";
		stats[5].val = Helpers.GetFormatTime(s.GetMinutesInSlomo() * 60);
		stats[6] = new Stat();
		stats[6].caption = "craft crashes";
		stats[6].val = s.GetCraftCrashes().ToString();
		stats[7] = new Stat();
		stats[7].caption = "objectives progress";
		stats[7].val = s.GetObjectivesProgress() + "%";
	}
	public virtual void OnButtonUp(string buttonID){
		if (buttonID == "stats"){
			PrepareStats();
			this.PrepareTextMeshes();
			this.PrintPrepared();
			wasPrinted = true;
		}
		
	}
}
