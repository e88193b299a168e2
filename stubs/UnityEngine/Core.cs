// Stand-in for the rest of the Unity engine API the scripts call: time, screen, input,
// application, PlayerPrefs (kept in a file in persistentDataPath), log, random, maths and value
// types, resources, assets, audio, animator, vibration and the yield instructions.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public static class Application
	{
		/// <summary>Set by the host or a test to the folder the player's data lives in.</summary>
		public static string persistentDataPath { get; set; }
		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Engine.Write("Open URL: " + url); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Write("Vibrate"); }
	}

	/// <summary>Kept as "KEY: value" lines in one file in persistentDataPath, so they survive a restart.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static void Load()
		{
			if (loadedFrom == Application.persistentDataPath) return;
			loadedFrom = Application.persistentDataPath;
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split(": ");
				values[parts[0]] = int.Parse(parts[1]);
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			Load();
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Load();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + ": " + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		/// <summary>The upper bound is excluded, as in Unity's integer Range.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Art is not shipped: sprites, textures, sounds and fonts are blank placeholders named after their path.</summary>
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class AudioClip : Object { }

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>
		/// A prefab the host registered; a TextAsset from the build output's Resources folder; any
		/// other asset a blank placeholder named after the last part of its path.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			if (type == typeof(GameObject)) return Engine.Prefab(path);
			if (type == typeof(TextAsset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
			}
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			return asset;
		}
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Engine.Write("Sound: " + (clip == null ? "none" : clip.name)); }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Component
	{
		string state;
		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
	}
}
