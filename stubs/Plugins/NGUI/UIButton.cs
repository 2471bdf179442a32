// Stand-in of NGUI's UIButton: a button that can be switched off and shows its normal sprite and disabled colour on its target sprite;
// a click runs its onClick delegates, with the button as UIButton.current.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// The button whose onClick runs now.
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	// The sprite that shows the button's state; the first sprite on the button or below it when not set.
	public GameObject tweenTarget;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	[SerializeField] string mNormalSprite = "";
	[SerializeField] bool mEnabled = true;
	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] bool mColorKept;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = TargetSprite();
			if (sprite != null && mEnabled) sprite.spriteName = value;
		}
	}

	// A switched-off button takes no clicks and is shown in its disabled colour.
	public bool isEnabled
	{
		get { return enabled && mEnabled; }
		set
		{
			if (mEnabled == value) return;
			mEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			UIWidget widget = TargetWidget();
			if (widget == null) return;
			if (!value)
			{
				mDefaultColor = widget.color;
				mColorKept = true;
				widget.color = disabledColor;
			}
			else if (mColorKept)
			{
				widget.color = mDefaultColor;
			}
		}
	}

	void OnClick()
	{
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}

	UIWidget TargetWidget()
	{
		if (tweenTarget != null) return tweenTarget.GetComponent<UIWidget>();
		return GetComponentInChildren<UIWidget>();
	}

	UISprite TargetSprite()
	{
		if (tweenTarget != null) return tweenTarget.GetComponent<UISprite>();
		return GetComponentInChildren<UISprite>();
	}
}
