using UnityEngine;

/*
 * Holds each normal atlas with its grey-scaled and highlighted copies (same index in the three lists), so a button
 * can be greyed out or made to flash by swapping its sprite's atlas.
 */
public class AtlasHandler : MonoBehaviour
{
	public UIAtlas[] normalAtlases;
	public UIAtlas[] greyScaledAtlases;
	public UIAtlas[] highlightedAtlases;

	void Awake()
	{
		if (ControllerHelper.atlasHandler == null)
		{
			ControllerHelper.atlasHandler = this;
		}
	}

	public UIAtlas GetGreyScaledAtlasWithNormal(UIAtlas normalAtlas)
	{
		return GetCopyOf(normalAtlas, greyScaledAtlases);
	}

	public UIAtlas GetHiglightedAtlas(UIAtlas normalAtlas)
	{
		return GetCopyOf(normalAtlas, highlightedAtlases);
	}

	// An atlas without a copy (or one that is already a copy) stays as it is.
	private UIAtlas GetCopyOf(UIAtlas normalAtlas, UIAtlas[] copies)
	{
		if (normalAtlas == null || normalAtlases == null || copies == null)
		{
			return normalAtlas;
		}

		for (int i = 0; i < normalAtlases.Length && i < copies.Length; i++)
		{
			if (normalAtlases[i] == normalAtlas && copies[i] != null)
			{
				return copies[i];
			}
		}

		return normalAtlas;
	}
}
