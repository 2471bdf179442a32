// Stand-in of the Unity engine: GUIText; nothing is drawn, it keeps its text.
namespace UnityEngine
{
	public sealed class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}
}
