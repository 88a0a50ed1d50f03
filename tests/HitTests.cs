/*
 * Races a craft against single track objects sent one at a time and checks what each does to
 * points, shields, energy and the race stats: hits, dash smashes, near misses and pickups. Each
 * test starts with Race.Start inside a using, so disposing the Play also fails the test if any
 * game script logged an error. Race.Calm is called before anything is sent. The waits of six to
 * seven seconds give a sent object time to reach the craft before its effect is read.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HitTests
{
	[Fact]
	public void GoodBarriersAndOrbsScoreAndAnOrbGivesEnergyAndAKion()
	{
		using var play = Race.Start();
		Race.Calm();
		// The energy is read only after one dash. The orb's gain is then checked against that
		// reading rather than against the starting value.
		play.Do("press dash\nwait 1\nrelease dash\nwait 1");
		var energy = Play.Find<SpecialStatesManager>().GetEnergy();
		Race.Send("GoodBarrier", 0);
		Assert.Contains("floating text(Clone): +100", play.Do("wait 6.5\nshow"));
		Assert.Equal(100, Race.Game.GetPoints());
		var orb = Race.Send("Orb", 0);
		play.Do("wait 7");
		Assert.Equal(200, Race.Game.GetPoints());
		// The comparison uses three decimal places. One orb adds 0.25 energy to the reading taken
		// before it was sent.
		Assert.Equal(energy + 0.25f, Play.Find<SpecialStatesManager>().GetEnergy(), 3);
		Assert.Equal(1, Race.Stats.GetEnergyCells());
		Assert.Equal(1, Race.Stats.GetCreditsForOrbs());
		Assert.Equal(1, Race.Game.statsManager.overallStats.GetMyCredits());
		// Points went from 100 to 200, so an orb scores 100 like the good barrier, and the
		// collected orb is no longer alive on the track.
		Assert.False(orb.moveAlongTrack.isAlive);
		Race.Send("Orb", 0);
		// The second orb is collected while slomo is held for a second. That raises the
		// energy-cell count to 2 and also counts one cell toward the focus-max stat.
		play.Do("wait 5.5\npress slomo\nwait 1\nrelease slomo");
		Assert.Equal(2, Race.Stats.GetEnergyCells());
		Assert.Equal(1, Race.Stats.GetEnergyCellsFocusMax());
	}

	[Fact]
	public void ABarrierCostsAShieldFlashesTheDamageAndGivesHalfASecondOfInvincibility()
	{
		using var play = Race.Start();
		Race.Calm();
		// Two barriers are sent 0.2 s apart, yet life drops by only one (3 to 2) while both count
		// as evil barriers. The half second of invincibility after the first hit absorbs the
		// second.
		Race.Send("Barrier", 0);
		play.Do("wait 0.2");
		Race.Send("Barrier", 0);
		play.Do("wait 6");
		var damage = Play.Find<DamagePanelController>();
		Assert.Equal(2, Race.Game.GetLife());
		Assert.True(damage.damageMaterial.color.a > 0);
		Assert.True(damage.damageLeft.gameObject.active);
		Assert.Equal(2, Race.Stats.GetEvilBarriers());
		// After one more second that window is over, so the third barrier costs a shield again,
		// leaving 1 while the state stays standard.
		play.Do("wait 1");
		Race.Send("Barrier", 0);
		play.Do("wait 7");
		Assert.Equal(1, Race.Game.GetLife());
		Assert.Equal("standard", Play.State);
	}

	[Fact]
	public void InDashABarrierIsSmashedForPoints()
	{
		using var play = Race.Start();
		Race.Calm();
		Race.Send("Barrier", 0);
		// Dash is pressed 4.5 s after the barrier is sent, so it is active when the barrier
		// arrives. No shield is lost and the smash scores 100.
		play.Do("wait 4.5\npress dash\nwait 1");
		Assert.Equal("dash", Play.State);
		Assert.Equal(3, Race.Game.GetLife());
		Assert.Equal(100, Race.Game.GetPoints());
		Assert.Equal(1, Race.Stats.GetBarriersInDash());
	}

	[Fact]
	public void ThreeHealthGoodiesGiveAShieldBack()
	{
		using var play = Race.Start();
		Race.Calm();
		Race.Send("Barrier", 0);
		play.Do("wait 7");
		Assert.Equal(2, Race.Game.GetLife());
		// Two health goodies are not enough, and life stays at 2 after them. The third, sent
		// below, brings a shield back and counts one craft repair.
		for (int i = 0; i < 2; i++)
		{
			Race.Send("Health", 0);
			play.Do("wait 0.5");
		}
		play.Do("wait 6");
		Assert.Equal(2, Race.Game.GetLife());
		Race.Send("Health", 0);
		Assert.Contains("floating text(Clone): Shields up!", play.Do("wait 6.5\nshow"));
		Assert.Equal(3, Race.Game.GetLife());
		Assert.Equal(1, Race.Game.statsManager.overallStats.GetCraftRepairs());
	}

	[Fact]
	public void PassingCloseToABarrierGivesTheNearMissBonus()
	{
		using var play = Race.Start();
		Race.Calm();
		// The barrier is sent in lane 1 instead of lane 0. It passes without a hit, so all three
		// shields stay while the +200 near-miss bonus is paid.
		Race.Send("Barrier", 1);
		Assert.Contains("floating text(Clone): close! +200", play.Do("wait 6.3\nshow"));
		Assert.Equal(200, Race.Game.GetPoints());
		Assert.Equal(1, Race.Stats.GetNearMissCount());
		Assert.Equal(3, Race.Game.GetLife());
	}

	[Fact]
	public void TheMagnetPullsOrbsInFromTheNextLane()
	{
		// The prefs put upgrade2 at level 4. With that, the magnet enables MagnetMovement on an
		// orb one lane away before it passes, and the orb is counted as a cell.
		using var play = Race.Start(prefs: "int upgradesSaved 1\nint upgrade2CurLevel 4\n");
		Race.Calm();
		var orb = Race.Send("Orb", 1);
		play.Do("wait 5.8");
		Assert.True(orb.GetComponent<MagnetMovement>().enabled);
		play.Do("wait 1");
		Assert.Equal(1, Race.Stats.GetEnergyCells());
		Race.Send("Orb", 1);
		play.Do("wait 7");
		Assert.Equal(2, Race.Stats.GetEnergyCells());
	}
}
