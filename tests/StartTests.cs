/*
 * Checks the main menu, the script coverage of both scenes and how the command runner treats
 * touches and bad lines. A Play built with no scene name opens in MainMenu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsInTheMainMenuAndOpensTheOptions()
	{
		using var play = new Play();
		var menu = play.Do("show");
		Assert.Contains("scene MainMenu", menu);
		Assert.Contains("start: race now", menu);
		Assert.Contains("kions: kions: 0", menu);
		var options = play.Do("tap options\nwait 1\nshow");
		Assert.Contains("controls: tilt", options);
		Assert.DoesNotContain("start: race now", options);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EveryScriptIsAttachedInTheSceneItServes()
	{
		using var play = new Play();
		// Component types live in the menu are gathered first. The tutorial walk then loads
		// MainScene, and its types are added to the set.
		var types = Engine.live.SelectMany(g => g.GetComponents<Component>()).Select(c => c.GetType()).ToHashSet();
		play.Do("tap start\nwait 1\ntap tutorial1_next\nwait 1\ntap tutorial2_next\nwait 1\ntap tutorial3_next\nwait 1\ntap tutorial4_next\nwait 3");
		Assert.Equal("MainScene", Application.loadedLevelName);
		types.UnionWith(Engine.live.SelectMany(g => g.GetComponents<Component>()).Select(c => c.GetType()));
		// Every MonoBehaviour in the game assembly must appear in one of the two scenes, except
		// the three types named here.
		var scripts = typeof(GameStateManager).Assembly.GetTypes().Where(t => typeof(MonoBehaviour).IsAssignableFrom(t)
			&& t != typeof(ButtonListener) && t != typeof(StateChangeListener) && t != typeof(Upgradable));
		Assert.Empty(scripts.Where(t => !types.Contains(t)).Select(t => t.Name));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ATouchPressesTheButtonUnderItAndALineTheStartCannotUseIsReported()
	{
		using var play = new Play();
		// A touch that moves from y 80 to y 128 before lifting leaves the menu as it is. A touch
		// put down and lifted at y 128 opens how to play.
		Assert.Contains("start: race now", play.Do("wait 1\ntouch 192 80\nwait 0.1\ntouch 192 128\nwait 0.1\nuntouch\nwait 1\nshow"));
		Assert.Contains("how_to_play: how to play", play.Do("wait 1\ntouch 192 128\nwait 0.1\nuntouch\nwait 1\nshow"));
		int frames = Time.frameCount;
		play.Do("jump\ntap nothing\nwait\ntouch 5 x\nwait 1");
		// Of the five lines only "wait 1" runs, and it takes 60 frames; the bad lines advance no
		// frames.
		Assert.Equal(frames + 60, Time.frameCount);
		// Each bad line is written to play.errors, in order, one per line.
		Assert.Equal(new[] { "error: unknown command 'jump'", "error: no active button 'nothing'", "error: 'wait' needs a number", "error: 'touch' needs a number" },
			play.errors.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
		play.errors.GetStringBuilder().Clear();
	}
}
