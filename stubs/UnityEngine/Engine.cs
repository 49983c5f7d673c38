// Stands in for the Unity engine, a host that is not rebuilt: the script base class, the services
// the scripts call, and the engine's frame loop, with only what the scripts and the player use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		public void Invoke(string methodName, float time)
		{
			FrameLoop.invokes.Add((this, methodName, Time.time + time));
		}
	}

	/// <summary>
	/// The engine's part: on the first frame Awake, then Start, of every script; each frame the due
	/// Invoke calls, then FixedUpdate, Update and OnGUI of every script, all called by name.
	/// </summary>
	public static class FrameLoop
	{
		public static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static int frames;

		/// <summary>
		/// Leaves the engine as a new start finds it: no scripts, no input, nothing recorded.
		/// </summary>
		public static void Reset()
		{
			scripts.Clear();
			invokes.Clear();
			frames = 0;
			Time.time = 0;
			Input.key = null;
			Input.touch = null;
			GUI.click = null;
			GUI.calls.Clear();
			AndroidJavaObject.calls.Clear();
			AudioListener.pause = false;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Application.hasQuit = false;
		}

		public static void Frame()
		{
			if (frames == 0)
			{
				Call("Awake");
				Call("Start");
			}
			// A 0.02 s step, counted in frames so that 10 s is exactly 500 frames.
			Time.time = ++frames / 50f;
			foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(due);
				due.target.GetType().GetMethod(due.method, Any).Invoke(due.target, null);
			}
			Call("FixedUpdate");
			Call("Update");
			GUI.calls.Clear();
			Call("OnGUI");
			Input.EndFrame();
		}

		public static void Call(string method, params object[] args)
		{
			foreach (var script in scripts)
			{
				script.GetType().GetMethod(method, Any)?.Invoke(script, args);
			}
		}

		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width;
		public static int height;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Application
	{
		public static bool hasQuit;

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			hasQuit = true;
		}

		/// <summary>
		/// There is no renderer: the name asked for is printed and nothing is written.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			Console.WriteLine("CaptureScreenshot " + filename);
		}
	}

	/// <summary>
	/// Ints kept in a plain key=value text file, written on each SetInt.
	/// </summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> stored = new SortedDictionary<string, int>();
		static string path;

		public static void Open(string file)
		{
			path = file;
			stored.Clear();
			foreach (var line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
			{
				var pair = line.Split('=');
				stored[pair[0]] = int.Parse(pair[1]);
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return stored.TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return stored.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			stored[key] = value;
			File.WriteAllLines(path, stored.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum KeyCode
	{
		Escape,
		K,
	}

	public enum TouchPhase
	{
		Began,
		Stationary,
		Ended,
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// One touch at most. The player sets the input of the next frame; a key, and a touch's Began or
	/// Ended phase, last that one frame.
	/// </summary>
	public static class Input
	{
		public static KeyCode? key;
		public static Touch? touch;

		public static int touchCount => touch == null ? 0 : 1;

		public static Touch GetTouch(int index)
		{
			return touch.Value;
		}

		public static bool GetKeyDown(KeyCode code)
		{
			return key == code;
		}

		public static bool GetKeyUp(string name)
		{
			return key?.ToString().ToLowerInvariant() == name;
		}

		internal static void EndFrame()
		{
			key = null;
			GUI.click = null;
			if (touch?.phase == TouchPhase.Ended)
			{
				touch = null;
			}
			else if (touch != null)
			{
				touch = new Touch { phase = TouchPhase.Stationary, position = touch.Value.position };
			}
		}
	}
}
