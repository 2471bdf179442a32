// Stand-in of the Unity engine: the host's side (not Unity's API), what the player program and the tests call to run the game.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		// Exceptions thrown by scripts (Unity logs them and goes on), since the last Reset.
		public static readonly List<Exception> Exceptions = new List<Exception>();

		// Registers the builder of a scene: it creates the scene's objects, adds their scripts and sets their fields; Awake comes after.
		public static void RegisterScene(string name, Action build)
		{
			if (!Engine.scenes.ContainsKey(name)) Engine.sceneOrder.Add(name);
			Engine.scenes[name] = build;
		}

		// Loads a registered scene now, as the engine does with the first scene.
		public static void LoadScene(string name) { Engine.LoadScene(name); }

		// Registers what Resources.Load(path) returns: objects made by the builder are assets (a prefab), not in the scene.
		public static void RegisterResource(string path, Func<Object> build) { Resources.builders[path] = build; }

		// The length of a frame: 1 / Application.targetFrameRate, or 1/30 s as on a phone.
		public static float FrameTime { get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f; } }

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1E-4)));
		}

		// The next OnGUI pass: the GUI.Button with this text returns true.
		public static void Click(string buttonText) { GUI.clicks.Enqueue(buttonText); }

		// The texts of the GUI buttons drawn in the last OnGUI pass.
		public static List<string> GuiButtons() { return new List<string>(GUI.drawn); }

		// A touch at a screen point (pixels, origin bottom left): down on the next frame, up on the one after.
		public static void Tap(float x, float y)
		{
			Vector2 point = new Vector2(x, y);
			Input.queued.Enqueue(new Input.Step { touch = true, point = point, phase = TouchPhase.Began });
			Input.queued.Enqueue(new Input.Step { touch = true, point = point, phase = TouchPhase.Ended });
		}

		// A touch held for half a second that moves from one screen point to another: down, moved each frame, up.
		public static void Drag(float x0, float y0, float x1, float y1)
		{
			int moves = 15;
			Input.queued.Enqueue(new Input.Step { touch = true, point = new Vector2(x0, y0), phase = TouchPhase.Began });
			for (int i = 1; i <= moves; i++)
			{
				Vector2 point = new Vector2(x0 + (x1 - x0) * i / moves, y0 + (y1 - y0) * i / moves);
				Input.queued.Enqueue(new Input.Step { touch = true, point = point, phase = TouchPhase.Moved });
			}
			Input.queued.Enqueue(new Input.Step { touch = true, point = new Vector2(x1, y1), phase = TouchPhase.Ended });
		}

		// A key pressed on the next frame and released on the one after.
		public static void PressKey(KeyCode key)
		{
			Input.queued.Enqueue(new Input.Step { key = key, keyDown = true });
			Input.queued.Enqueue(new Input.Step { key = key, keyDown = false });
		}

		// The active objects of the scene, parents before their children.
		public static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.transform.parent == null)
					foreach (Transform t in go.transform.Hierarchy())
						if (t.gameObject.activeInHierarchy) list.Add(t.gameObject);
			return list;
		}

		// Whether a script called Application.Quit.
		public static bool QuitRequested { get { return Application.quitRequested; } }

		// The application's end (the player quits): OnApplicationQuit to the scripts, then the scene is unloaded.
		public static void Quit() { Engine.Quit(); }

		// The application sent to the background (paused) or back to the front: the scripts get OnApplicationPause.
		public static void Pause(bool paused) { Engine.Pause(paused); }

		// The folder of Application.persistentDataPath and of the PlayerPrefs file.
		public static void SetDataPath(string folder)
		{
			Application.dataFolder = Path.GetFullPath(folder);
			PlayerPrefs.Reload();
		}

		// Destroys every object and forgets scenes, resources, time, input, prefs (their file too) and logged exceptions.
		public static void Reset()
		{
			Engine.Reset();
			Exceptions.Clear();
			Application.quitRequested = false;
			Application.targetFrameRate = -1;
		}
	}
}
