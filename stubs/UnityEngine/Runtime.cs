// Stand-in for UnityEngine's runtime services: Time, Input, Screen, Application, PlayerPrefs, Debug and the
// attributes and enums the scripts name. The host sets the time and the input; PlayerPrefs live in a plain file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; set; }   // already scaled by timeScale
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; set; }
		public static bool anyKeyDown { get; set; }
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		/// <summary>
		/// Gives the same value as GetAxis, since neither applies smoothing here; in Unity only
		/// GetAxisRaw skips smoothing.
		/// </summary>
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 960 by 640 screen, unlike Unity, which reports the current resolution.
		/// </summary>
		public static int width => 960;
		public static int height => 640;
	}

	public static class Application
	{
		public static string loadedLevelName { get; set; } = "";
		public static readonly List<string> openedURLs = new List<string>();
		public static void LoadLevel(string name) => Engine.pendingLevel = name;

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Console.WriteLine("[Application] OpenURL " + url);
		}
	}

	// Kept in a plain file, one "int|float key value" a line, written at each change so that a second run carries on.
	public static class PlayerPrefs
	{
		static string file;
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public static void Open(string path)
		{
			file = path;
			ints.Clear();
			floats.Clear();
			if (!File.Exists(path)) return;
			foreach (var parts in File.ReadAllLines(path).Select(l => l.Split(' ')).Where(p => p.Length == 3))
				if (parts[0] == "int") ints[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else floats[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
		}

		public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
		public static float GetFloat(string key) => floats.TryGetValue(key, out var v) ? v : 0;

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			floats[key] = value;
			Save();
		}

		static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, ints.Select(p => "int " + p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture))
				.Concat(floats.Select(p => "float " + p.Key + " " + p.Value.ToString("R", CultureInfo.InvariantCulture))));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message.ToString());
		public static void LogWarning(object message) => Engine.Print(message.ToString());
		public static void LogError(object message) => Engine.Report(message.ToString());
	}

	public enum SendMessageOptions { DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The argument is ignored and AddComponent here adds nothing more; in Unity the named
		/// component is added along with the script.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
