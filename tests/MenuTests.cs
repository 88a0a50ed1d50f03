/*
 * Drives the main menu by taps, touches and clicks, then reads the labels that `show` prints and
 * the prefs file each run writes. It covers the splash, screens, craft and skin choice, the shop,
 * options, stats, reset, the tutorial, loading, the kion panel, and a second run over the same
 * file. Prefs are given as lines of "type key value". Every Play is disposed at the end, which
 * also fails the test on any script error. ShopRuleTests checks that kions exactly equal to a
 * price are enough.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The MusicPlayer's AudioSources are searched for one playing the clip named "sound" plus the
	/// number, so Playing(21) asks whether sound21 is heard. A source without a clip is skipped.
	/// </summary>
	static bool Playing(int sound) =>
		GameObject.Find("MusicPlayer").GetComponents<AudioSource>().Any(a => a.clip && a.clip.name == "sound" + sound && a.isPlaying);

	[Fact]
	public void TheSplashFadesTheMenuComesInWithItsMusicAndTheChosenCraft()
	{
		// With craftID 2 the third craft is shown: its name is Hammer and its Craft3 object plays
		// craft_default.
		using var play = new Play(prefsText: "int settingsSaveExist 1\nint craftID 2\nint isMusic 1\nint isSound 1\n");
		var first = play.Do("show");
		Assert.Contains("splash: BTTD", first);
		// `show` prints each label as "name: text". Here the text itself starts with "kions:",
		// which is why the word appears twice.
		Assert.Contains("kions: kions: 0", first);
		Assert.Contains("progress: progress: 0%", first);
		Assert.Contains("craft name: Hammer", first);
		Assert.True(Playing(21));
		Assert.True(GameObject.Find("Craft3").GetComponent<Animation>().IsPlaying("craft_default"));
		Assert.DoesNotContain("splash", play.Do("wait 3\nshow"));

		// Two left taps move from craft 2 back to craft 0. Because alreadyPlayed is unset, start
		// leads through the four tutorial pages, and the last page loads MainScene.
		play.Do("tap craft_left\ntap craft_left\nwait 1");
		play.Do("tap start\nwait 1\ntap tutorial1_next\nwait 1\ntap tutorial2_next\nwait 1\ntap tutorial3_next\nwait 1\ntap tutorial4_next\nwait 2");
		Assert.Equal("MainScene", Application.loadedLevelName);
		// Leaving the race through the pause menu returns to MainMenu without the splash, and
		// sound21 keeps playing.
		play.Do("tap loading_continue\ntap startgame_skip\nwait 1\ntap pause\nwait 0.5\ntap menu\nwait 0.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.DoesNotContain("splash", play.Do("show"));
		Assert.True(Playing(21));
		var music = Play.Find<MusicPlayer>();
		play.Do("wait 2");
		// After a fade out and a fade in with waits between them, the menu track must be playing
		// again.
		music.MusicFadeOut();
		play.Do("wait 0.5");
		music.MusicFadeIn();
		play.Do("wait 2");
		Assert.True(Playing(21));
	}

	[Fact]
	public void EachScreenOpensFromItsButtonSlidingInFromItsSideAndItsBackButtonReturns()
	{
		using var play = new Play();
		// The helper opens a screen and, after 0.05 s, reads the sign of its x position to check
		// its side (-1 left, 1 right). After a second it checks the screen's text and that the
		// start label is gone, then taps the back button. Screens are looked up by id among live
		// MenuScreen components.
		void Screen(string open, string back, string id, string text, float side)
		{
			play.Do("tap " + open + "\nwait 0.05");
			var screen = Engine.live.Select(g => g.GetComponent<MenuScreen>()).First(s => s && s.id == id);
			Assert.Equal(side, Mathf.Sign(screen.transform.localPosition.x));
			Assert.Contains(text, play.Do("wait 1\nshow"));
			Assert.DoesNotContain("start: race now", play.Do("show"));
			play.Do("tap " + back + "\nwait 1");
		}
		Screen("options", "options_back", "options", "how_to_play: how to play", -1);
		Screen("stats", "stats_back", "stats", "stats line: hi score", 1);
		Screen("upgrades", "upgrades_back", "upgrades", "shields price: Upgrade: 500", 1);
		Screen("perks", "perks_back", "perks", "repair price: Get 5 for: 300", 1);
		// Credits opens from inside options, so options is opened first. In the same way, credits2
		// opens from credits and reset from options.
		play.Do("tap options\nwait 1");
		Screen("credits", "credits_back", "credits", "credits text:", 1);
		play.Do("tap credits\nwait 1");
		Screen("credits_more", "credits2_back", "credits2", "credits2 text:", 1);
		// Here credits_back is the opening tap: it leads from credits to options, which slides
		// from the left and shows how_to_play, and options_back then closes it.
		Screen("credits_back", "options_back", "options", "how_to_play", -1);
		play.Do("tap options\nwait 1");
		Screen("reset", "reset_back", "reset_ensure", "reset question: reset all the progress?", 1);
		// Once reset's back and options' back have been tapped, the start label shows again.
		Assert.Contains("start: race now", play.Do("tap options_back\nwait 1\nshow"));
	}

	[Fact]
	public void TheArrowsSwitchAmongTheCraftsAndTheRaceUsesTheChosenOne()
	{
		// Skin 0 is unlocked for crafts 1 and 2 so the arrows can stop on them. alreadyPlayed
		// makes start go straight to the race without the tutorial.
		using var play = new Play(prefsText: "int craftUnlocksSaved 1\nint craft1Skin0Unlocked 1\nint craft2Skin0Unlocked 1\nint alreadyPlayed 1\n");
		var mmm = Play.Find<MainMenuManager>();
		// At craft 0 the left arrow is inactive, and at the last craft, 2, the right arrow is.
		Assert.Equal(ButtonStates.inactive, mmm.craftLeftBut.GetButtonState());
		Assert.Contains("craft name: Falcon", play.Do("tap craft_right\nshow"));
		// The camera crane plays its first-to-second move when the craft changes. The one-second
		// waits before each later tap let each move run.
		Assert.True(mmm.cameraCrane.animation.IsPlaying("menucamcrane_first_to_second"));
		Assert.Contains("craft name: Hammer", play.Do("wait 1\ntap craft_right\nshow"));
		Assert.Equal(ButtonStates.inactive, mmm.craftRightBut.GetButtonState());
		Assert.Contains("craft name: Falcon", play.Do("wait 1\ntap craft_left\nshow"));
		Assert.Equal(ButtonStates.active, mmm.craftLeftBut.GetButtonState());
		play.Do("wait 1\ntap start\nwait 2");
		// The choice is saved as craftID 1, and in the race only the second of the three crafts is
		// active.
		Assert.Contains("int craftID 1", File.ReadAllText(play.prefs));
		Assert.Equal("MainScene", Application.loadedLevelName);
		var crafts = Play.Find<CraftChoiceManager>().crafts;
		Assert.Equal(new[] { false, true, false }, crafts.Select(c => c.gameObject.active));
		Assert.Equal(1, Play.Find<CraftChoiceManager>().GetComponent<BoxCollider>().size.x);
	}

	[Fact]
	public void ALockedSkinShowsItsLockAndIsUnlockedForKions()
	{
		// 1500 kions cover one 1000-kion skin but not a second, so 500 are left after the unlock.
		using var play = new Play(prefsText: "int myCredits 1500\n");
		var skins = Play.Find<CraftSkinManager>();
		// craft_skin switches to the second color scheme, which is locked. Race now stays inactive
		// until the skin is bought.
		var locked = play.Do("tap craft_skin\nshow");
		Assert.Contains("craft_skin: color scheme 2", locked);
		Assert.Contains("craft1lock: unlock for 1000 kions", locked);
		Assert.Contains("lock1 text: color scheme 2", locked);
		Assert.Equal(ButtonStates.inactive, skins.raceNowBut.GetButtonState());
		// The doubled spaces in the expected texts are matched exactly as the game prints them.
		Assert.Contains("unlock question: are you sure  you want to spend 1000 kions", play.Do("tap craft1lock\nwait 1\nshow"));
		var unlocked = play.Do("tap unlockconf_yes\nwait 1\nshow");
		Assert.Contains("kions: kions: 500", unlocked);
		Assert.DoesNotContain("craft1lock", unlocked);
		Assert.Equal(ButtonStates.active, skins.raceNowBut.GetButtonState());
		var prefs = File.ReadAllText(play.prefs);
		Assert.Contains("int craft1Skin1Unlocked 1", prefs);
		Assert.Contains("int myCredits 500", prefs);
		// With 500 kions left, the next locked skin is refused, and so is craft 2's lock, each
		// with its own message.
		Assert.Contains("unlock refusal: Not enough kions  for unlocking selected skin", play.Do("tap craft_skin\nwait 0.1\ntap craft1lock\nwait 1\nshow"));
		Assert.Contains("unlock refusal: Not enough kions  for unlocking selected craft", play.Do("tap unlockconf_back\nwait 1\ntap craft_right\nwait 0.1\ntap craft2lock\nwait 1\nshow"));
	}

	[Fact]
	public void AnUpgradeIsBoughtForKionsUpToItsMax()
	{
		// upgrade3 at level 4 is at its max, so agility shows At max!. 600 kions buy one shields
		// level for 500, and the next level then costs 1000.
		using var play = new Play(prefsText: "int myCredits 600\nint upgradesSaved 1\nint upgrade3CurLevel 4\n");
		var conf = Play.Find<UpgradeConfigurer>();
		var screen = play.Do("tap upgrades\nwait 1\nshow");
		Assert.Contains("shields price: Upgrade: 500", screen);
		Assert.Contains("agility price: At max!", screen);
		// One shields level marker is active before the purchase and two are active after it.
		Assert.Equal(1, conf.shieldsLevel.Count(l => l.gameObject.active));
		Assert.Contains("upgrade question: are you sure  you want to spend 500 kions  for upgrading shields  to level 2?", play.Do("tap shields_upgr\nwait 1\nshow"));
		var bought = play.Do("tap upgradeconf_yes\nwait 1\nshow");
		Assert.Contains("kions: kions: 100", bought);
		Assert.Contains("shields price: Upgrade: 1000", bought);
		Assert.Equal(2, conf.shieldsLevel.Count(l => l.gameObject.active));
		Assert.Equal(1, Play.Find<StatsManager>().overallStats.GetUpgradesCount());
		// With 100 kions left, the energy upgrade is refused.
		Assert.Contains("upgrade refusal: not enough kions  for upgrading energy  to level 2", play.Do("tap energy_upgr\nwait 1\nshow"));
		// Tapping agility at its max opens no question, so the upgrades screen is still present.
		play.Do("tap upgradeconf_back\nwait 1\ntap agility_upgr\nwait 1");
		Assert.True(Play.Find<MenuScreen>() && Engine.live.Any(g => g.GetComponent<MenuScreen>() is MenuScreen s && s.id == "upgrades" && s.animator.IsPresent()));
		play.Do("tap upgrades_back\nwait 1");
		var prefs = File.ReadAllText(play.prefs);
		// The question names level 2 while upgrade0CurLevel is saved as 1, because the saved level
		// counts from 0 for shields.
		Assert.Contains("int upgrade0CurLevel 1", prefs);
		Assert.Contains("int myCredits 100", prefs);
	}

	[Fact]
	public void APerkIsBoughtFiveChargesAtATime()
	{
		// 400 kions buy one pack of five repair charges for 300, which takes the count from 5 to
		// 10.
		using var play = new Play(prefsText: "int myCredits 400\n");
		var screen = play.Do("tap perks\nwait 1\nshow");
		Assert.Contains("repair price: Get 5 for: 300", screen);
		Assert.Contains("repair quantity: x5", screen);
		Assert.Contains("perk question: are you sure  you want to spend 300 kions for 5 charges of 'repair' perk?", play.Do("tap repair_perk\nwait 1\nshow"));
		var bought = play.Do("tap perkconf_yes\nwait 1\nshow");
		Assert.Contains("repair quantity: x10", bought);
		Assert.Contains("kions: kions: 100", bought);
		// The remaining 100 kions cannot buy a pack of score charges.
		Assert.Contains("perk refusal: not enough kions  for 5 charges of 'score' perk", play.Do("tap score_perk\nwait 1\nshow"));
		play.Do("tap perkconf_back\nwait 1\ntap perks_back\nwait 1");
		var prefs = File.ReadAllText(play.prefs);
		// The repair perk is saved under perk0.
		Assert.Contains("int perk0quant 10", prefs);
		Assert.Contains("int myCredits 100", prefs);
	}

	[Fact]
	public void TheOptionsSwitchTheMusicAndTheSoundsAndChooseTheControls()
	{
		// alreadyPlayed lets start go straight to the race later in this test.
		using var play = new Play(prefsText: "int alreadyPlayed 1\n");
		var music = Play.Find<MusicPlayer>();
		Assert.Contains("mfx state: OFF", play.Do("tap options\nwait 1\ntap mfx\nshow"));
		// A touch moves from (320, 448) to (320, 384) and back before release, and the music state
		// must still read OFF afterwards.
		Assert.Contains("mfx state: OFF", play.Do("touch 320 448\nwait 0.1\ntouch 320 384\nwait 0.1\ntouch 320 448\nwait 0.1\nuntouch\nwait 0.1\nshow"));
		Assert.False(music.useMusic);
		play.Do("tap sfx");
		Assert.False(music.useSound);
		// Each tap on controls moves to the next scheme: first touch, then slide. Slide is saved
		// as iControlsScheme 2, and the race then uses it with a SlideController.
		Assert.Contains("controls: touch", play.Do("tap controls\nshow"));
		Assert.Contains("controls: slide", play.Do("tap controls\nshow"));
		play.Do("tap options_back\nwait 1");
		var prefs = File.ReadAllText(play.prefs);
		Assert.Contains("int isMusic 0", prefs);
		Assert.Contains("int iControlsScheme 2", prefs);
		play.Do("tap start\nwait 2");
		Assert.Equal(ControlsMethods.slide, Play.Find<ControlsManager>().controlsMethod);
		Assert.True(Play.Find<SlideController>());
		Assert.False(music.useMusic);
		// Music stays off in the race, so sound21 is not playing.
		Assert.False(Playing(21));
	}

	[Fact]
	public void TheStatsScreenShowsTheOverallStats()
	{
		// This uses two separate runs. A fresh prefs file shows ? in the cloned stats lines, while
		// a filled one prints the saved values.
		using (var play = new Play())
		{
			var fresh = play.Do("tap stats\nwait 1\nshow");
			Assert.Contains("stats line(Clone): ?", fresh);
		}
		using (var play = new Play(prefsText: "int hiScore 1234\nfloat maxSpeedMultiplied 900\nint barriers 7\nint energyCells 12\nfloat minutesInDash 1.5\nint craftCrashes 3\nint objectivesSets 1\nint totalObjectivesSets 4\n"))
		{
			var screen = play.Do("tap stats\nwait 1\nshow");
			// Each value must end a line right after ": ". For example, 1.5 minutes prints as
			// 01:30, 1 of 4 objective sets as 25%, and 900 as 900 mph. Removing \r lets the check
			// hold with either line ending.
			foreach (var v in new[] { "1234", "900 mph", "barriers crushed", "7", "12", "01:30", "3", "25%" })
				Assert.Contains(": " + v + "\n", screen.Replace("\r", ""));
		}
	}

	[Fact]
	public void ResetClearsTheProgressAndPrintsItAgain()
	{
		// The prefs hold kions, hi score, upgrades, perks, settings, craft unlocks and objectives,
		// all of which the reset should clear.
		using var play = new Play(prefsText: "int myCredits 5000\nint hiScore 100\nint upgradesSaved 1\nint upgrade0CurLevel 3\nint perksSaved 1\nint perk0quant 9\n"
			+ "int settingsSaveExist 1\nint craftID 1\nint iControlsScheme 1\nint craftUnlocksSaved 1\nint craft1Skin0Unlocked 1\nint craft2Skin0Unlocked 1\n"
			+ "int currentObjectivesSet 2\nint objectivesSets 2\nint totalObjectivesSets 4\nint alreadyPlayed 1\n");
		Assert.Contains("kions: kions: 5000", play.Do("show"));
		var after = play.Do("tap options\nwait 1\ntap reset\nwait 1\ntap reset_yes\nwait 1\nshow");
		Assert.Contains("reset done: the progress is reset", after);
		Assert.Contains("kions: kions: 0", after);
		Assert.Contains("progress: progress: 0%", after);
		var prefs = File.ReadAllText(play.prefs);
		// Each listed key must be written back as exactly 0. The trailing newline makes the match
		// cover the whole value.
		foreach (var cleared in new[] { "myCredits 0", "hiScore 0", "upgradesSaved 0", "perksSaved 0", "settingsSaveExist 0", "currentObjectivesSet 0", "craft2Skin0Unlocked 0", "alreadyPlayed 0" })
			Assert.Contains("int " + cleared + "\n", prefs.Replace("\r", ""));
		// After reset the repair perk holds 3 charges.
		Assert.Equal(3, Play.Find<PerksManager>().perks[0].quantity);
		// With craftID cleared, the menu shows the first craft, Arrow.
		Assert.Contains("craft name: Arrow", play.Do("tap reset_back\nwait 1\ntap options_back\nwait 1\nshow"));
	}

	[Fact]
	public void TheFirstStartShowsTheTutorialForTheSchemeThenRaces()
	{
		// iControlsScheme 1 is the touch scheme, so page 1 shows the touch text and no tilt text.
		using var play = new Play(prefsText: "int settingsSaveExist 1\nint iControlsScheme 1\nint isMusic 1\nint isSound 1\n");
		var page1 = play.Do("tap start\nwait 1\nshow");
		Assert.Contains("page1 touch text: touch left or right to steer", page1);
		Assert.DoesNotContain("page1 tilt", page1);
		Assert.Contains("page number: page 1 of 4", page1);
		Assert.Contains("page number: page 2 of 4", play.Do("tap tutorial1_next\nwait 1\nshow"));
		play.Do("tap tutorial2_next\nwait 1\ntap tutorial3_next\nwait 1");
		Assert.Contains("page4 text", play.Do("show"));
		play.Do("tap tutorial4_next\nwait 2");
		Assert.Equal("MainScene", Application.loadedLevelName);

		// From options, how_to_play opens the same four pages. Finishing them returns to MainMenu
		// rather than the race and leaves no page text.
		play.Do("tap loading_continue\ntap startgame_skip\nwait 1\ntap pause\nwait 0.5\ntap menu\nwait 1\ntap options\nwait 1\ntap how_to_play\nwait 1");
		Assert.Contains("page number: page 1 of 4", play.Do("show"));
		play.Do("tap tutorial1_next\nwait 1\ntap tutorial2_next\nwait 1\ntap tutorial3_next\nwait 1\ntap tutorial4_next\nwait 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.DoesNotContain("page", play.Do("show"));
	}

	[Fact]
	public void StartFadesInTheLoadingScreenWithATipThenTheRaceLoads()
	{
		using var play = new Play(prefsText: "int alreadyPlayed 1\n");
		// After 0.3 s the loading screen shows a tip while MainMenu is still loaded. One more
		// second loads MainScene, and an interstitial is requested on the way.
		var loading = play.Do("tap start\nwait 0.3\nshow");
		Assert.Contains("tip: tip:", loading);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		play.Do("wait 1");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.Contains("showInterstitial_", cs_ExternalManager.calls);
	}

	[Fact]
	public void TheKionPanelsOffersGoUnpaidToTheStoreAndThePlatformButtonsReachTheirStandIns()
	{
		using var play = new Play();
		// get_creds opens an immediate-mode GUI panel, which `show` prints as a titled box with
		// four Transfer offers.
		var panel = play.Do("tap get_creds\nwait 0.1\nshow");
		Assert.Contains("gui box \"KION EXCHANGE PANEL\"", panel);
		Assert.Equal(4, panel.Split('\n').Count(l => l.Contains("Transfer")));
		// The first gui button's position is parsed as two floats from the text after " at " and
		// clicked. buyKions0 is recorded but adds nothing, so kions stay 0 and the panel closes.
		var offer = panel.Split('\n').First(l => l.Contains("gui button")).Split(" at ")[1].Split(' ').Select(float.Parse).ToArray();
		play.Do("click " + offer[0] + " " + offer[1] + "\nwait 0.5");
		Assert.Contains("buyKions0", cs_ExternalManager.calls);
		Assert.DoesNotContain("KION EXCHANGE", play.Do("show"));
		Assert.Contains("kions: kions: 0", play.Do("show"));
		// The first options tap after the panel leaves the main menu showing, and only the second
		// one opens options.
		Assert.Contains("start: race now", play.Do("tap options\nwait 1\nshow"));
		Assert.Contains("how_to_play", play.Do("tap options\nwait 1\nshow"));
		// The leaderboard, more-games and credits link buttons are checked through their recorded
		// calls and the opened URL.
		play.Do("tap options_back\nwait 1\ntap gamecenter\ntap more_games\ntap options\nwait 1\ntap credits\nwait 1\ntap url");
		Assert.Contains("gameCenterPressed", cs_ExternalManager.calls);
		Assert.Contains("moreGamesPressed", cs_ExternalManager.calls);
		Assert.Contains("http://example.com/bttd", Application.openedURLs);
	}

	[Fact]
	public void ASecondRunCarriesOnFromTheFirst()
	{
		// A second run over the same prefs file keeps what the first one bought: 2000 − 500 for
		// shields − 300 for head charges − 1000 for the skin = 200 kions.
		using var play = new Play(prefsText: "int myCredits 2000\nint alreadyPlayed 1\n");
		play.Do("tap upgrades\nwait 1\ntap shields_upgr\nwait 1\ntap upgradeconf_yes\nwait 1\ntap upgrades_back\nwait 1");
		play.Do("tap perks\nwait 1\ntap head_perk\nwait 1\ntap perkconf_yes\nwait 1\ntap perks_back\nwait 1");
		play.Do("tap craft_skin\nwait 0.1\ntap craft1lock\nwait 1\ntap unlockconf_yes\nwait 1");
		play.Do("tap options\nwait 1\ntap controls\ntap options_back\nwait 1");
		// Restart keeps the prefs file and the seed, clears the recorded external calls and opens
		// MainMenu again.
		play.Restart();
		var second = play.Do("show");
		Assert.Contains("kions: kions: 200", second);
		Assert.Contains("craft_skin: color scheme 2", second);
		Assert.DoesNotContain("craft1lock", second);
		Assert.Contains("shields price: Upgrade: 1000", play.Do("tap upgrades\nwait 1\nshow"));
		Assert.Contains("head quantity: x10", play.Do("tap upgrades_back\nwait 1\ntap perks\nwait 1\nshow"));
		// One tap on controls from the default reached touch, and the second run keeps that
		// scheme.
		Assert.Contains("controls: touch", play.Do("tap perks_back\nwait 1\ntap options\nwait 1\nshow"));
	}
}

/// <summary>
/// Each price counts as affordable when the kions equal it exactly: 1000 for a skin, 1000 for
/// shields above level 1, and 300 for a perk pack.
/// </summary>
public class ShopRuleTests
{
	[Fact]
	public void KionsExactlyAtThePriceAffordIt()
	{
		using (var play = new Play(prefsText: "int myCredits 1000\nint upgradesSaved 1\nint upgrade0CurLevel 1\n"))
		{
			Assert.Contains("unlock question", play.Do("tap craft_skin\nwait 0.1\ntap craft1lock\nwait 1\nshow"));
			Assert.Contains("upgrade question", play.Do("tap unlockconf_back\nwait 1\ntap upgrades\nwait 1\ntap shields_upgr\nwait 1\nshow"));
		}
		using (var play = new Play(prefsText: "int myCredits 300\n"))
			Assert.Contains("perk question", play.Do("tap perks\nwait 1\ntap repair_perk\nwait 1\nshow"));
	}
}
