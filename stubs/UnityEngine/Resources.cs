// Stand-in of the Unity engine: Resources; a path gives what the host registered for it, else a blank object of the asked type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Resources
	{
		internal static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			Func<Object> build;
			if (builders.TryGetValue(path, out build))
			{
				if (!loaded.TryGetValue(path, out asset) || asset == null)
				{
					Engine.buildingPrefab++;
					try
					{
						asset = build();
					}
					finally
					{
						Engine.buildingPrefab--;
					}
					loaded[path] = asset;
				}
				return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			}
			// An unregistered path gives a new blank object named after the path's last part,
			// whereas Unity returns null when no asset is at the path.
			Type type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
			if (type.IsAbstract || type.IsSubclassOf(typeof(Component))) return null;
			string key = type.FullName + ":" + path;
			if (loaded.TryGetValue(key, out asset) && asset != null) return asset;
			Engine.buildingPrefab++;
			try
			{
				asset = (Object)Activator.CreateInstance(type, true);
			}
			finally
			{
				Engine.buildingPrefab--;
			}
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			loaded[key] = asset;
			return asset;
		}

		internal static void Reset()
		{
			builders.Clear();
			loaded.Clear();
		}
	}
}
