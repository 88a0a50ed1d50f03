// Stand-in for UnityEngine's Animation (clips by name that advance with time and speed and stop at their length),
// physics (colliders with world bounds, a Rigidbody that only records forces, Physics.Raycast) and audio state.
// No real physics engine and no sound: the triggers and the clips are stepped by Engine for the host's frame loop.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;   // the scene gives each placeholder clip its length
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;

		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, length = clip.length };
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
		public bool isPlaying => states.Values.Any(s => s.playing);
		public bool IsPlaying(string name) => this[name]?.playing == true;

		public bool Play(string animation)
		{
			var state = this[animation];
			if (state == null) return false;
			foreach (var s in states.Values) if (s != state) Stop(s);
			state.playing = true;
			return true;
		}

		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public void Stop() { foreach (var s in states.Values) Stop(s); }

		static void Stop(AnimationState s)
		{
			s.playing = false;
			s.time = 0;
		}

		// A clip set to play when its scene loads.
		void Awake()
		{
			if (playAutomatically && clip) Play(clip.name);
		}

		internal void Advance(float deltaTime)
		{
			foreach (var s in states.Values.Where(s => s.playing).ToList())
			{
				s.time += deltaTime * s.speed;
				if (s.time >= s.length) Stop(s);
			}
		}

		internal override void OnCopied() =>
			states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, speed = p.Value.speed, time = p.Value.time, length = p.Value.length, playing = p.Value.playing });
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		protected static Vector3 Abs(Vector3 v) => new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z));
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				var s = Abs(transform.lossyScale);
				float d = 2 * radius * System.Math.Max(s.x, System.Math.Max(s.y, s.z));
				return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
			}
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public Vector3 force, torque;   // what was applied, for whoever reads it
		public void AddForce(Vector3 f) => force += f;
		public void AddTorque(Vector3 t) => torque += t;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Engine.Raycast(ray, out hitInfo);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}
