// Stand-in of NGUI's UIAtlas: the sprite sheet a UISprite draws from (its images are not kept here).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
