// Does Unity's part for the game's scripts: builds the loaded scene's objects in code (Scenes/), runs Unity's
// frame loop over them (one frame is 1/60 s of game time) and turns typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// Defaults when an argument is not given: a seed from the clock, so runs differ unless --seed
	/// is passed; a prefs file in the working directory; the phone scheme; and the main menu.
	/// </summary>
	public class Settings
	{
		public int seed = Environment.TickCount;
		public string prefs = "bttd-prefs.txt";
		public bool computer;   // ControlsManager.controlsMethod: the phone's (the player's scheme) or computer (keys)
		public string scene = "MainMenu";

		/// <summary>
		/// Reads the arguments as name-value pairs, and a later pair overrides an earlier one. A
		/// name with no value after it is switched on as the empty string and so reaches the error.
		/// For --seed 7 --scene, i is 2, 3 is not below 3, and the message names --scene. A
		/// --controls value other than computer means the phone.
		/// </summary>
		public static Settings Parse(string[] args)
		{
			var s = new Settings();
			for (int i = 0; i < args.Length; i += 2)
				switch (i + 1 < args.Length ? args[i] : "")
				{
					case "--seed": s.seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
					case "--prefs": s.prefs = args[i + 1]; break;
					case "--controls": s.computer = args[i + 1] == "computer"; break;
					case "--scene": s.scene = args[i + 1]; break;
					default: throw new ArgumentException("unknown setting or missing value: " + args[i]);
				}
			return s;
		}
	}

	// What a scene asks of the host: the components to wake first and last (Awake order, as the scene file set it).
	public class Scene
	{
		public Component[] first = new Component[0], last = new Component[0];
	}

	public class Game
	{
		public const float FrameTime = 1 / 60f;
		readonly Settings settings;
		readonly TextWriter output, errors;

		/// <summary>
		/// The engine's state lives in static classes, so each Game clears it first; a second Game
		/// in the same process starts as the first did. The invariant culture makes Number and Show
		/// use a dot for decimals. Prefs and the seed are set before Load, because the scene's
		/// Awake and OnEnable calls can read them.
		/// </summary>
		public Game(Settings settings, TextWriter output, TextWriter errors)
		{
			this.settings = settings;
			this.output = output;
			this.errors = errors;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Engine.Reset();
			Input.axes.Clear();
			Input.touches.Clear();
			Input.acceleration = Vector3.zero;
			Input.anyKeyDown = false;
			Time.timeScale = 1;
			Time.frameCount = 0;
			PlayerPrefs.Open(settings.prefs);
			UnityEngine.Random.seed = settings.seed;
			Load(settings.scene);
			Frame();   // the loaded scene's first frame, as Unity runs it at once
		}

		public void Load(string level)
		{
			// A bad name also clears pendingLevel, so Frame, which loads any pending level, does
			// not fail on it again every frame.
			if (level != "MainScene" && level != "MainMenu")
			{
				Engine.pendingLevel = null;
				throw new ArgumentException("unknown scene '" + level + "'");
			}
			Engine.Unload();
			Application.loadedLevelName = level;
			// While loading is set, components attached by Build are not woken. The finally clears
			// the flag even when Build throws.
			Engine.loading = true;
			Scene scene;
			try { scene = level == "MainScene" ? MainScene.Build(settings.computer) : MainMenu.Build(); }
			finally { Engine.loading = false; }
			// Waking order is the first list, then every other component of each live object, then
			// the last list. Engine.Awake skips a component already woken, so the middle pass does
			// not repeat the first list. ToList keeps that pass valid when an Awake creates
			// objects.
			foreach (var c in scene.first) Engine.Awake(c);
			foreach (var go in Engine.live.ToList())
				foreach (var c in go.GetComponents<Component>())
					if (!scene.last.Contains(c)) Engine.Awake(c);
			foreach (var c in scene.last) Engine.Awake(c);
		}

		public void Frame()
		{
			// At a timeScale of 0, deltaTime is 0, so Engine.time stands still and no Invoke comes
			// due, while Update still runs each frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.frameCount++;
			Engine.time += Time.deltaTime;
			Engine.CallAll("FixedUpdate");
			Engine.StepTriggers();
			Engine.StepInvokes();
			Engine.CallAll("Update");
			Engine.StepAnimations(Time.deltaTime);
			Engine.CallAll("LateUpdate");
			// Cleared just before OnGUI, so Show lists what the latest frame drew.
			GUI.drawn.Clear();
			Engine.CallAll("OnGUI");
			// A click and a key press last for one frame only.
			GUI.click = null;
			Input.anyKeyDown = false;
			// Ended touches are dropped and the rest become Stationary, so scripts see Began or
			// Moved for one frame.
			for (int i = Input.touches.Count - 1; i >= 0; i--)
				if (Input.touches[i].phase == TouchPhase.Ended) Input.touches.RemoveAt(i);
				else Input.touches[i] = new Touch { position = Input.touches[i].position, phase = TouchPhase.Stationary };
			// A level asked for during the frame loads at its end, and the next frame runs in the
			// new scene.
			if (Engine.pendingLevel != null) Load(Engine.pendingLevel);
		}

		public void Wait(float seconds)
		{
			// Rounds to whole frames: 0.5 s is 30 frames, 0.005 s is 0.3 and so none, and a
			// negative time runs none.
			for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--) Frame();
		}

		// One command; false on `quit`. A line the host cannot use is reported on standard error.
		public bool Command(string line)
		{
			// Null separators split on any whitespace and empty entries are dropped, so a blank
			// line does nothing.
			var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			try
			{
				switch (w[0])
				{
					case "quit": return false;
					case "wait": Wait(Number(w, 1)); break;
					case "show": Show(); break;
					// The three messages are sent within one frame, with no frame between press
					// and release.
					case "tap": Press(w, "OnMouseDown", "OnMouseUpAsButton", "OnMouseUp"); break;
					case "press": Press(w, "OnMouseDown"); break;
					case "release": Press(w, "OnMouseUpAsButton", "OnMouseUp"); break;
					case "key": Keys(w.Skip(1)); break;
					case "tilt": Input.acceleration = new Vector3(0, Number(w, 1), 0); break;
					case "touch": Touch(Number(w, 1), Number(w, 2)); break;
					case "untouch": Untouch(); break;
					// mousePosition counts y from the bottom and GUI counts it from the top, hence
					// Screen.height minus y. The frame lets OnGUI see the click before Frame
					// clears it.
					case "click":
						Input.mousePosition = new Vector3(Number(w, 1), Number(w, 2), 0);
						GUI.click = new Vector2(Number(w, 1), Screen.height - Number(w, 2));
						Frame();
						break;
					default: throw new ArgumentException("unknown command '" + w[0] + "'");
				}
			}
			catch (ArgumentException e)
			{
				errors.WriteLine("error: " + e.Message);
			}
			return true;
		}

		static float Number(string[] w, int i)
		{
			if (w.Length <= i || !float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var n))
				throw new ArgumentException("'" + w[0] + "' needs a number");
			return n;
		}

		// A click on the button's collider, as Unity sends it.
		public void Press(string[] w, params string[] messages)
		{
			if (w.Length < 2) throw new ArgumentException("'" + w[0] + "' needs a button ID");
			// Takes the first active object whose TriDeButton has that ID and an enabled collider.
			// The bool tests count a missing component as false.
			var button = Engine.live.Where(g => g.active).Select(g => g.GetComponent<TriDeButton>())
				.FirstOrDefault(b => b && b.buttonID == w[1] && b.collider && b.collider.enabled);
			if (!button) throw new ArgumentException("no active button '" + w[1] + "'");
			foreach (var m in messages) button.gameObject.SendMessage(m, SendMessageOptions.DontRequireReceiver);
		}

		static void Keys(IEnumerable<string> keys)
		{
			float h = 0, v = 0;
			// When keys conflict the later one wins: left right gives h = 1, and none leaves both
			// axes at 0.
			foreach (var k in keys)
				switch (k)
				{
					case "left": h = -1; break;
					case "right": h = 1; break;
					case "up": v = 1; break;
					case "down": v = -1; break;
					case "none": break;
					default: throw new ArgumentException("unknown key '" + k + "'");
				}
			// True only when an axis takes a new nonzero value: key left twice gives true, then
			// false.
			Input.anyKeyDown = (h != 0 && h != Input.GetAxis("Horizontal")) || (v != 0 && v != Input.GetAxis("Vertical"));
			Input.axes["Horizontal"] = h;
			Input.axes["Vertical"] = v;
		}

		static void Touch(float x, float y)
		{
			// Only one touch is kept, at index 0. The first touch begins and counts as a key
			// press, and a later one moves it.
			var began = Input.touches.Count == 0;
			if (began) Input.touches.Add(new Touch());
			Input.touches[0] = new Touch { position = new Vector2(x, y), phase = began ? TouchPhase.Began : TouchPhase.Moved };
			Input.anyKeyDown |= began;
		}

		static void Untouch()
		{
			// Marks the touch Ended; Frame removes it after one frame, so scripts see the end
			// once.
			if (Input.touches.Count > 0) Input.touches[0] = new Touch { position = Input.touches[0].position, phase = TouchPhase.Ended };
		}

		// What the screen shows: the scene, the text on each active object, what OnGUI drew.
		public void Show()
		{
			output.WriteLine("scene " + Application.loadedLevelName);
			foreach (var go in Engine.live.Where(g => g.active).ToList())
			{
				// TextMesh text is preferred over GUIText. An object with no text, or with a
				// disabled Renderer, is left out, while an object without a Renderer is listed.
				var text = go.GetComponent<TextMesh>()?.text ?? go.GetComponent<GUIText>()?.text;
				if (string.IsNullOrEmpty(text) || go.GetComponent<Renderer>() is Renderer r && !r.enabled) continue;
				output.WriteLine("  " + go.name + ": " + text.Replace("\n", " "));
			}
			foreach (var d in GUI.drawn) output.WriteLine("  gui " + d);
		}
	}
}
