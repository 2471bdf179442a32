// Stand-in of the Unity engine: the immediate-mode GUI; nothing is drawn, a button answers a click the host queued on its text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUI
	{
		internal static readonly Queue<string> clicks = new Queue<string>();
		internal static readonly List<string> drawn = new List<string>();
		static string click;

		public static Color color { get; set; } = Color.white;

		internal static void BeginPass()
		{
			drawn.Clear();
			click = clicks.Count > 0 ? clicks.Dequeue() : null;
		}
		internal static void EndPass() { click = null; }

		static bool Take(string text)
		{
			drawn.Add(text);
			if (click == null || click != text) return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Take(text); }
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
		/// <summary>
		/// Gives the text back unchanged in this stub, unlike Unity, which returns the text as the
		/// user edited it.
		/// </summary>
		public static string TextField(Rect position, string text) { return text; }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			for (int i = 0; i < texts.Length; i++)
				if (Take(texts[i])) selected = i;
			return selected;
		}

		internal static void Reset()
		{
			clicks.Clear();
			drawn.Clear();
			click = null;
			color = Color.white;
		}
	}
}
