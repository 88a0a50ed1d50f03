// A race from MainScene with the intro skipped; pieces are sent down the track as Mother sends them.
using System.Linq;
using UnityEngine;
using Xunit;

public static class Race
{
	/// <summary>
	/// Races default to the keyboard, unlike Play, which defaults to touch.
	/// </summary>
	public static Play Start(bool computer = true, string prefs = null, string atStart = "")
	{
		var play = new Play("MainScene", computer, prefs);
		// atStart runs while the loading screen is still up, which is where perks are tapped.
		play.Do(atStart + "\ntap loading_continue\ntap startgame_skip\nwait 1");
		Assert.Equal("standard", Play.State);
		return play;
	}

	public static Mother Mother => Play.Find<Mother>();
	public static CraftController Craft => Play.Find<CraftController>();
	public static GameStateManager Game => Play.Find<GameStateManager>();
	public static SingleRaceStats Stats => Game.statsManager.raceStats;

	// The track is cleared as the scythe clears it, and Mother spawns nothing more for a while.
	public static void Calm()
	{
		// A block of 9999 keeps every type from spawning for the rest of any test.
		foreach (var type in Mother.bastardsTypes) type.BecomeBlocked(9999);
		// Only pieces that are alive are killed, so OnDeath never runs twice on one piece.
		foreach (var piece in Mother.GetBastardsInstances().SelectMany(a => a.Cast<BastardBirthController>()))
			if (piece.moveAlongTrack.isAlive) piece.OnDeath();
	}

	// A dead piece of that type revived in that lane, as Mother revives one.
	public static BastardBirthController Send(string type, int lane)
	{
		// An unknown name gives -1, and the indexing below throws.
		int i = System.Array.FindIndex(Mother.bastardsTypes, t => t.name == type);
		// First throws if every piece of that type is already on the track.
		var piece = Mother.GetBastardsInstances()[i].Cast<BastardBirthController>().First(b => !b.moveAlongTrack.isAlive);
		piece.SetLane(lane);
		// The lane is set before the rebirth so the piece is revived in it.
		piece.OnRebirth();
		piece.enabled = true;
		return piece;
	}
}
