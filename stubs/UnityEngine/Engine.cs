// Not Unity API: the stand-in's engine room. It keeps what Unity keeps for its frame loop (the live objects,
// trigger overlaps, playing clips, Invoke'd calls, a pending level load) and calls the scripts' messages by name,
// the most derived method winning. The frame loop itself is the host's (example/). A script's exception, as
// Debug's lines, goes to standard error once for each distinct text, so that a frame loop does not flood it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> live = new List<GameObject>();
		public static readonly List<string> errors = new List<string>();
		public static bool loading;          // while the host builds a scene, nothing is woken yet
		public static string pendingLevel;   // set by Application.LoadLevel
		public static float time;            // game time, scaled, for Invoke

		static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static Dictionary<(int, int), (Collider, Collider)> overlaps = new Dictionary<(int, int), (Collider, Collider)>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
		static readonly HashSet<string> printed = new HashSet<string>();

		// Messages ----------------------------------------------------------------------------------------------

		static MethodInfo Receiver(Type type, string name, Type argType)
		{
			if (methods.TryGetValue((type, name, argType), out var found)) return found;
			for (var t = type; found == null && t != typeof(Component); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					var ps = m.GetParameters();
					if (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType)) { found = m; break; }
					if (ps.Length == 0) found = m;
				}
			return methods[(type, name, argType)] = found;
		}

		// Calls the message on this component, when it has such a method.
		internal static void Send(Component c, string name, object arg = null, bool hasArg = false)
		{
			var m = Receiver(c.GetType(), name, hasArg ? arg?.GetType() ?? typeof(object) : null);
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Report(c.GetType().Name + "." + name + ": " + e.InnerException); }
		}

		// The game sends every message with DontRequireReceiver.
		internal static void SendToObject(GameObject go, string name, object arg, bool hasArg)
		{
			if (!go || !go.activeSelf) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Send(c, name, arg, hasArg);
		}

		// A script's exception does not stop the game, as in Unity: it is printed once and kept for the tests.
		public static void Report(string error)
		{
			errors.Add(error);
			Print(error);
		}

		internal static void Print(string line)
		{
			if (printed.Add(line)) Console.Error.WriteLine(line);
		}

		// The frame loop's calls: the message on every enabled behaviour of an active object, Start first.
		public static void CallAll(string message)
		{
			foreach (var go in live.ToArray())
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour b && b.enabled && b.awoken && !b.destroyed && go.activeSelf)
					{
						if (!b.started && message != "OnGUI")
						{
							b.started = true;
							Send(b, "Start");
							if (!b.enabled || !go.activeSelf) continue;
						}
						Send(b, message);
					}
		}

		// Activation ---------------------------------------------------------------------------------------------

		static bool Asleep(GameObject go) => loading || go.prefab || go.destroyed;

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf == value) return;
			go.activeSelf = value;
			if (Asleep(go)) return;
			foreach (var c in go.components.ToArray())
			{
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (value && go.activeSelf) Wake(b);
				else if (!value && b.awoken && b.enabled) Send(b, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (Asleep(b.gameObject) || !b.awoken || !b.gameObject.activeSelf) return;
			Send(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeSelf && !b.destroyed) Send(b, "OnEnable");
		}

		// The host wakes a loaded scene's components in the order it chooses: Awake, then OnEnable.
		public static void Awake(Component c)
		{
			if (c is Behaviour b && !b.awoken && !Asleep(c.gameObject) && c.gameObject.activeSelf) Wake(b);
		}

		internal static Component Attach(GameObject go, Component c)
		{
			Serialized(c, 0);
			c.gameObject = go;
			go.components.Add(c);
			if (!Asleep(go) && go.activeSelf) Awake(c);
			return c;
		}

		// As Unity's serialization does for a new script: its public arrays are empty, its strings "", and its
		// serializable classes made.
		static void Serialized(object o, int depth)
		{
			for (var t = o.GetType(); t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					var ft = f.FieldType;
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(o) != null) continue;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (depth < 4 && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.Assembly == t.Assembly && !typeof(Object).IsAssignableFrom(ft)
						&& ft.GetConstructor(Type.EmptyTypes) != null)
					{
						var value = Activator.CreateInstance(ft);
						Serialized(value, depth + 1);
						f.SetValue(o, value);
					}
				}
		}

		// Prefabs: objects that the scene holds as templates; they are not live until copied.
		public static void MakePrefab(GameObject go)
		{
			foreach (var g in Tree(go))
			{
				g.prefab = true;
				live.Remove(g);
			}
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (var child in go.transform.children.ToArray())
				foreach (var g in Tree(child.gameObject)) yield return g;
		}

		// Instantiate: a deep copy whose references into the copied hierarchy point at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			var root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copy = Copy(root, map);
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList()) Remap(c, map);
			copy.name = root.name + "(Clone)";
			if (position != null)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			if (!loading)
				foreach (var g in Tree(copy).ToList())
					foreach (var c in g.components.ToArray()) Awake(c);
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			g.activeSelf = source.activeSelf;
			var t = g.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source] = g;
			map[source.transform] = t;
			foreach (var c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)c.CopyFields();
				copy.gameObject = g;
				if (copy is Behaviour b) b.awoken = b.started = false;
				copy.OnCopied();
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children) Copy(child.gameObject, map).transform.SetParent(t);
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
				}
		}

		internal static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.SetParent(null);
				foreach (var g in Tree(go).ToList())
				{
					g.destroyed = true;
					live.Remove(g);
					foreach (var c in g.components) c.destroyed = true;
				}
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else if (obj) obj.destroyed = true;
		}

		internal static void KeepOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			while (go && go.transform.parent) go = go.transform.parent.gameObject;
			if (go) go.keepOnLoad = true;
		}

		// A level load: everything goes but what was kept with DontDestroyOnLoad.
		public static void Unload()
		{
			foreach (var go in live.Where(g => !g.transform.parent && !g.keepOnLoad).ToList()) Destroy(go);
			invokes.RemoveAll(i => !i.target);
			pendingLevel = null;
		}

		// A new game (a test's own): nothing survives.
		public static void Reset()
		{
			foreach (var go in live.Where(g => !g.transform.parent).ToList()) Destroy(go);
			live.Clear();
			invokes.Clear();
			overlaps.Clear();
			errors.Clear();
			printed.Clear();
			pendingLevel = null;
			time = 0;
		}

		// Invoke ---------------------------------------------------------------------------------------------------

		internal static void AddInvoke(MonoBehaviour target, string method, float delay) => invokes.Add((target, method, time + delay));

		public static void StepInvokes()
		{
			foreach (var due in invokes.Where(i => i.at <= time).ToList())
			{
				invokes.Remove(due);
				if (due.target) Send(due.target, due.method);
			}
		}

		// Clips -----------------------------------------------------------------------------------------------------

		public static void StepAnimations(float deltaTime)
		{
			foreach (var go in live.ToArray())
				if (go.activeSelf)
					foreach (var c in go.components)
						if (c is Animation a && a.enabled) a.Advance(deltaTime);
		}

		// Triggers: OnTriggerEnter and OnTriggerExit when two enabled colliders on active objects start or stop overlapping.
		static IEnumerable<Collider> Colliders() =>
			live.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed);

		static bool Touchable(Collider c) => c && c.enabled && c.gameObject.activeSelf;

		public static void StepTriggers()
		{
			var all = Colliders().Select(c => (c, b: c.bounds)).ToList();
			var now = new Dictionary<(int, int), (Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					var (a, b) = (all[i].c, all[j].c);
					if (a.gameObject == b.gameObject || !all[i].b.Intersects(all[j].b)) continue;
					var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
					now[key] = (a, b);
					if (overlaps.ContainsKey(key) || !Touchable(a) || !Touchable(b)) continue;
					SendToObject(a.gameObject, "OnTriggerEnter", b, true);
					if (Touchable(a) && Touchable(b)) SendToObject(b.gameObject, "OnTriggerEnter", a, true);
				}
			foreach (var pair in overlaps)
				if (!now.ContainsKey(pair.Key) && Touchable(pair.Value.Item1) && Touchable(pair.Value.Item2))
				{
					SendToObject(pair.Value.Item1.gameObject, "OnTriggerExit", pair.Value.Item2, true);
					SendToObject(pair.Value.Item2.gameObject, "OnTriggerExit", pair.Value.Item1, true);
				}
			overlaps = now;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float best = float.MaxValue;
			foreach (var c in Colliders())
			{
				var b = c.bounds;
				float near = 0, far = float.MaxValue;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(b.min, axis), hi = Axis(b.max, axis);
					if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss || near >= best) continue;
				best = near;
				hit = new RaycastHit { collider = c, transform = c.transform, distance = near, point = ray.origin + ray.direction * near };
			}
			return best < float.MaxValue;
		}

		static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
	}
}
