// The start: does the Unity engine's part as the host of the game's scripts. It registers the scenes, loads the first
// one (the start menu holding Main), runs the frame loop and turns typed commands into the player's taps and typing:
//   click TEXT             the IMGUI button with that text is pressed on the next frame
//   send OBJECT METHOD [ARG]  what an NGUI button does: SendMessage to that object (ARG: a number, an object's name or text)
//   type OBJECT TEXT       typing into that object's UIInput (or its UILabel), then return
//   tap X Y                a touch at that screen point, down then up
//   key KEY                a key pressed and let go (a KeyCode's name: Escape is the phone's back key)
//   drag X0 Y0 X1 Y1       a touch held from one screen point to another (moving a building, panning), then up
//   frames N               runs N frames
//   seconds S              runs frames for S seconds, at the frame rate of the clock (the server answers in real time)
//   show                   the active objects with their label texts, and the IMGUI buttons
//   quit                   the game ends: its scripts get OnApplicationQuit and the scene is unloaded
//   quit background        the game goes to the background and comes back, as a phone's home button: its scripts get
//                          OnApplicationPause(true), then OnApplicationPause(false)
// Commands come from standard input (a file can be piped in); the loop ends at quit or at the end of the input.
// Arguments: [data folder] [--login]; with --login the first scene is the Login scene, as the Android build starts.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Start(args);

		string line;
		while ((line = Console.ReadLine()) != null && !Host.QuitRequested)
		{
			if (!Run(line))
				break;
		}
		Host.Quit();
		return 0;
	}

	// The data folder set, the scenes registered and the first one loaded.
	public static void Start(string[] args)
	{
		string firstScene = Scenes.StartMenu;
		foreach (string arg in args)
		{
			if (arg == "--login")
				firstScene = Scenes.Login;
			else
				Host.SetDataPath(arg);
		}
		Scenes.RegisterAll();
		Host.LoadScene(firstScene);
		Host.RunFrames(1);
	}

	// One command; false for quit.
	public static bool Run(string line)
	{
		List<string> words = Split(line);
		if (words.Count == 0 || words[0].StartsWith("#"))
			return true;
		string rest = words.Count > 1 ? string.Join(" ", words.GetRange(1, words.Count - 1)) : string.Empty;
		switch (words[0])
		{
			case "click":
				Host.Click(ButtonText(rest));
				Host.RunFrames(1);
				break;
			case "send":
				if (words.Count < 3)
					goto default;
				GameObject target = GameObject.Find(words[1]);
				if (target == null)
					Console.WriteLine("No active object " + words[1]);
				else if (words.Count > 3)
					target.SendMessage(words[2], Argument(words[3]));
				else
					target.SendMessage(words[2]);
				Host.RunFrames(1);
				break;
			case "type":
				if (words.Count < 2)
					goto default;
				Type(words[1], words.Count > 2 ? string.Join(" ", words.GetRange(2, words.Count - 2)) : string.Empty);
				Host.RunFrames(1);
				break;
			case "tap":
				if (words.Count < 3)
					goto default;
				Host.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				Host.RunFrames(2);
				break;
			case "key":
				KeyCode key;
				if (words.Count < 2 || !Enum.TryParse(words[1], true, out key))
					goto default;
				Host.PressKey(key);
				Host.RunFrames(2);
				break;
			case "drag":
				if (words.Count < 5)
					goto default;
				Host.Drag(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture),
					float.Parse(words[3], CultureInfo.InvariantCulture), float.Parse(words[4], CultureInfo.InvariantCulture));
				Host.RunFrames(17);
				break;
			case "frames":
				Host.RunFrames(words.Count > 1 ? int.Parse(words[1]) : 1);
				break;
			case "seconds":
				RunRealSeconds(words.Count > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
				break;
			case "show":
				Show();
				break;
			case "quit":
				if (words.Count > 1 && words[1] == "background")
				{
					Host.Pause(true);
					Host.Pause(false);
					Host.RunFrames(1);
					break;
				}
				return false;
			default:
				Console.WriteLine("Commands: click TEXT | send OBJECT METHOD [ARG] | type OBJECT TEXT | tap X Y | key KEY | drag X0 Y0 X1 Y1 | frames N | seconds S | show | quit [background]");
				break;
		}
		return true;
	}

	// Frames paced by the clock, so that what other threads do (the network) keeps step with the game's time.
	public static void RunRealSeconds(float seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		int frames = Math.Max(1, (int)Math.Ceiling(seconds / Host.FrameTime - 1E-4));
		for (int i = 0; i < frames && !Host.QuitRequested; i++)
		{
			Host.RunFrames(1);
			double wait = (i + 1) * Host.FrameTime * 1000.0 - clock.Elapsed.TotalMilliseconds;
			if (wait > 0)
				System.Threading.Thread.Sleep((int)wait);
		}
	}

	// The text of the button drawn last frame that the typed text names: the same, or its start (line breaks as spaces).
	static string ButtonText(string typed)
	{
		foreach (string button in Host.GuiButtons())
			if (button == typed)
				return button;
		string key = Collapse(typed);
		foreach (string button in Host.GuiButtons())
			if (key.Length > 0 && Collapse(button).StartsWith(key, StringComparison.OrdinalIgnoreCase))
				return button;
		return typed;
	}

	static string Collapse(string text)
	{
		return string.Join(" ", text.Split(new char[] { ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries));
	}

	static void Type(string name, string text)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("No active object " + name);
			return;
		}
		UIInput input = target.GetComponent<UIInput>();
		if (input != null)
		{
			input.value = text;
			if (input.label != null)
				input.label.text = text;
			input.Submit();
			return;
		}
		UILabel label = target.GetComponentInChildren<UILabel>();
		if (label != null)
			label.text = text;
	}

	static object Argument(string word)
	{
		int number;
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			return number;
		float real;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
			return real;
		GameObject go = GameObject.Find(word);
		if (go != null)
			return go;
		return word;
	}

	static void Show()
	{
		Console.WriteLine("Scene " + Application.loadedLevelName + ":");
		foreach (GameObject go in Host.ActiveObjects())
		{
			StringBuilder path = new StringBuilder(go.name);
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				path.Insert(0, t.name + "/");
			UILabel label = go.GetComponent<UILabel>();
			Console.WriteLine("  " + path + (label != null ? "  \"" + label.text + "\"" : string.Empty));
		}
		List<string> buttons = Host.GuiButtons();
		if (buttons.Count > 0)
			Console.WriteLine("  buttons: " + string.Join(" | ", buttons.ConvertAll(b => "\"" + b.Replace("\n", "\\n") + "\"")));
	}

	// Words split at spaces; "double quotes" keep spaces.
	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = new StringBuilder();
		bool quoted = false, any = false;
		foreach (char c in line.Trim())
		{
			if (c == '"')
			{
				quoted = !quoted;
				any = true;
			}
			else if (c == ' ' && !quoted)
			{
				if (any)
					words.Add(word.ToString());
				word.Clear();
				any = false;
			}
			else
			{
				word.Append(c);
				any = true;
			}
		}
		if (any)
			words.Add(word.ToString());
		return words;
	}
}
