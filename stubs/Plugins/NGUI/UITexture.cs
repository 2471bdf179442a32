// Stand-in of NGUI's UITexture: a widget showing a whole texture, which it keeps.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}
