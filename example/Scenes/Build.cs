// Helpers that build a scene's objects in code, as a scene file would hold them. Art is a blank placeholder.
using System.Linq;
using UnityEngine;

namespace Start
{
	static class Build
	{
		/// <summary>
		/// Sets the parent before the position, so x, y and z are an offset in the parent's space.
		/// With a null parent they are a world position.
		/// </summary>
		public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>
		/// A one-line wrapper over AddComponent, so the scene code can add a component and keep the
		/// returned reference in one expression.
		/// </summary>
		public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

		// A renderer with its own blank material.
		public static Renderer Look(GameObject go, params string[] colors)
		{
			// Each call makes a new material named after the object, so a colour set on one
			// object's material stays off the others. Each listed colour property starts white.
			var r = go.AddComponent<Renderer>();
			r.sharedMaterial = new Material(go.name);
			foreach (var c in colors) r.sharedMaterial.SetColor(c, Color.white);
			return r;
		}

		public static TextMesh Text(string name, Transform parent, string text, float x = 0, float y = 0)
		{
			var go = Obj(name, parent, x, y);
			Look(go);
			var t = go.AddComponent<TextMesh>();
			t.text = text;
			return t;
		}

		// A button with its collider, its caption (an object named as the button) and its listeners, in order.
		public static T Button<T>(string id, Transform parent, float x, float y, string caption, params Component[] listeners) where T : TriDeButton
		{
			// The button object is named id + " button", while its caption text object is named
			// just id. For example, id "start" gives "start button" holding a child "start".
			var go = Obj(id + " button", parent, x, y);
			Look(go);
			// The box collider is 3 wide, 1 high and 0.1 deep, the same for every button.
			go.AddComponent<BoxCollider>().size = new Vector3(3, 1, 0.1f);
			var b = go.AddComponent<T>();
			b.buttonID = id;
			// Only the listeners' transforms are kept, in argument order. Two components on one
			// object therefore appear as the same transform twice.
			b.listeners = listeners.Select(l => l.transform).ToArray();
			// With a null caption, no caption text is made and captionHolders is left unset.
			// Callers that pass null attach their own texts.
			if (caption != null)
			{
				b.caption = caption;
				b.captionHolders = new[] { Text(id, go.transform, caption) };
			}
			return b;
		}

		public static TriDeButton Button(string id, Transform parent, float x, float y, string caption, params Component[] listeners) =>
			Button<TriDeButton>(id, parent, x, y, caption, listeners);

		public static Animation Clips(GameObject go, float length, params string[] names)
		{
			// Reuses an Animation that is already there, so repeated calls on one object add all
			// their clips to a single component.
			var a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
			foreach (var n in names) a.AddClip(new AnimationClip { name = n, length = length }, n);
			return a;
		}

		public static PanelFader Fader(GameObject go, float speed, params Component[] fade)
		{
			var f = go.AddComponent<PanelFader>();
			f.fadeInSpeed = f.fadeOutSpeed = speed;
			// Each component in the list stands for its object's renderer, found with
			// GetComponent. Passing a TextMesh or a transform fades that object's renderer.
			f.objectsToFade = fade.Select(c => c.GetComponent<Renderer>()).ToArray();
			return f;
		}

		public static UIPanelAnimator Panel(GameObject go, float delay, params GameStates[] statesToAppear)
		{
			var p = go.AddComponent<UIPanelAnimator>();
			p.panelAppearingDamping = 15;
			p.panelAppearingDelay = delay;
			p.statesToAppear = statesToAppear;
			// The panel's out position lies 30 units below its place.
			p.outPosDelta = new Vector3(0, -30, 0);
			return p;
		}

		public static T Art<T>(string name) where T : Object, new() => new T { name = name };
		/// <summary>
		/// Makes count objects named name1 to nameN, spaced 0.5 apart from x. For example, count 5
		/// from x -2 puts them at -2, -1.5, -1, -0.5 and 0.
		/// </summary>
		public static Transform[] Row(string name, Transform parent, int count, float x, float y) =>
			Enumerable.Range(0, count).Select(i => { var go = Obj(name + (i + 1), parent, x + i * 0.5f, y); Look(go); return go.transform; }).ToArray();
	}
}
