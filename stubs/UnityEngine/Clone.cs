// Stand-in of the Unity engine: Instantiate's copy of an object with its children and its scripts' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component) source = ((Component)original).gameObject;
			if ((object)source == null)
			{
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			Engine.holdMessages++;
			try
			{
				root = CopyTree(source, map);
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				root.name = source.name + "(Clone)";
				Transform rt = root.transform;
				// With a parent given, placed, position and rotation are ignored and the copy
				// keeps the original's local pose. Unity's Instantiate with position, rotation and
				// parent puts the copy at that world pose instead.
				if (parent != null)
				{
					rt.m_parent = parent;
					parent.children.Add(rt);
				}
				else if (placed)
				{
					rt.m_localPosition = position;
					rt.m_localRotation = rotation;
				}
				else
				{
					rt.m_localPosition = source.transform.position;
					rt.m_localRotation = source.transform.rotation;
				}
			}
			finally
			{
				Engine.holdMessages--;
			}
			if (root.activeInHierarchy) Engine.Activate(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.hideFlags = src.hideFlags;
			dst.m_activeSelf = src.m_activeSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.m_localPosition = src.transform.m_localPosition;
			dst.transform.m_localRotation = src.transform.m_localRotation;
			dst.transform.m_localScale = src.transform.m_localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject copy = CopyTree(child.gameObject, map);
				copy.transform.m_parent = dst.transform;
				dst.transform.children.Add(copy.transform);
			}
			return dst;
		}

		// Copies the fields Unity serializes (the engine's own components: all but their run state), mapping references
		// to objects of the copied hierarchy onto their copies.
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
		{
			bool all = type.Assembly == engine;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsStatic || f.IsLiteral) continue;
					if (all ? f.IsDefined(typeof(NonSerializedAttribute), false) : !Serialized(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			Behaviour b = src as Behaviour;
			if (b != null) ((Behaviour)dst).m_enabled = b.m_enabled;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			// a callback that a plug-in keeps as serialized (NGUI's EventDelegate: its target and method) is kept by the copy
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return f.GetCustomAttribute<SerializeField>() != null;
			return SerializableType(f.FieldType, true);
		}

		static bool SerializableType(Type type, bool allowList)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(type) || type.Assembly == engine) return true;
			if (allowList && type.IsArray && type.GetArrayRank() == 1) return SerializableType(type.GetElementType(), false);
			if (allowList && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(type.GetGenericArguments()[0], false);
			return CustomSerializable(type);
		}

		static bool CustomSerializable(Type type)
		{
			return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsInterface && !type.IsGenericType && !type.IsArray
				&& (type.Namespace == null || !type.Namespace.StartsWith("System"));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			// A null array, list or serializable-class field stays null in the copy. Unity's
			// serializer fills such a field with an empty array or list, or with a new instance.
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type type = v.GetType();
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				Array src = (Array)v;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth), i);
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v;
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in src) dst.Add(CopyValue(item, map, depth));
				return dst;
			}
			if (!type.IsValueType && type.Assembly != engine && CustomSerializable(type) && depth < 7)
			{
				object copy = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Flags))
						if (!f.IsStatic && !f.IsLiteral && Serialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}
	}
}
