using System.Collections.Generic;
using UnityEngine;

/*
 * A flat animated sprite in the 3d world (buildings, units, muzzle flashes): the frames of its sheet are grouped in
 * animations by name (prefix, level and direction, e.g. "Idle_03_NE"), and the one playing steps through its frames
 * at playbackFPS by moving the material's texture offset.
 */
public class Sprite3dAnimated : MonoBehaviour
{
	public enum AnimationPrefixPart
	{
		Idle,
		Inactive,
		Move,
		Shoot,
		ShootWait,
		Fly,
		Broken,
		Amount
	}

	// a building's level - 1; NONE when the animation does not depend on a level
	public enum AnimationLevelPart
	{
		NONE = -1,
		Level01, Level02, Level03, Level04, Level05, Level06, Level07, Level08, Level09, Level10,
		Level11, Level12, Level13, Level14, Level15, Level16, Level17, Level18, Level19, Level20
	}

	// the sheet: columns x rows frames; each animation's name with its first frame and frame count
	public int columns = 1;
	public int rows = 1;
	public string[] animationNames = new string[0];
	public int[] animationFirstFrames = new int[0];
	public int[] animationFrameCounts = new int[0];
	public int playbackFPS = 10;
	public bool playbackLoop = true;

	// the animations the owner's script gives this sprite, one a slot (e.g. the idle directions, then the shoot ones):
	// the animation's name in the sheet and what it shows; the owner fills them while this flag is set
	public bool shouldOtherScriptSetNewPrefixToArray = true;
	public string[] animationList = new string[0];
	public AnimationPrefixPart[] animationPrefixPartList = new AnimationPrefixPart[0];
	public AnimationLevelPart[] animationLevelPartList = new AnimationLevelPart[0];
	public PeopleController.Direction[] animationDirectionList = new PeopleController.Direction[0];

	private Dictionary<string, int> animationIndices;
	private string currentAnimation = string.Empty;
	private int currentFrame;
	private float frameTimer;
	private int jsonLevel;
	private Renderer myRenderer;

	void Awake()
	{
		myRenderer = GetComponent<Renderer>();
		BuildDictionary();
	}

	void Update()
	{
		int index;
		int frameCount = TryGetAnimationIndex(out index) && index < animationFrameCounts.Length ? animationFrameCounts[index] : 0;
		if (frameCount <= 1 || playbackFPS <= 0)
		{
			return;
		}

		frameTimer += Time.deltaTime;
		float frameDuration = 1f / playbackFPS;
		while (frameTimer >= frameDuration)
		{
			frameTimer -= frameDuration;
			if (currentFrame + 1 < frameCount)
			{
				currentFrame++;
			}
			else if (playbackLoop)
			{
				currentFrame = 0;
			}
		}
		ShowFrame();
	}

	private void BuildDictionary()
	{
		animationIndices = new Dictionary<string, int>();
		for (int i = 0; i < animationNames.Length; i++)
		{
			animationIndices[animationNames[i]] = i;
		}
	}

	// the first animation of the slots whose name has the key ("frames2", a level's "3_"); true when it changed
	public bool ChangeDictionaryIndex(string key, int fps)
	{
		for (int i = 0; i < animationList.Length; i++)
		{
			if (animationList[i] != null && animationList[i].Contains(key))
			{
				return ChangeTo(animationList[i], fps, false);
			}
		}
		return ChangeTo(key, fps, false);
	}

	// the slot showing that animation, level and direction; false when the sprite has no such slot
	public bool ChangeDictionaryIndex(AnimationPrefixPart prefixPart, AnimationLevelPart levelPart, PeopleController.Direction direction, int fps, bool forceUpdate, int directionIndex)
	{
		for (int i = 0; i < animationList.Length && i < animationPrefixPartList.Length; i++)
		{
			if (animationPrefixPartList[i] == prefixPart && 
				(levelPart == AnimationLevelPart.NONE || i >= animationLevelPartList.Length || animationLevelPartList[i] == levelPart) && 
				(i >= animationDirectionList.Length || animationDirectionList[i] == direction))
			{
				ChangeTo(animationList[i], fps, forceUpdate);
				return true;
			}
		}
		return false;
	}

	// playing: looping, or not yet at the last frame
	public bool IsActive()
	{
		int index;
		int frameCount = TryGetAnimationIndex(out index) && index < animationFrameCounts.Length ? animationFrameCounts[index] : 0;
		return gameObject.activeInHierarchy && (playbackLoop || currentFrame + 1 < frameCount);
	}

	private bool ChangeTo(string animationName, int fps, bool forceUpdate)
	{
		if (!forceUpdate && animationName == currentAnimation && fps == playbackFPS)
		{
			return false;
		}
		currentAnimation = animationName;
		playbackFPS = fps;
		Reset();
		return true;
	}

	// (re)starts playing from the frame it is at: a looping animation goes on where it was
	public void Activate()
	{
		enabled = true;
		ShowFrame();
	}

	// back to the first frame of the animation playing
	public void Reset()
	{
		currentFrame = 0;
		frameTimer = 0f;
		ShowFrame();
	}

	// the sheet of another level: where the sheet has the level's own animations ("3_Idle_N") they are played
	public void ResetJson(int level)
	{
		jsonLevel = level;
		Reset();
	}

	private bool TryGetAnimationIndex(out int index)
	{
		index = -1;
		if (animationIndices == null)
		{
			return false;
		}
		return animationIndices.TryGetValue(jsonLevel + "_" + currentAnimation, out index) || animationIndices.TryGetValue(currentAnimation, out index);
	}

	public void SetTexture(Texture2D texture)
	{
		if (myRenderer != null)
		{
			myRenderer.material.mainTexture = texture;
		}
	}

	public void SetUITexture(Texture2D texture)
	{
		UITexture uiTexture = GetComponent<UITexture>();
		if (uiTexture != null)
		{
			uiTexture.mainTexture = texture;
		}
		else
		{
			SetTexture(texture);
		}
	}

	public void SetColor(Color color)
	{
		if (myRenderer != null)
		{
			myRenderer.material.color = color;
		}
	}

	public Color GetColor()
	{
		return myRenderer != null ? myRenderer.material.color : Color.white;
	}

	private void ShowFrame()
	{
		int index;
		if (myRenderer == null || !TryGetAnimationIndex(out index) || index >= animationFirstFrames.Length)
		{
			return;
		}

		int frame = animationFirstFrames[index] + currentFrame;
		int safeColumns = Mathf.Max(columns, 1);
		int safeRows = Mathf.Max(rows, 1);
		myRenderer.material.mainTextureScale = new Vector2(1f / safeColumns, 1f / safeRows);
		myRenderer.material.mainTextureOffset = new Vector2((frame % safeColumns) / (float)safeColumns, 1f - (frame / safeColumns + 1) / (float)safeRows);
	}
}
