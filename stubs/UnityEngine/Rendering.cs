// Stand-in for what UnityEngine's renderer would read: Renderer, Material, TextMesh, MeshFilter, Mesh, textures,
// GUIText, TrailRenderer, ParticleEmitter, Camera (one plain orthographic projection), GUI (records what OnGUI draws;
// a Button answers the host's click), Gizmos (draws nothing). Nothing is drawn: the state is kept for the host's `show`.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => scales.TryGetValue("_MainTex", out var s) ? s : new Vector2(1, 1); set => scales["_MainTex"] = value; }
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out var o) ? o : new Vector2(0, 0);
		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
		public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
		/// <summary>
		/// Answers true only for properties already set on this material or copied into it, never
		/// for a scale set alone; Unity answers from the shader instead.
		/// </summary>
		public bool HasProperty(string propertyName) =>
			colors.ContainsKey(propertyName) || offsets.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[1];
		bool instanced;

		public Material sharedMaterial
		{
			get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
			set { sharedMaterials[0] = value; instanced = false; }
		}

		// As in Unity, the first use of `material` gives this renderer its own copy.
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null) sharedMaterials[0] = new Material(sharedMaterials[0]);
				instanced = true;
				return sharedMaterial;
			}
			set { sharedMaterials[0] = value; instanced = true; }
		}

		internal override void OnCopied() => instanced = false;
	}

	public class TrailRenderer : Renderer
	{
		public float time, startWidth, endWidth;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
		public float characterSize = 1;
	}

	public class GUIText : Component
	{
		public string text = "";
	}

	public class Mesh : Object { }
	public class MeshFilter : Component { public Mesh mesh; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Cubemap : Texture { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Camera : Behaviour
	{
		const float pixelsPerUnit = 32;

		public static Camera main
		{
			get
			{
				foreach (var go in Engine.live)
					if (go.activeSelf && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		/// <summary>
		/// One fixed projection at 32 pixels per unit around the camera's position, with its
		/// rotation and settings ignored and z passed through; Unity projects through the camera's
		/// own view and projection.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var d = p - transform.position;
			return new Vector3(d.x * pixelsPerUnit + pixelWidth / 2f, d.y * pixelsPerUnit + pixelHeight / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			transform.position + new Vector3((p.x - pixelWidth / 2f) / pixelsPerUnit, (p.y - pixelHeight / 2f) / pixelsPerUnit, p.z);

		/// <summary>
		/// The ray always points along world forward, whichever way the camera faces, unlike Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
	}

	public class GUIStyle { public TextAnchor alignment; }
	public class GUISkin : Object { public GUIStyle box = new GUIStyle(); }

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current;
		static Vector2 origin;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();

		public static Vector2? click;                                   // the host's click of this frame, in GUI space
		public static readonly List<string> drawn = new List<string>();  // what OnGUI drew this frame

		public static GUISkin skin { get => current ?? defaultSkin; set => current = value; }

		public static void BeginGroup(Rect position)
		{
			groups.Push(origin);
			origin = new Vector2(origin.x + position.x, origin.y + position.y);
		}

		public static void EndGroup() => origin = groups.Pop();

		public static void Box(Rect position, string text) => Draw("box", position, text);
		public static void Box(Rect position, Texture image) => Draw("box", position, image ? image.name : "");

		public static bool Button(Rect position, string text)
		{
			var r = Draw("button", position, text);
			if (click == null || !r.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		// Recorded with its centre in screen pixels (origin bottom left, as Input's), so that `click` can reach it.
		static Rect Draw(string kind, Rect position, string text)
		{
			var r = new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height);
			drawn.Add(kind + " \"" + text + "\" at " + (int)(r.x + r.width / 2) + " " + (int)(Screen.height - r.y - r.height / 2));
			return r;
		}
	}

	public static class Gizmos
	{
		/// <summary>
		/// Empty body, so nothing is drawn, where Unity shows the icon in the Scene view.
		/// </summary>
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
