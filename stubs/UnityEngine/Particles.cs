// Stand-in of the Unity engine: ParticleSystem; nothing is drawn, it keeps its settings and whether it plays.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		[NonSerialized] float playStart;

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public float startLifetime { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float gravityModifier { get; set; }
		public int particleCount { get; private set; }
		public bool isPlaying { get { return playing && (loop || Time.time - playStart < duration); } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			playing = true;
			playStart = Time.time;
			if (withChildren)
				foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
					if (child != this) child.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			playing = false;
			if (withChildren)
				foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
					if (child != this) child.Stop(false);
		}
		/// <summary>
		/// Only adds to a count that nothing but Clear lowers, while in Unity emitted particles die
		/// once their lifetime ends.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			particleCount = 0;
			if (withChildren)
				foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
					if (child != this) child.Clear(false);
		}
	}
}
