// Stand-in of NGUI's TweenColor: changes the colour of the widget of its object from one colour to another.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	UIWidget widget
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
			return mWidget;
		}
	}

	public Color value
	{
		get { return widget != null ? widget.color : Color.white; }
		set { if (widget != null) widget.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		comp.EndNowIfNoDuration();
		return comp;
	}
}
