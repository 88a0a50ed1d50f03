// Stand-in for cs_ExternalManager, the phone's platform services that the game reaches through it: Game Center
// leaderboards and achievements, banner and interstitial ads, the app rater, more games, the kion store and whether
// the device is held flipped. Nothing is reached: each call is recorded in `calls` (and printed) for a run or a test.
// The store answers unpaid: buyKions0..3 add nothing and `kions` stays 0; only a test's own code may set it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class cs_ExternalManager : MonoBehaviour
{
	public static readonly List<string> calls = new List<string>();
	public int kions;

	static void Record(string call)
	{
		calls.Add(call);
		Console.WriteLine("[cs_ExternalManager] " + call);
	}

	public void gameCenterGoToLeaderboards(int leaderboard) => Record("gameCenterGoToLeaderboards " + leaderboard);
	public void gameCenterPressed() => Record("gameCenterPressed");
	public void submitToLeaderboards(int leaderboard, int score) => Record("submitToLeaderboards " + leaderboard + " " + score);
	public void addAchievement(int achievement) => Record("addAchievement " + achievement);
	public void appRaterTime() => Record("appRaterTime");
	public void moreGamesPressed() => Record("moreGamesPressed");
	public void showBanner1_() => Record("showBanner1_");
	public void showBanner2_() => Record("showBanner2_");
	public void hideBanner1_() => Record("hideBanner1_");
	public void hideBanner2_() => Record("hideBanner2_");
	public void hideAllBanners_() => Record("hideAllBanners_");
	public void showInterstitial_() => Record("showInterstitial_");
	public void buyKions0() => Record("buyKions0");
	public void buyKions1() => Record("buyKions1");
	public void buyKions2() => Record("buyKions2");
	public void buyKions3() => Record("buyKions3");
	public int checkFlipped() => 1;
}
