/*
 * Checks the race rules that cap or gate values: shields, the energy each special state needs, the
 * last level, the last mission set and perks without charges. Race.Start and Race.Send put the
 * race into a known state before each check.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void ShieldsNeverExceedTheInitialLifeAndTheLastOneWarns()
	{
		using var play = Race.Start();
		Race.Calm();
		// Three Health pieces are sent into lane 0, half a second apart; the life still ends at 3,
		// and only one craft repair is counted.
		for (int i = 0; i < 3; i++)
		{
			Race.Send("Health", 0);
			play.Do("wait 0.5");
		}
		play.Do("wait 6");
		Assert.Equal(3, Race.Game.GetLife());
		Assert.Equal(1, Race.Game.statsManager.overallStats.GetCraftRepairs());
		// Dropping to a single shield shows the "shieldslow" caption on the left side.
		Race.Game.AddLife(-2);
		var side = Play.Find<SideCaptionsController>();
		Assert.Equal(side.captions.First(c => c.id == "shieldslow").offset, side.leftRepresentant.sharedMaterials[1].mainTextureOffset.x);
		Assert.Equal("standard", Play.State);
	}

	[Fact]
	public void DashAndFocusNeedTheirMinimumEnergy()
	{
		using var play = Race.Start();
		var ssm = Play.Find<SpecialStatesManager>();
		// With 2.9 energy the dash button stays inactive, but focus still starts. So the dash
		// minimum is above 2.9, and 3.1 later proves enough.
		ssm.SetEnergy(2.9f);
		play.Do("press dash\nwait 0.1");
		Assert.Equal("standard", Play.State);
		Assert.Equal(ButtonStates.inactive, ssm.dashButton.GetButtonState());
		play.Do("release dash\npress slomo\nwait 0.1");
		Assert.Equal("slomo", Play.State);
		play.Do("release slomo\nwait 1");
		ssm.SetEnergy(3.1f);
		play.Do("wait 0.1\npress dash\nwait 0.1");
		Assert.Equal("dash", Play.State);
	}

	[Fact]
	public void TheLevelStopsAtTheLast()
	{
		using var play = Race.Start();
		// God mode keeps the pieces from ending the race during the 31-second wait.
		Race.Craft.godModeOn = true;
		Race.Game.levelsManager.SetCurrentLevel(4);
		play.Do("wait 31");
		Assert.Equal(4, Race.Game.levelsManager.GetCurrentLevel());
		Assert.Equal(18, Race.Game.GetCurrentSpeed());
	}

	[Fact]
	public void TheLastMissionDoneCongratulates()
	{
		// The string is "int objective2_lvl1.isCompleted 1", then the same line for
		// objective1_lvl1, then one for objective13_lvl0, each ending in a newline.
		string done = string.Concat(new[] { 2, 1, 13 }.Select(id => "int objective" + id + "_lvl" + (id == 13 ? 0 : 1) + ".isCompleted 1\n"));
		using var play = new Play("MainScene", prefsText: "int currentObjectivesSet 3\nint objectivesSets 3\n" + done);
		var screen = play.Do("show");
		Assert.Contains("mission: mission 4", screen);
		Assert.Contains("reward: Congratulations! All objectives completed.", screen);
		Assert.Equal(2000, Race.Game.statsManager.overallStats.GetMyCredits());
		Assert.Equal(4, Race.Game.statsManager.overallStats.GetObjectivesSets());
	}

	[Fact]
	public void APerkWithoutChargesDoesNothingAndLeavesTheRaceItsPerk()
	{
		using var play = new Play("MainScene", prefsText: "int perksSaved 1\nint perk0quant 3\nint perk1quant 3\nint perk2quant 0\nint perk3quant 3\n");
		// With perk2quant at 0 this tap leaves the energy portion at 0.25 and no perk active.
		play.Do("tap reactor_on\nwait 0.1");
		Assert.Equal(0.25f, Play.Find<SpecialStatesManager>().energyPortion);
		Assert.Equal(-1, Play.Find<PerksManager>().activePerk);
		play.Do("tap score_on\nwait 0.1");
		Assert.Equal(2, Play.Find<LevelsManager>().baseMultiplier);
		// One charge of perk 1 is spent and saved, 3 becoming 2.
		Assert.Contains("int perk1quant 2", File.ReadAllText(play.prefs));
	}
}
