// Stand-in of the Unity engine: Input, reporting what the host feeds it (taps, keys).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		internal int m_fingerId;
		internal Vector2 m_position, m_deltaPosition;
		internal float m_deltaTime;
		internal int m_tapCount;
		internal TouchPhase m_phase;

		public int fingerId { get { return m_fingerId; } }
		public Vector2 position { get { return m_position; } }
		public Vector2 deltaPosition { get { return m_deltaPosition; } }
		public float deltaTime { get { return m_deltaTime; } }
		public int tapCount { get { return m_tapCount; } }
		public TouchPhase phase { get { return m_phase; } }
	}

	/// <summary>
	/// Only four key codes exist in this stub, while Unity's KeyCode has many more; these four
	/// carry the same numbers as in Unity.
	/// </summary>
	public enum KeyCode { None = 0, Escape = 27, B = 98, V = 118 }

	public sealed class Input
	{
		// What the host queued, one step a frame.
		internal class Step
		{
			public bool touch;
			public Vector2 point;
			public TouchPhase phase;
			public KeyCode key;
			public bool keyDown;
		}
		internal static readonly Queue<Step> queued = new Queue<Step>();
		static Touch[] m_touches = new Touch[0];
		static Vector3 m_mousePosition;
		static bool mouseHeld, mouseDown, mouseUp;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		// true, as Unity's default on phones
		public static bool multiTouchEnabled { get; set; } = true;
		public static Touch[] touches { get { return (Touch[])m_touches.Clone(); } }
		public static int touchCount { get { return m_touches.Length; } }
		public static Touch GetTouch(int index) { return m_touches[index]; }
		public static Vector3 mousePosition { get { return m_mousePosition; } }
		/// <summary>
		/// Only button 0 can ever be reported here, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		// Takes the next queued step at the start of a frame; a touch is also seen as the left mouse button.
		internal static void NextFrame()
		{
			mouseDown = mouseUp = false;
			down.Clear();
			up.Clear();
			m_touches = new Touch[0];
			if (queued.Count == 0) return;
			Step s = queued.Dequeue();
			if (s.touch)
			{
				Touch t = new Touch();
				t.m_position = s.point;
				t.m_phase = s.phase;
				// Every touch here has finger id 0, a tap count of 1 and no delta position, while
				// Unity fills these from the device.
				t.m_tapCount = 1;
				t.m_deltaTime = Time.unscaledDeltaTime;
				m_touches = new Touch[] { t };
				m_mousePosition = new Vector3(s.point.x, s.point.y, 0f);
				if (s.phase == TouchPhase.Began) { mouseDown = true; mouseHeld = true; }
				else if (s.phase == TouchPhase.Ended) { mouseUp = true; mouseHeld = false; }
			}
			else if (s.keyDown)
			{
				down.Add(s.key);
				held.Add(s.key);
			}
			else
			{
				up.Add(s.key);
				held.Remove(s.key);
			}
		}

		internal static void Reset()
		{
			queued.Clear();
			m_touches = new Touch[0];
			m_mousePosition = Vector3.zero;
			mouseHeld = mouseDown = mouseUp = false;
			held.Clear();
			down.Clear();
			up.Clear();
			multiTouchEnabled = true;
		}
	}
}
