// Stand-in of NGUI's UIRoot: the top of an interface, keeping the screen height its layout is made for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
