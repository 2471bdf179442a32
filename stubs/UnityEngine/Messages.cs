// Stand-in of the Unity engine: finding and calling script methods by name, as Unity's messages do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> noArgs = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// The method with that name and no parameters, public or not, declared on the type or a base type.
		internal static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!noArgs.TryGetValue(type, out byName)) noArgs[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition) { found = m; break; }
			byName[name] = found;
			return found;
		}

		// The method with that name taking the value (or no parameters).
		static MethodInfo Find(Type type, string name, object value)
		{
			if (value != null)
				for (Type t = type; t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Flags))
					{
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						ParameterInfo[] ps = m.GetParameters();
						if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
					}
			return Find(type, name);
		}

		internal static object Call(MonoBehaviour target, MethodInfo method, object value)
		{
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		// Calls an engine message (Awake, Update, ...) if the script has it; a Start that returns IEnumerator runs as a coroutine.
		internal static void Lifecycle(MonoBehaviour target, string name)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return;
			IEnumerator routine = Call(target, m, null) as IEnumerator;
			if (routine != null && !target.destroyed) target.StartCoroutine(routine);
		}

		internal static bool Has(MonoBehaviour target, string name) { return Find(target.GetType(), name) != null; }

		internal static IEnumerator CallForCoroutine(MonoBehaviour target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name, value);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			return Call(target, m, value) as IEnumerator;
		}

		// SendMessage: calls the method on every script of an active object; returns how many had it.
		internal static int Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return 0;
			int received = 0;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				MethodInfo m = Find(mb.GetType(), name, value);
				if (m == null) continue;
				received++;
				IEnumerator routine = Call(mb, m, value) as IEnumerator;
				if (routine != null && !mb.destroyed) mb.StartCoroutine(routine);
			}
			return received;
		}
	}
}
