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
		var types = Engine.live.SelectMany(g => g.GetComponents<Component>()).Select(c => c.GetType()).ToHashSet();
		play.Do("tap start\nwait 1\ntap tutorial1_next\nwait 1\ntap tutorial2_next\nwait 1\ntap tutorial3_next\nwait 1\ntap tutorial4_next\nwait 3");
		Assert.Equal("MainScene", Application.loadedLevelName);
		types.UnionWith(Engine.live.SelectMany(g => g.GetComponents<Component>()).Select(c => c.GetType()));
		var scripts = typeof(GameStateManager).Assembly.GetTypes().Where(t => typeof(MonoBehaviour).IsAssignableFrom(t)
			&& t != typeof(ButtonListener) && t != typeof(StateChangeListener) && t != typeof(Upgradable));
		Assert.Empty(scripts.Where(t => !types.Contains(t)).Select(t => t.Name));
		Assert.Empty(Engine.errors);
	}
}
