// Stands in for the Unity engine, which is not here: time, the application, the screen, saved
// settings, logging, random numbers and the immediate-mode GUI (which draws nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A frame lasts timeScale/60 s of game time, so timeScale 0 stops all that moves.
	/// </summary>
	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get { return timeScale / 60; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }

		/// <summary>
		/// The scene registered under name replaces this one at the next frame.
		/// </summary>
		public static void LoadLevel (string name)
		{
			Engine.pending = name;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	/// <summary>
	/// Save writes the ints to PlayerPrefs.txt in the working directory, read back when the
	/// program starts.
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		internal static readonly Dictionary<string, int> ints = File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]))
			: new Dictionary<string, int> ();

		public static bool HasKey (string key)
		{
			return ints.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return ints.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void Save ()
		{
			File.WriteAllLines (file, ints.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random ();

		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}

		/// <summary>
		/// max is left out.
		/// </summary>
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}
	}

	/// <summary>
	/// Rects are in GUI space: origin top-left, y down.
	/// </summary>
	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; }

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
		{
		}

		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			return Slide (position, value, leftValue, rightValue, true);
		}

		public static float VerticalSlider (Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
		{
			return Slide (position, value, topValue, bottomValue, false);
		}

		/// <summary>
		/// The value that the held mouse picks inside the rect, else the one given, kept between the
		/// two ends.
		/// </summary>
		static float Slide (Rect r, float value, float from, float to, bool horizontal)
		{
			Vector2 m = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (Input.GetMouseButton (0) && r.Contains (m))
				value = from + (horizontal ? (m.x - r.x) / r.width : (m.y - r.y) / r.height) * (to - from);
			return Mathf.Clamp (value, Math.Min (from, to), Math.Max (from, to));
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint)
		{
		}
	}
}
