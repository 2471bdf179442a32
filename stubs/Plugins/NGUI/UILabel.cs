// Stand-in of NGUI's UILabel: a text widget that keeps its text, font and spacing.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] UIFont mFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingX = 0;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }

	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

	public int spacingX { get { return mSpacingX; } set { mSpacingX = value; } }
}
