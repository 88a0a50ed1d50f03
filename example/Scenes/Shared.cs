// The objects and values that both scenes hold: MusicPlayer, SettingsManager and the GameManager's managers with
// their plain data (objectives and missions, upgrades, perks, achievements).
using System.Linq;
using UnityEngine;
using static Start.Build;

namespace Start
{
	/// <summary>
	/// Builders that both scenes call to create the shared managers and fill in their fixed data
	/// tables.
	/// </summary>
	static class Shared
	{
		public static SettingsManager Settings()
		{
			var s = Add<SettingsManager>(Obj("SettingsManager"));
			// Music and sound effects both start switched on.
			s.isMusic = s.isSound = true;
			return s;
		}

		public static MusicPlayer Music(SettingsManager settings)
		{
			// The AudioSource goes on the same object as the MusicPlayer.
			var go = Obj("MusicPlayer");
			Add<AudioSource>(go);
			var m = Add<MusicPlayer>(go);
			m.settingsManager = settings;
			// Loads 24 clips named "sound0" to "sound23", so index i holds "sound" + i. The SFXes
			// constants index this array, so button_up (18) plays "sound18".
			m.soundEffects = Enumerable.Range(0, 24).Select(i => Art<AudioClip>("sound" + i)).ToArray();
			return m;
		}

		/// <summary>
		/// Wires the links both ways: the game state manager gets the stats, and both raceStats and
		/// overallStats get the game state manager. Those two must already exist.
		/// </summary>
		public static void Stats(StatsManager stats, GameStateManager gsm)
		{
			gsm.statsManager = stats;
			stats.raceStats.gameStateManager = gsm;
			stats.overallStats.gameStateManager = gsm;
		}

		public static UpgradeManager Upgrades(GameObject gm)
		{
			// The manager is added to the GameObject the caller passes in. Each upgrade's id
			// equals its array position, and each gets five values, one per level.
			var u = Add<UpgradeManager>(gm);
			u.upgrades = new[]
			{
				Upgrade(0, "shields", 3, 4, 5, 6, 7),
				Upgrade(1, "energy", 10, 12.5f, 15, 17.5f, 20),
				Upgrade(2, "magnet", 1, 1.5f, 2, 2.5f, 3),
				Upgrade(3, "agility", 6, 7, 8, 9, 10),
			};
			return u;
		}

		/// <summary>
		/// Every upgrade shares the same five prices, with level 0 free, so the values and shop
		/// items line up by level. For example, energy at index 2 has value 15 and costs 1000.
		/// </summary>
		static Upgrade Upgrade(int id, string name, params float[] values) => new Upgrade
		{
			id = id, name = name, valuesForLevels = values,
			itemsForLevels = new[] { 0, 500, 1000, 2000, 4000 }.Select(p => new ShopItem { price = p }).ToArray(),
		};

		public static PerksManager Perks(GameObject gm)
		{
			var p = Add<PerksManager>(gm);
			// As with upgrades, each perk id equals its position in the array.
			p.perks = new[] { Perk(0, "repair", 20), Perk(1, "score", 2), Perk(2, "reactor", 2), Perk(3, "head start", 2) };
			return p;
		}

		/// <summary>
		/// Every perk costs a flat 300, whatever its value.
		/// </summary>
		static Perk Perk(int id, string name, float val) => new Perk { id = id, name = name, val = val, shopItem = new ShopItem { price = 300 } };

		public static void Objectives(ObjectivesManager o, GameStateManager gsm)
		{
			o.gameStateManager = gsm;
			// There are fourteen objectives with ids 0 to 13, each matching its array position,
			// and each with three goal values.
			o.objectives = new[]
			{
				Objective(0, "reach", "mph", 900, 1200, 1500),
				Objective(1, "score", "points", 1000, 3000, 6000),
				Objective(2, "collect", "ion orbs", 10, 50, 100),
				Objective(3, "survive", "minutes", 1, 2, 3),
				Objective(4, "dash for", "seconds", 5, 10, 20),
				Objective(5, "focus for", "seconds", 5, 10, 20),
				Objective(6, "smash", "barriers in dash", 3, 6, 10),
				Objective(7, "hit", "good barriers", 3, 10, 20),
				Objective(8, "hit", "barriers", 3, 5, 8),
				Objective(9, "dash", "times", 1, 5, 10),
				Objective(10, "focus", "times", 1, 5, 10),
				Objective(11, "make", "near misses", 3, 6, 10),
				Objective(12, "collect", "ion orbs in focus", 5, 10, 20),
				Objective(13, "hit", "good barriers in a row", 3, 5, 10),
			};
			// Each set pays a reward and names three objectives by id, each with a level. The
			// first set, for example, is objectives 2, 9 and 7, all at level 0, for 500.
			o.objectivesSets = new[]
			{
				Set(500, 2, 0, 9, 0, 7, 0),
				Set(1000, 1, 0, 11, 0, 4, 0),
				Set(1500, 0, 0, 3, 0, 10, 0),
				Set(2000, 2, 1, 1, 1, 13, 0),
			};
		}

		static Objective Objective(int id, string desc1, string desc2, params float[] goals) =>
			new Objective { id = id, desc1 = desc1, desc2 = desc2, goalValue = goals };

		/// <summary>
		/// The arguments are the reward followed by three (id, level) pairs, in that order.
		/// </summary>
		static ObjectivesSet Set(int reward, int id1, int lvl1, int id2, int lvl2, int id3, int lvl3) =>
			new ObjectivesSet { reward = reward, id1 = id1, lvl1 = lvl1, id2 = id2, lvl2 = lvl2, id3 = id3, lvl3 = lvl3 };

		/// <summary>
		/// Select's index overload makes each achievement's id its position in the goal list. Id 3,
		/// for example, is named "achievement 3" and has the single goal 100.
		/// </summary>
		public static AchievementsManager.Achievement[] Achievements() =>
			new float[] { 1000, 1500, 2000, 100, 500, 10, 5, 5, 1, 2, 3, 4, 1, 1, 10, 5 }
				.Select((goal, id) => new AchievementsManager.Achievement { id = id, name = "achievement " + id, goalValue = new[] { goal } }).ToArray();
	}
}
