// Stand-in of NGUI's UIInput: a text field that keeps its value, shows it on its label and calls its listeners on change and submit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] string mValue = "";
	bool mSelected;

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = value;
			EventDelegate.Execute(onChange);
		}
	}

	public bool isSelected { get { return mSelected; } }

	// This game's copy of NGUI: selects the field and brings up the keyboard for it.
	public void StartKeyboardInput()
	{
		mSelected = true;
	}

	// The keyboard's return key: the typed value is handed to the submit listeners.
	public void Submit()
	{
		mSelected = false;
		EventDelegate.Execute(onSubmit);
	}
}
