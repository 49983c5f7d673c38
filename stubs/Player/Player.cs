// The short player that does the Unity engine's part for these scripts, and no more: it builds the
// scene, runs frames through the engine stand-in and reads typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;

public static class Player
{
	public static GameGUI gameGUI;
	public static YoumiU3dDemo youmi;

	/// <summary>
	/// Builds the scene as the engine does: one GameGUI and one YoumiU3dDemo, GameGUI.obj1 set to it,
	/// each texture of GameGUI a blank placeholder named after its field, on a 1920 x 1080 screen.
	/// </summary>
	public static void Load(string prefsFile)
	{
		FrameLoop.Reset();
		PlayerPrefs.Open(prefsFile);
		Screen.width = 1920;
		Screen.height = 1080;
		youmi = new YoumiU3dDemo();
		gameGUI = new GameGUI { obj1 = youmi };
		foreach (var field in typeof(GameGUI).GetFields().Where(f => f.FieldType == typeof(Texture2D)))
		{
			field.SetValue(gameGUI, new Texture2D { name = field.Name });
		}
		FrameLoop.scripts.Add(gameGUI);
		FrameLoop.scripts.Add(youmi);
	}

	public static void Main(string[] args)
	{
		Load(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine((e.InnerException ?? e).Message);
			}
		}
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "frame":
				Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
				break;
			case "wait":
				Frames((int)Math.Round(float.Parse(words[1]) * 50));
				break;
			case "touch":
				Input.touch = new Touch { phase = TouchPhase.Began, position = Point(words) };
				break;
			case "release":
				Input.touch = Input.touch == null ? null : new Touch { phase = TouchPhase.Ended, position = Input.touch.Value.position };
				break;
			case "key":
				Input.key = Enum.Parse<KeyCode>(words[1], true);
				break;
			case "click":
				GUI.click = Point(words);
				break;
			case "pause":
			case "resume":
				FrameLoop.Call("OnApplicationPause", words[0] == "pause");
				break;
			case "gui":
				GUI.calls.ForEach(Console.WriteLine);
				break;
			case "call":
				Call(words[1].Split('.'), words.Skip(2).ToArray());
				break;
			case "state":
				Console.WriteLine($"Time.time {Time.time}, GameGUI.Vertical {GameGUI.Vertical}, GameGUI.gameStatus {GameGUI.gameStatus}, AudioListener.pause {AudioListener.pause}");
				foreach (var pref in PlayerPrefs.stored)
				{
					Console.WriteLine($"{pref.Key}={pref.Value}");
				}
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static void Frames(int count)
	{
		for (var n = 0; n < count && !Application.hasQuit; n++)
		{
			FrameLoop.Frame();
		}
	}

	static Vector2 Point(string[] words)
	{
		return new Vector2(float.Parse(words[1]), float.Parse(words[2]));
	}

	/// <summary>
	/// Calls a public method of GameGUI or YoumiU3dDemo, as a UI button or a gameplay script does.
	/// </summary>
	static void Call(string[] name, string[] args)
	{
		object script = name[0] == "GameGUI" ? gameGUI : name[0] == "YoumiU3dDemo" ? youmi : null;
		var method = script?.GetType().GetMethod(name[1]);
		if (method == null)
		{
			Console.WriteLine("unknown method: " + string.Join(".", name));
			return;
		}
		var values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray();
		method.Invoke(method.IsStatic ? null : script, values);
	}
}
