// Stand-in for the rest of Unity's runtime (UnityEngine) that the game calls: time, input, screen,
// resources, sound, animation, logging, player preferences and scene loading. Sounds, logs and opened
// pages are printed one line each, so what is heard and opened can be read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>Replaces the scene at the end of the frame with the one registered under that name.</summary>
		public static void LoadLevel(string name) { Engine.nextScene = name; }
		public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
	}

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public class Camera : Component
	{
		public static Camera mainCamera { get { return Engine.Find<Camera>(); } }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + (clip == null ? "(none)" : clip.name)); }
		public void Play() { Console.WriteLine("music: " + (clip == null ? "(none)" : clip.name)); }
		public void Stop() { Console.WriteLine("music stops"); }
	}

	public static class Resources
	{
		/// <summary>A prefab the start registered, else a file under Resources/ beside the program.</summary>
		public static Object Load(string path)
		{
			if (Engine.Prefabs.TryGetValue(path, out var found)) return found;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string name = Path.GetFileName(path);
			switch (Path.GetExtension(file))
			{
				case ".wav": found = new AudioClip { name = name }; break;
				case ".prefab":
					var go = new GameObject(name);
					go.Leave();
					found = go;
					break;
				default: found = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
			}
			return Engine.Prefabs[path] = found;
		}
	}

	/// <summary>Plays a state; the start can give a state a clip length and events sent as messages.</summary>
	public class Animator : Component
	{
		readonly Dictionary<string, (float length, (float time, string method)[] events)> clips = new Dictionary<string, (float, (float, string)[])>();
		string state;
		float time;

		public void AddClip(string stateName, float length, params (float time, string method)[] events)
		{
			clips[stateName] = (length, events);
		}

		public void Play(string stateName)
		{
			if (stateName == state) return;
			state = stateName;
			time = 0;
		}

		internal void Advance(float dt)
		{
			if (state == null || !clips.TryGetValue(state, out var clip)) return;
			float from = time;
			time += dt;
			foreach (var e in clip.events)
				if (e.time > from && e.time <= time) gameObject.SendMessage(e.method);
			if (time >= clip.length) time -= clip.length;
		}
	}

	/// <summary>Values kept in a file, so progress lasts between runs. Setting FilePath reads it again.</summary>
	public static class PlayerPrefs
	{
		static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static string FilePath { get { return path; } set { path = value; values = null; } }

		static Dictionary<string, int> Values
		{
			get
			{
				return values ??= File.Exists(path)
					? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value)); }
	}
}
