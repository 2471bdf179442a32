// Stand-in of NGUI's UIToggledObjects on a tab: clicking the tab shows its objects and hides those of the other tabs beside it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	/// <summary>
	/// NGUI follows a UIToggle's value; this stub follows a click.
	/// </summary>
	void OnClick()
	{
		if (!enabled) return;
		if (transform.parent != null)
		{
			foreach (UIToggledObjects other in transform.parent.GetComponentsInChildren<UIToggledObjects>(true))
			{
				if (other != this && other.transform.parent == transform.parent) other.Set(false);
			}
		}
		Set(true);
	}

	void Set(bool state)
	{
		foreach (GameObject go in activate)
		{
			if (go != null) go.SetActive(state);
		}
		foreach (GameObject go in deactivate)
		{
			if (go != null) go.SetActive(!state);
		}
	}
}
