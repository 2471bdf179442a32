// Stand-in of the Unity engine: the scene's objects, their messages in Unity's order, destruction and the frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		class PendingDestroy { public Object obj; public float time; }
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static string pendingLevel;
		// While a scene or a copy is being put together, Awake/OnEnable wait until it is whole.
		internal static int holdMessages;
		// While a prefab is being built, new objects are assets, not in the scene.
		internal static int buildingPrefab;

		internal static bool AddObject(GameObject go)
		{
			if (buildingPrefab > 0) return false;
			objects.Add(go);
			return true;
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>(objects.Count);
			foreach (GameObject go in objects)
				if (!go.destroyed) list.Add(go);
			return list;
		}

		static List<MonoBehaviour> Scripts(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components)
				if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Lifecycle(mb, "Awake");
			}
			if (mb.m_enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.enableCalled = true;
				Messages.Lifecycle(mb, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableCalled) return;
			mb.enableCalled = false;
			Messages.Lifecycle(mb, "OnDisable");
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && holdMessages == 0) AwakeAndEnable(mb);
		}

		// The object's hierarchy has become active: Awake and OnEnable, script by script.
		internal static void Activate(GameObject go)
		{
			if (holdMessages > 0) return;
			foreach (Transform t in new List<Transform>(go.transform.Hierarchy()))
				foreach (MonoBehaviour mb in Scripts(t.gameObject))
					AwakeAndEnable(mb);
		}

		// The object's hierarchy has become inactive: OnDisable, and its coroutines stop.
		internal static void Deactivate(GameObject go)
		{
			foreach (Transform t in new List<Transform>(go.transform.Hierarchy()))
				foreach (MonoBehaviour mb in Scripts(t.gameObject))
				{
					Disable(mb);
					Scheduler.StopAll(mb);
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || holdMessages > 0 || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (mb.m_enabled) AwakeAndEnable(mb);
			else Disable(mb);
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			PendingDestroy p = new PendingDestroy();
			p.obj = obj;
			p.time = Time.time + t;
			destroys.Add(p);
		}

		internal static void ProcessDestroys()
		{
			foreach (PendingDestroy p in destroys.ToArray())
			{
				if (p.time > Time.time) continue;
				destroys.Remove(p);
				if (!p.obj.destroyed) DestroyNow(p.obj);
			}
			objects.RemoveAll(go => go.destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) Deactivate(go);
				List<Transform> all = new List<Transform>(go.transform.Hierarchy());
				foreach (Transform t in all)
					foreach (MonoBehaviour mb in Scripts(t.gameObject))
						if (mb.awoken && !mb.destroyed) Messages.Lifecycle(mb, "OnDestroy");
				Transform parent = go.transform.m_parent;
				if (parent != null) parent.children.Remove(go.transform);
				go.transform.m_parent = null;
				foreach (Transform t in all)
				{
					foreach (Component c in t.gameObject.components)
					{
						if (c is MonoBehaviour) Scheduler.Forget((MonoBehaviour)c);
						c.destroyed = true;
					}
					t.gameObject.destroyed = true;
				}
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					Disable(mb);
					if (mb.awoken) Messages.Lifecycle(mb, "OnDestroy");
					Scheduler.Forget(mb);
				}
				comp.gameObject.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		// Each script that is awake, enabled and active gets Start once, before its first Update.
		static void RunStarts()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in Scripts(go))
				{
					if (mb.started || !mb.awoken || mb.destroyed || !mb.isActiveAndEnabled) continue;
					mb.started = true;
					Messages.Lifecycle(mb, "Start");
				}
			}
		}

		static void CallAll(string message)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour mb in Scripts(go))
						if (mb.started && mb.m_enabled && Messages.Has(mb, message)) list.Add(mb);
			foreach (MonoBehaviour mb in list)
				if (!mb.destroyed && mb.isActiveAndEnabled) Messages.Lifecycle(mb, message);
		}

		// One frame of Unity's loop: FixedUpdate steps, Start, Update, Invoke and coroutines, LateUpdate, OnGUI, end of frame.
		internal static void Frame(float dt)
		{
			Time.m_frameCount++;
			Time.m_unscaledDeltaTime = dt;
			Time.m_unscaledTime += dt;
			Time.m_deltaTime = dt * Time.m_timeScale;
			Time.m_time += Time.m_deltaTime;
			Input.NextFrame();

			while (Time.m_fixedTime + Time.m_fixedDeltaTime <= Time.m_time + 1E-06)
			{
				Time.m_fixedTime += Time.m_fixedDeltaTime;
				Scheduler.fixedStep++;
				Time.inFixedStep = true;
				try
				{
					RunStarts();
					CallAll("FixedUpdate");
					Scheduler.Resume(Scheduler.Phase.Fixed);
				}
				finally
				{
					Time.inFixedStep = false;
				}
			}

			RunStarts();
			CallAll("Update");
			Scheduler.RunInvokes();
			Scheduler.Resume(Scheduler.Phase.Update);
			CallAll("LateUpdate");
			ProcessDestroys();

			GUI.BeginPass();
			CallAll("OnGUI");
			GUI.EndPass();

			Scheduler.Resume(Scheduler.Phase.EndOfFrame);
			ProcessDestroys();

			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		// Unloads the scene's objects (except those kept by DontDestroyOnLoad) and builds the named scene.
		internal static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in SceneObjects())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			objects.RemoveAll(go => go.destroyed);
			int first = objects.Count;
			holdMessages++;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				holdMessages--;
			}
			Application.m_loadedLevelName = name;
			Application.m_loadedLevel = sceneOrder.IndexOf(name);
			Time.m_levelLoadTime = Time.m_time;
			List<GameObject> built = objects.GetRange(first, objects.Count - first);
			foreach (GameObject go in built)
				if (!go.destroyed && go.transform.parent == null) Activate(go);
		}

		// Destroys every object and forgets all state, as a fresh start of the player.
		// The application quits: OnApplicationQuit to every script of an active object, then every object is destroyed
		// (OnDisable, OnDestroy), as the player does on exit.
		internal static void Quit()
		{
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour mb in Scripts(go))
						if (mb.awoken && !mb.destroyed) Messages.Lifecycle(mb, "OnApplicationQuit");
			foreach (GameObject go in SceneObjects())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.RemoveAll(go => go.destroyed);
		}

		// The application goes to the background (paused) or comes back: OnApplicationPause to every script of an active object.
		internal static void Pause(bool paused)
		{
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy) Messages.Send(go, "OnApplicationPause", paused);
		}

		internal static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			destroys.Clear();
			scenes.Clear();
			sceneOrder.Clear();
			pendingLevel = null;
			holdMessages = 0;
			buildingPrefab = 0;
			Scheduler.Reset();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Random.Reseed(0);
			Application.m_loadedLevelName = "";
			Application.m_loadedLevel = -1;
		}
	}
}
