// Stand-in of NGUI's UIFont: a bitmap font a UILabel draws with, known by its name (its glyphs are not kept here).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
