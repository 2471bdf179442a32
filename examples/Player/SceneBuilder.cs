// The host's part of a scene file: the objects a builder makes, and the inspector references of the scripts set as a
// scene file sets them (a field of a component or GameObject type gets the object of the scene it names, or a new
// object named after the field, but the HUD's InGameGUIController is set by the HUD; lists and arrays are empty and
// strings blank rather than null, as Unity leaves them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class SceneBuilder
{
	readonly List<GameObject> objects = new List<GameObject>();

	public GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		objects.Add(go);
		return go;
	}

	public T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	// The scene's object with that name (letters and digits compared, case ignored).
	public GameObject Find(string name)
	{
		string key = Key(name);
		foreach (GameObject go in objects)
			if (Key(go.name) == key)
				return go;
		return null;
	}

	static string Key(string name)
	{
		System.Text.StringBuilder key = new System.Text.StringBuilder();
		foreach (char c in name)
			if (char.IsLetterOrDigit(c))
				key.Append(char.ToLowerInvariant(c));
		return key.ToString();
	}

	// Sets the fields the inspector shows (public or [SerializeField], not static) that are still empty.
	public void Wire(MonoBehaviour script)
	{
		for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (field.IsInitOnly || field.IsNotSerialized || (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null))
					continue;
				object value = field.GetValue(script);
				Type fieldType = field.FieldType;
				if (fieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(fieldType))
				{
					// the scene's one InGameGUIController is the HUD's, which sets its submenus' reference to it
					if (value as Object != null || fieldType.IsAbstract || fieldType == typeof(InGameGUIController))
						continue;
					GameObject go = Find(field.Name) ?? Make(field.Name, script.gameObject);
					if (fieldType == typeof(GameObject))
						field.SetValue(script, go);
					else
						field.SetValue(script, go.GetComponent(fieldType) ?? go.AddComponent(fieldType));
				}
				else if (value == null && fieldType == typeof(string))
				{
					field.SetValue(script, string.Empty);
				}
				else if (value == null && fieldType.IsArray)
				{
					field.SetValue(script, Array.CreateInstance(fieldType.GetElementType(), 0));
				}
				else if (value == null && fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
				{
					field.SetValue(script, Activator.CreateInstance(fieldType));
				}
			}
		}
	}
}
