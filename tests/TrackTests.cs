/*
 * Watches Mother spawning on the full race. It checks that pieces are blocked, reused and spawned
 * faster over time, and that a wave closes lanes after the watchout caption.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests
{
	/// <summary>
	/// Counts the living pieces among the instances of the type at that index.
	/// </summary>
	static int Alive(int type) => Race.Mother.GetBastardsInstances()[type].Cast<BastardBirthController>().Count(b => b.moveAlongTrack.isAlive);

	[Fact]
	public void MotherSpawnsAtChangingRatesBlocksAndReusesPieces()
	{
		using var play = Race.Start();
		Race.Craft.godModeOn = true;
		Assert.Equal("BackLeafBone", Race.Mother.path.Last().name);
		var types = Race.Mother.bastardsTypes;
		float barrierRate = types[0].GetMinCurrentSpawnRate();
		var first = (BastardBirthController)Race.Mother.GetBastardsInstances()[0][0];
		int before = Alive(0);
		// Steps one frame at a time, for at most 600 frames, until another barrier comes alive. By
		// then type 1 has been blocked.
		for (int i = 0; i < 600 && Alive(0) <= before; i++) play.Do("wait 0.0166667");
		Assert.True(types[1].GetMyBlockCounter() > 0);
		play.Do("wait 8");
		Assert.True(Alive(0) > 0 && Alive(1) > 0 && Alive(3) > 0);
		// The barriers' minimum spawn rate has dropped since the start.
		Assert.True(types[0].GetMinCurrentSpawnRate() < barrierRate);
		// Killed by the scythe, it can be revived at the track's start in the same frame.
		float z = first.transform.position.z;
		// Samples z every 0.1 seconds for up to 12 seconds, stopping at the first rise; the rise
		// is the jump back to the track's start.
		for (int i = 0; i < 120 && first.transform.position.z <= z; i++)
		{
			z = first.transform.position.z;
			play.Do("wait 0.1");
		}
		Assert.True(first.moveAlongTrack.isAlive && first.transform.position.z > z);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AchtungWavesCloseTwoLanesAfterTheWatchoutCaption()
	{
		using var play = Race.Start();
		Race.Craft.godModeOn = true;
		var types = Race.Mother.bastardsTypes;
		// Waits up to 40 seconds until every type is blocked; by then the watchout caption is
		// shown.
		for (int i = 0; i < 400 && types.Any(t => t.GetMyBlockCounter() <= 0); i++) play.Do("wait 0.1");
		var side = Play.Find<SideCaptionsController>();
		Assert.Equal(side.captions.First(c => c.id == "watchout").offset, side.leftRepresentant.sharedMaterials[1].mainTextureOffset.x);
		// The wave is every OneThirdBirthController and TripletBirthController piece in the scene.
		var wave = Engine.live.Select(g => g.GetComponent<BastardBirthController>()).Where(b => b is OneThirdBirthController || b is TripletBirthController).ToList();
		for (int i = 0; i < 100 && wave.Count(b => b.moveAlongTrack.isAlive) < 3; i++) play.Do("wait 0.1");
		var lanes = wave.Where(b => b.moveAlongTrack.isAlive).ToList();
		Assert.Equal(3, lanes.Count);
		// The three living wave pieces take three different lanes. Two of them are tagged
		// BigBaddie, and all types stay blocked.
		Assert.Equal(3, lanes.Select(b => b.moveAlongTrack.horizontalOffset).Distinct().Count());
		Assert.Equal(2, lanes.Count(b => b.tag == "BigBaddie"));
		Assert.True(types.All(t => t.GetMyBlockCounter() > 0));
	}
}
