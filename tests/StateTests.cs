/*
 * Checks the special states, level rises and the end of a race, up to the summary, saved prefs and
 * external calls. Race.Calm and Race.Send fix the track, so every hit or survival is certain.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StateTests
{
	[Fact]
	public void DashAndFocusChangeTheSpeedWhileTheEnergyLasts()
	{
		using var play = Race.Start();
		Race.Calm();
		var ssm = Play.Find<SpecialStatesManager>();
		// Dash sets the speed to 20. After release the state returns to "standard", the craft is
		// still invincible and some energy is spent.
		play.Do("press dash\nwait 0.2");
		Assert.Equal("dash", Play.State);
		Assert.Equal(20, Race.Game.GetCurrentSpeed());
		play.Do("release dash\nwait 0.5");
		Assert.Equal("standard", Play.State);
		Assert.True(Race.Craft.IsInvincible());
		Assert.True(ssm.GetEnergy() < ssm.initialEnergy);
		// Focus sets the speed to 5. Held for five seconds, it drains the energy to 0 and falls
		// back to "standard" while the button is still pressed.
		play.Do("press slomo\nwait 0.2");
		Assert.Equal("slomo", Play.State);
		Assert.Equal(5, Race.Game.GetCurrentSpeed());
		play.Do("wait 5");
		Assert.Equal(0, ssm.GetEnergy());
		Assert.Equal("standard", Play.State);
		// With no energy left the dash press changes nothing, so each special state is counted
		// once.
		play.Do("release slomo\npress dash\nwait 0.2");
		Assert.Equal("standard", Play.State);
		Assert.Equal(1, Race.Stats.GetDashCount());
		Assert.Equal(1, Race.Stats.GetSlomoCount());
	}

	[Fact]
	public void TheKeysAndTheSlideSchemesAlternativeButtonsSwitchTheStates()
	{
		using (var play = Race.Start(computer: true))
		{
			// On the computer scheme the up key starts dash and the down key starts focus.
			play.Do("key up\nwait 0.2");
			Assert.Equal("dash", Play.State);
			play.Do("key down\nwait 1");
			Assert.Equal("slomo", Play.State);
		}
		using (var play = Race.Start(false, "int settingsSaveExist 1\nint iControlsScheme 2\n"))
		{
			var ssm = Play.Find<SpecialStatesManager>();
			// Under scheme 2 the dash button is the alternative one, and pressing it still starts
			// dash.
			Assert.Same(ssm.dashAlternative, ssm.dashButton);
			play.Do("press dash\nwait 0.2");
			Assert.Equal("dash", Play.State);
		}
	}

	[Fact]
	public void TheLevelRisesWithItsSpeedAndMultiplierAndTheScoreCountsUp()
	{
		using var play = Race.Start();
		Race.Craft.godModeOn = true;
		// After 28 seconds the speed is still 10. Two seconds later level 2 is shown with
		// multiplier x2, and the speed is 12.
		play.Do("wait 28");
		Assert.Equal(10, Race.Game.GetCurrentSpeed());
		var screen = play.Do("wait 2\nshow");
		Assert.Contains("center line 1: level 2", screen);
		Assert.Contains("center line 2: multiplier x2", screen);
		Assert.Equal(12, Race.Game.GetCurrentSpeed());
		Assert.Equal(2, Race.Game.levelsManager.GetCurrentMultiplier());
		Race.Calm();
		// The shown score follows GetPoints, also after points are added directly.
		Assert.Contains("score: " + Race.Game.GetPoints(), play.Do("wait 0.5\nshow"));
		Race.Game.AddPoints(3);
		Assert.Contains("score: " + Race.Game.GetPoints(), play.Do("wait 0.5\nshow"));
	}

	[Fact]
	public void TheLastShieldEndsTheRaceAndAnyKeyBringsTheSummary()
	{
		using var play = Race.Start();
		Race.Calm();
		// A GoodBarrier is sent into lane 1 and the craft steers right. The three Barriers later
		// sent into that lane then hit the craft, seven seconds apart.
		Race.Send("GoodBarrier", 1);
		play.Do("key right\nwait 0.2\nkey none\nwait 1");
		for (int i = 0; i < 3; i++)
		{
			Race.Send("Barrier", 1);
			play.Do("wait 7");
		}
		Assert.Equal("endgame", Play.State);
		var end = play.Do("wait 3\nshow");
		Assert.Contains("progress 3: [1/3]", end);
		Assert.Contains("continue: - press any key -", end);
		// The end screen darkens, and the main camera turns to within 0.01 of the wreck's
		// direction.
		Assert.True(GameObject.Find("DarkFade").GetComponent<Renderer>().sharedMaterial.color.a > 0);
		var wreck = Race.Craft.GetComponent<EffectTrigger>().GetDeadObjectMainCrack();
		var cam = Camera.main.transform;
		Assert.True(Vector3.Distance(cam.rotation * Vector3.forward, (wreck.position - cam.position).normalized) < 0.01f);
		var summary = play.Do("key up\nwait 2\nshow");
		Assert.Contains("summary score: 100", summary);
		Assert.Contains("summary hi score: new hi score!", summary);
		Assert.Contains("race stats(Clone): barriers", summary);
		// The external calls come in this order: first banner shown, score submitted, first banner
		// hidden, second banner shown.
		Assert.Equal(new[] { "showBanner1_", "submitToLeaderboards 0 100", "hideBanner1_", "showBanner2_" }, cs_ExternalManager.calls);
		var prefs = File.ReadAllText(play.prefs);
		// The new hi score and the crash count are written to the prefs file.
		Assert.Contains("int hiScore 100", prefs);
		Assert.Contains("int craftCrashes 1", prefs);
		play.Do("tap menu\nwait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("hideBanner2_", cs_ExternalManager.calls);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ASecondRaceBelowTheHiScoreShowsItAndCompletedAchievementsAreSubmitted()
	{
		// The prefs start with a hi score of 5000 and a maxSpeedMultiplied of 1600. Three Barriers
		// in lane 0 end the race without any steering.
		using var play = Race.Start(prefs: "int hiScore 5000\nfloat maxSpeedMultiplied 1600\n");
		Race.Calm();
		for (int i = 0; i < 3; i++)
		{
			Race.Send("Barrier", 0);
			play.Do("wait 7");
		}
		var summary = play.Do("key up\nwait 2\nshow");
		Assert.Contains("summary hi score: 5000", summary);
		// A score below the hi score is not submitted to the leaderboards. Achievements 0 and 1
		// are submitted, but 2 is not.
		Assert.DoesNotContain(cs_ExternalManager.calls, c => c.StartsWith("submitToLeaderboards"));
		Assert.Contains("addAchievement 0", cs_ExternalManager.calls);
		Assert.Contains("addAchievement 1", cs_ExternalManager.calls);
		Assert.DoesNotContain("addAchievement 2", cs_ExternalManager.calls);
	}
}
