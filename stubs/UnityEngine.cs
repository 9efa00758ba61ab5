// Stand-in for the Unity engine, which can't run here. It holds only the members that the scripts,
// the example and the tests call, and follows Unity's rules as far as the scripts rely on them:
// simulated frames of 1/30 s, Start before the first Update, coroutines, scene loads at the end of
// the frame. What a player would see or hear is printed through Engine.Print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host: keeps the build list of scenes, loads one and runs one frame.</summary>
	public static class Engine
	{
		public static TextWriter Out = Console.Out;
		public static string[] BuildList = new string[0];
		public static Action<string> Builder;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static int FrameCount;
		public static int LoadedLevel;
		public static bool Quitting;
		public static KeyCode? KeyDown, KeyUp;
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<string> PendingLoads = new List<string>();
		internal static readonly Dictionary<string, object> Prefs = new Dictionary<string, object>();

		public static void Print(string line) { Out.WriteLine(line); }

		public static void Reset()
		{
			Objects.Clear();
			Coroutines.Clear();
			Prefs.Clear();
			FrameCount = 0;
			PendingLoads.Clear();
			Quitting = false;
			KeyDown = KeyUp = null;
		}

		public static void RequestLoad(string name)
		{
			if (Array.IndexOf(BuildList, name) < 0) { Print("error: scene " + name + " is not in the build list"); return; }
			PendingLoads.Add(name);
		}

		public static void LoadNow(string name)
		{
			Objects.Clear();
			Coroutines.Clear();
			PendingLoads.Remove(name);
			LoadedLevel = Array.IndexOf(BuildList, name);
			Print("scene: " + name);
			Builder(name);
		}

		public static List<MonoBehaviour> Behaviours(bool activeOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in Objects.ToArray())
				if (g.activeSelf || !activeOnly)
					foreach (Component c in g.Components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		/// <summary>Calls a method of the script by name, private or public, if it has one with these arguments.</summary>
		public static void Send(MonoBehaviour target, string method, params object[] args)
		{
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == method && m.GetParameters().Length == args.Length)
				{
					m.Invoke(target, args);
					return;
				}
		}

		/// <summary>One frame: new Starts, the player's input, Updates, due coroutines, then the pending loads, in the order asked.</summary>
		public static void Frame(Action input = null)
		{
			foreach (MonoBehaviour b in Behaviours(true))
				if (!b.started) { b.started = true; Send(b, "Start"); }
			if (input != null) input();
			foreach (MonoBehaviour b in Behaviours(true))
				if (b.started) Send(b, "Update");
			foreach (Coroutine c in Coroutines.ToArray())
				if (c.resumeFrame <= FrameCount) c.Step();
			FrameCount++;
			while (PendingLoads.Count > 0) LoadNow(PendingLoads[0]);
		}
	}

	public enum KeyCode { Escape, Home }
	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum Space { World, Self }

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		public string tag = "Untagged";
		public readonly List<Component> Components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			Components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in Components)
				if (c is T) return (T)c;
			return null;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			Engine.Coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public sealed class Coroutine
	{
		readonly IEnumerator routine;
		internal int resumeFrame;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		/// <summary>Runs to the next yield; WaitForSeconds resumes on the first frame at or after its end, anything else next frame.</summary>
		internal void Step()
		{
			if (!routine.MoveNext()) { Engine.Coroutines.Remove(this); return; }
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// Only WaitForSeconds delays more than one frame here: any other yield, a nested
			// Coroutine included, resumes on the next frame, whereas Unity waits for a nested
			// coroutine to finish.
			int frames = wait == null ? 1 : (int)Math.Ceiling(wait.seconds / Time.deltaTime - 1e-3);
			resumeFrame = Engine.FrameCount + Math.Max(1, frames);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public class Transform : Component
	{
		public Vector3 position;
		Vector3 euler;
		public Quaternion rotation { get { return new Quaternion { eulerAngles = euler }; } }

		/// <summary>
		/// Adds the angles to stored Euler angles, each wrapped into 0 to 360, and ignores
		/// relativeTo, where Unity composes the rotation as a quaternion in the given space.
		/// </summary>
		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			euler = new Vector3(Wrap(euler.x + x), Wrap(euler.y + y), Wrap(euler.z + z));
		}

		static float Wrap(float angle) { return ((angle % 360) + 360) % 360; }
	}

	public class Collider : Component { }

	public class AudioClip
	{
		public readonly string name;
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() { isPlaying = true; Engine.Print("audio: " + gameObject.name + " play"); }
		public void Pause() { isPlaying = false; Engine.Print("audio: " + gameObject.name + " pause"); }
		public void Stop() { isPlaying = false; Engine.Print("audio: " + gameObject.name + " stop"); }
		public void PlayOneShot(AudioClip clip) { Engine.Print("audio: " + clip.name); }
	}

	public static class PlayerPrefs
	{
		public static int GetInt(string key) { object v; return Engine.Prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { Engine.Prefs[key] = value; }
		public static string GetString(string key) { object v; return Engine.Prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { Engine.Prefs[key] = value; }
		public static bool HasKey(string key) { return Engine.Prefs.ContainsKey(key); }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.KeyDown == key; }
		public static bool GetKeyUp(KeyCode key) { return Engine.KeyUp == key; }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/30 s, where Unity gives the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30; } }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard error, where Unity writes to its console and log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get { return Engine.LoadedLevel; } }
		public static bool isLoadingLevel { get { return Engine.PendingLoads.Count > 0; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		/// <summary>
		/// Only prints the link, where Unity opens it in the browser or the matching app.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("url: " + url); }

		/// <summary>
		/// Prints, sends OnApplicationQuit to every script, active or not, and sets a flag but ends
		/// nothing, where a Unity player closes.
		/// </summary>
		public static void Quit()
		{
			Engine.Print("quit");
			foreach (MonoBehaviour b in Engine.Behaviours(false)) Engine.Send(b, "OnApplicationQuit");
			Engine.Quitting = true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Returns nothing, where Unity returns an AsyncOperation for tracking the load.
		/// </summary>
		public static void LoadSceneAsync(string sceneName) { Engine.RequestLoad(sceneName); }
	}
}

namespace UnityEngine.UI
{
	public class Button : Component { public bool interactable = true; }
	public class Text : Component { public string text = ""; }
	public class Slider : Component { public float value; public float maxValue = 1; }
	public class Toggle : Component { public bool isOn = true; }
}

namespace UnityEngine.Advertisements
{
	/// <summary>Stand-in for Unity Ads: no ad network is here, so no ad is ever ready.</summary>
	public static class Advertisement
	{
		public static bool IsReady() { return false; }
	}
}
