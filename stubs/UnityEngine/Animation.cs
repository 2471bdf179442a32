// Stand-in of the Unity engine: Animation; nothing moves, it keeps which clip plays.
using System;

namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		[NonSerialized] string playing;

		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play() { playing = ""; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
	}
}
