// Runs the start as a player would: a new game with its own PlayerPrefs file and seed, typed commands, `show`.
using System;
using System.IO;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	/// <summary>
	/// Each Play gets its own empty temp PlayerPrefs file, so no run sees another's saved values.
	/// Dispose deletes it.
	/// </summary>
	public readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	public readonly StringWriter errors = new StringWriter();
	public Game game;

	public Play(string scene = "MainMenu", bool computer = false, string prefsText = null)
	{
		// Without prefsText the file stays empty, so the game starts from its defaults.
		if (prefsText != null) File.WriteAllText(prefs, prefsText);
		Restart(scene, computer);
	}

	// A new run of the start, with the same PlayerPrefs file and the same seed.
	public void Restart(string scene = "MainMenu", bool computer = false)
	{
		// These statics outlive a scene and a game. They are reset on every run, including a
		// restart inside one test.
		buttonData.buttons_active = true;
		// Clearing here means assertions on the calls only see this run's calls.
		cs_ExternalManager.calls.Clear();
		// The fixed seed 7 makes every run, and every restart, spawn the same way.
		game = new Game(new Settings { seed = 7, prefs = prefs, computer = computer, scene = scene }, output, errors);
	}

	// Runs the commands and answers what `show` printed last.
	public string Do(string commands)
	{
		foreach (var line in commands.Split('\n')) game.Command(line);
		var all = output.ToString();
		// Output accumulates over the whole Play. The last "scene " starts the newest `show`, and
		// if `show` was never printed the answer is "".
		int last = all.LastIndexOf("scene ", StringComparison.Ordinal);
		return last < 0 ? "" : all.Substring(last);
	}

	/// <summary>
	/// The predicate uses Unity's bool conversion, so destroyed components are skipped. The result
	/// is null if none is live.
	/// </summary>
	public static T Find<T>() where T : Component => Engine.live.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c);
	public static string State => Find<GameStateManager>().GetGameState().ToString();

	// No script of the game failed on the way, and the start took every command.
	public void Dispose()
	{
		// The file is deleted before the asserts, so a failing assert still leaves no temp file
		// behind.
		File.Delete(prefs);
		Assert.Empty(Engine.errors);
		Assert.Equal("", errors.ToString());
	}
}
