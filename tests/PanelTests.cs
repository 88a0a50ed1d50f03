/*
 * Checks the in-race panels and what the menu carries into a race. It covers the pause panel with
 * its objectives and leaderboard button, leaving to the menu or straight to the perks screen, and
 * perks switched on at the start. It also checks the objective-set reward and what bought upgrades
 * change. Races open through Race.Start with optional prefs and start commands. Every Play is
 * disposed, which fails the test if a script logged an error.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests
{
	[Fact]
	public void PauseShowsTheObjectivesWithProgressAndResumes()
	{
		using var play = Race.Start();
		// Pausing drops the speed to 0 and shows the first objective's progress. A second tap
		// resumes the race at speed 10.
		var paused = play.Do("tap pause\nwait 1\nshow");
		Assert.Equal("pause", Play.State);
		Assert.Equal(0, Race.Game.GetCurrentSpeed());
		Assert.Contains("progress 1: [0/10]", paused);
		Assert.Contains("restart: restart", paused);
		// The top_scores button asks for leaderboard 0.
		play.Do("tap top_scores");
		Assert.Contains("gameCenterGoToLeaderboards 0", cs_ExternalManager.calls);
		play.Do("tap pause\nwait 0.5");
		Assert.Equal("standard", Play.State);
		Assert.Equal(10, Race.Game.GetCurrentSpeed());
	}

	[Fact]
	public void ThePauseMenuLeadsToTheMenuAndToItsPerks()
	{
		using (var play = Race.Start())
		{
			// The music player is destroyed and the manager's reference cleared. Leaving to the
			// menu must then still work without any music.
			Object.Destroy(GameObject.Find("MusicPlayer"));
			Play.Find<IngameMenuManager>().musicPlayer = null;
			play.Do("tap pause\nwait 0.5\ntap menu\nwait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Contains("start: race now", play.Do("show"));
		}
		using (var play = Race.Start())
		{
			// menu_perks loads MainMenu with the perks screen already open, so the start label is
			// not shown.
			var perks = play.Do("tap pause\nwait 0.5\ntap menu_perks\nwait 2\nshow");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Contains("repair price: Get 5 for: 300", perks);
			Assert.DoesNotContain("start: race now", perks);
		}
	}

	[Fact]
	public void APerkAtTheStartUsesOneChargeAndOnlyOnePerkARace()
	{
		using var play = new Play("MainScene");
		// Reactor is taken first: its energyPortion becomes 0.5 and perk2 drops from 5 to 4.
		// Score, tapped second in the same race, is not applied: baseMultiplier stays 1 and perk1
		// stays at 5.
		play.Do("tap reactor_on\ntap score_on\nwait 0.1");
		Assert.Equal(0.5f, Play.Find<SpecialStatesManager>().energyPortion);
		Assert.Equal(1, Play.Find<LevelsManager>().baseMultiplier);
		Assert.Contains("int perk2quant 4", File.ReadAllText(play.prefs));
		Assert.Contains("int perk1quant 5", File.ReadAllText(play.prefs));
		Assert.Contains("reactor count: 4", play.Do("show"));
	}

	[Fact]
	public void EachPerkDoesItsPart()
	{
		// The score perk doubles a good barrier's 100 points to 200.
		using (var play = Race.Start(atStart: "tap score_on"))
		{
			Race.Calm();
			Race.Send("GoodBarrier", 0);
			play.Do("wait 7");
			Assert.Equal(200, Race.Game.GetPoints());
		}
		// The head perk starts the race at level 3 with speed 14.
		using (var play = Race.Start(atStart: "tap head_on"))
		{
			var screen = play.Do("show");
			Assert.Contains("center line 1: level 3", screen);
			Assert.Equal(14, Race.Game.GetCurrentSpeed());
		}
		// The repair perk gives back a lost shield: life is 2 after the hit and back to 3 thirteen
		// seconds later.
		using (var play = Race.Start(atStart: "tap repair_on"))
		{
			Race.Calm();
			Race.Send("Barrier", 0);
			play.Do("wait 7");
			Assert.Equal(2, Race.Game.GetLife());
			play.Do("wait 13");
			Assert.Equal(3, Race.Game.GetLife());
		}
	}

	[Fact]
	public void ThreeObjectivesDoneGiveTheRewardOnceAndTheNextRaceShowsTheNextMission()
	{
		// Objectives 2 and 7 of level 0 are saved as completed. The third needs one dash and shows
		// [0/1].
		using var play = Race.Start(prefs: "int objective2_lvl0.isCompleted 1\nfloat objective2_lvl0.completingValue 10\n"
			+ "int objective7_lvl0.isCompleted 1\nfloat objective7_lvl0.completingValue 3\n");
		Race.Calm();
		var overall = Race.Game.statsManager.overallStats;
		Assert.Contains("progress 2: [0/1]", play.Do("tap pause\nwait 0.5\nshow"));
		Assert.Equal(0, overall.GetMyCredits());
		// One dash completes the third objective. On the next pause the set pays 500 kions and
		// counts one objectives set.
		play.Do("tap pause\nwait 0.5\npress dash\nwait 0.7\nrelease dash\nwait 0.5\ntap pause\nwait 0.5");
		Assert.Equal(500, overall.GetMyCredits());
		Assert.Equal(1, overall.GetObjectivesSets());
		Assert.Contains("reward: Completed! You get 500 kions. New challenges ahead.", play.Do("show"));
		var printer = Play.Find<TriDeObjectivesPrinter>();
		Assert.True(printer.objective1Tick.gameObject.active && printer.objective2Tick.gameObject.active && printer.objective3Tick.gameObject.active);
		// Pausing and resuming again does not pay a second time.
		play.Do("tap pause\nwait 0.5\ntap pause\nwait 0.5");
		Assert.Equal(500, overall.GetMyCredits());
		// Restart shows mission 2 and keeps the 500 kions.
		Assert.Contains("mission: mission 2", play.Do("tap restart\nwait 0.5\nshow"));
		Assert.Equal(500, Race.Game.statsManager.overallStats.GetMyCredits());
	}

	[Fact]
	public void UpgradesBoughtInTheMenuChangeTheRace()
	{
		// With all four upgrades at level 2 the race has 5 shields and 5 full slots, energy 15,
		// magnet radius 2 and horizontal speed 8.
		using var play = Race.Start(prefs: "int upgradesSaved 1\nint upgrade0CurLevel 2\nint upgrade1CurLevel 2\nint upgrade2CurLevel 2\nint upgrade3CurLevel 2\n");
		Assert.Equal(5, Race.Game.GetLife());
		Assert.Equal(15, Play.Find<SpecialStatesManager>().GetEnergy());
		Assert.Equal(2, Play.Find<MagnetTrigger>().GetComponent<SphereCollider>().radius);
		Assert.Equal(8, Race.Craft.horizSpeed);
		Assert.Equal(5, Play.Find<TriDeGuiManager>().shieldsFullSlots.Count(s => s.gameObject.active));
	}
}
