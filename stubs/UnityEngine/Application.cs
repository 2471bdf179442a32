// Stand-in of the Unity engine: Application, with the scenes the host registered and a data folder.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public sealed class Application
	{
		internal static string m_loadedLevelName = "";
		internal static int m_loadedLevel = -1;
		internal static string dataFolder;
		internal static bool quitRequested;

		public static RuntimePlatform platform
		{
			get
			{
				// Reports only the host's desktop system, never Android or IPhonePlayer, unlike
				// Unity, which gives the platform the player runs on.
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;

		// The data folder: the host's choice, else $UNITY_PERSISTENT_DATA_PATH, else a folder under the temp dir.
		public static string persistentDataPath
		{
			get
			{
				if (dataFolder == null)
				{
					dataFolder = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(dataFolder)) dataFolder = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
				}
				Directory.CreateDirectory(dataFolder);
				return dataFolder;
			}
		}

		public static string loadedLevelName { get { return m_loadedLevelName; } }
		public static int loadedLevel { get { return m_loadedLevel; } }
		public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }

		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name)
		{
			if (!Engine.scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingLevel = name;
		}
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.sceneOrder.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingLevel = Engine.sceneOrder[index];
		}

		/// <summary>
		/// Only logs the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { quitRequested = true; }
	}
}
