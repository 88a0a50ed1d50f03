/*
 * Drives MainScene with text command scripts and checks the race from the outside. The tests cover
 * the loading screen and intro handing over to the "standard" state, the craft moving right under
 * every control scheme, and the shoulder pushing the craft back. Each test owns one Play, disposed
 * when its using scope ends.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void TheLoadingScreenWaitsForATapThenTheIntroHandsOverToTheRace()
	{
		using var play = new Play("MainScene");
		var loading = play.Do("show");
		Assert.Contains("TapToTXT: - tap to continue -", loading);
		Assert.Contains("tip: tip:", loading);
		Assert.Contains("mission: mission 1", loading);
		// Five seconds pass without leaving "startgame", and the continue tap alone does not leave
		// it either; only the skip tap reaches "standard" within half a second.
		play.Do("wait 5");
		Assert.Equal("startgame", Play.State);
		play.Do("tap loading_continue\nwait 2");
		Assert.Equal("startgame", Play.State);
		play.Do("tap startgame_skip\nwait 0.5");
		Assert.Equal("standard", Play.State);
		Assert.DoesNotContain("mission", play.Do("wait 1.5\nshow"));

		// A restart from pause comes back through "startgame" without the tap prompt, and reaches
		// "standard" after 4.5 seconds with no skip tap.
		play.Do("tap pause\ntap restart\nwait 0.1");
		Assert.Equal("startgame", Play.State);
		Assert.DoesNotContain("tap to continue", play.Do("show"));
		play.Do("wait 4.5");
		Assert.Equal("standard", Play.State);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheCraftSteersWithEachScheme()
	{
		// Each call starts its own race with the scheme written into the prefs, clears the track
		// so nothing blocks the craft, and returns the craft's x after the commands.
		float Steer(bool computer, int scheme, string commands)
		{
			using var play = Race.Start(computer, "int settingsSaveExist 1\nint iControlsScheme " + scheme + "\nint isMusic 1\nint isSound 1\n");
			Race.Calm();
			play.Do(commands);
			Assert.Empty(Engine.errors);
			return Race.Craft.transform.position.x;
		}
		Assert.True(Steer(true, 0, "key right\nwait 0.3") > 1);
		Assert.True(Steer(false, 0, "tilt -0.8\nwait 1") > 1);
		Assert.True(Steer(false, 1, "touch 900 320\nwait 1") > 1);
		// This scheme is steered by one touch moved right in steps of 50 pixels.
		Assert.True(Steer(false, 2, "touch 490 60\nwait 0.1\ntouch 540 60\nwait 0.1\ntouch 590 60\nwait 1") > 1);
	}

	[Fact]
	public void TheShoulderStopsThePushesBackAndTakesTheSteering()
	{
		using var play = Race.Start();
		Race.Calm();
		var craft = Race.Craft;
		play.Do("key right\nwait 1");
		float edge = craft.rightBoundary.transform.position.x;
		Assert.True(craft.IsTouchingSides());
		play.Do("wait 0.5");
		Assert.InRange(craft.transform.position.x, edge - 0.5f, edge - 0.35f);
		play.Do("wait 2");
		float pushed = craft.transform.position.x;
		Assert.True(pushed < edge - 1.2f);
		play.Do("wait 1");
		// The right key is still held, since no "key none" was sent, yet the position holds to
		// three decimals because the pushback keeps the steering.
		Assert.Equal(pushed, craft.transform.position.x, 3);
		play.Do("key left\nwait 0.5");
		Assert.True(craft.transform.position.x < pushed - 1);
	}
}
