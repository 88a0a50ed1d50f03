/*
 * Plays the main scene with the computer flag set and checks that the race's visuals follow the
 * game. It covers the blinking tap-to prompt, crack pieces and road emission after a shield hit,
 * and physics frozen by pause. It also checks the road scrolling, the dash trail, tint and flare,
 * the tilt and sparks at the right boundary, and the track's bending animation, which pause stops.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LookTests
{
	/// <summary>
	/// This is read as the shared material on every access, so emission and texture offset changes
	/// are seen between steps.
	/// </summary>
	static Material Road => GameObject.Find("Road").GetComponent<Renderer>().sharedMaterial;

	[Fact]
	public void TheRacesLookFollowsTheState()
	{
		using var play = new Play("MainScene", computer: true);
		var tapTo = GameObject.Find("TapToTXT").GetComponent<Renderer>().material;
		// The prompt's alpha is sampled twenty times, 0.1 s apart, and the distinct values are
		// counted. More than one value shows that the prompt changes over time.
		var alphas = Enumerable.Range(0, 20).Select(_ => { play.Do("wait 0.1"); return tapTo.color.a; }).Distinct().Count();
		Assert.True(alphas > 1);
		play.Do("tap loading_continue\ntap startgame_skip\nwait 1");
		Race.Calm();
		foreach (var crack in Engine.live.Select(g => g.GetComponent<DeadPieceController>()).Where(d => d)) crack.multiplyByGameSpeed = false;
		Race.Send("Barrier", 0);
		play.Do("wait 6.5");
		var cracks = Engine.live.Select(g => g.GetComponent<DeadPieceController>()).Where(d => d && d.gameObject.active).ToList();
		Assert.NotEmpty(cracks);
		Assert.True(cracks.All(c => c.rigidbody.force.magnitude > 0));
		Assert.True(Road.GetColor("_Emission") == new Color(0, 0.5f, 1));
		play.Do("tap pause\nwait 0.2");
		// While paused, every crack's rigidbody is frozen on all axes.
		Assert.True(cracks.All(c => c.rigidbody.constraints == RigidbodyConstraints.FreezeAll));
		play.Do("tap pause\nwait 0.5");
		// The offset and surface position are taken after resuming and compared half a second
		// later, so both must move while the race runs.
		float offset = Road.mainTextureOffset.y;
		var surface = GameObject.Find("TrackSurface").transform.position.z;
		play.Do("wait 0.5");
		Assert.NotEqual(offset, Road.mainTextureOffset.y);
		Assert.True(GameObject.Find("TrackSurface").transform.position.z > surface);
		var trail = GameObject.Find("NozzleLeft").GetComponent<TrailRenderer>();
		var dash = Play.Find<FXDashAnimator>().emitters[0].renderer.sharedMaterial;
		float flare = GameObject.Find("Flare").transform.localScale.x;
		// After key up the left nozzle trail takes the dash width, the dash emitter's tint becomes
		// visible, the road glows red and the flare's scale changes.
		play.Do("key up\nwait 0.5");
		Assert.Equal(Play.Find<NozzlesHandler>().dashParameters.startWidth, trail.startWidth);
		Assert.True(dash.GetColor("_TintColor").a > 0);
		Assert.True(Road.GetColor("_Emission").r > 0.05f);
		Assert.NotEqual(flare, GameObject.Find("Flare").transform.localScale.x);
		play.Do("key none\nwait 1\nkey right\nwait 1.5");
		// Holding right for 1.5 s tilts the 3D GUI past one degree and makes the right boundary
		// emit sparks.
		Assert.True(Play.Find<TriDeGuiAnimator>().transform.localEulerAngles.y > 1);
		Assert.True(GameObject.Find("RightBoundary sparks").GetComponent<ParticleEmitter>().emit);
		var bends = GameObject.Find("Track").GetComponent<Animation>();
		play.Do("key none");
		// This polls at most 200 times 0.1 s, twenty seconds of game time, for the track's bend
		// animation to start. Pause must then stop it.
		for (int i = 0; i < 200 && !bends.isPlaying; i++) play.Do("wait 0.1");
		Assert.True(bends.isPlaying);
		Assert.Contains("FPS: 60.00", play.Do("show"));
		play.Do("tap pause\nwait 0.2");
		Assert.False(bends.isPlaying);
	}
}
