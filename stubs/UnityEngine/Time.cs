// Stand-in of the Unity engine: Time, driven by the frame loop.
namespace UnityEngine
{
	public class Time
	{
		internal static double m_time, m_unscaledTime, m_fixedTime, m_levelLoadTime;
		internal static float m_deltaTime, m_unscaledDeltaTime;
		internal static float m_timeScale = 1f, m_fixedDeltaTime = 0.02f;
		internal static int m_frameCount;
		internal static bool inFixedStep;

		public static float time { get { return (float)(inFixedStep ? m_fixedTime : m_time); } }
		public static float deltaTime { get { return inFixedStep ? m_fixedDeltaTime : m_deltaTime; } }
		public static float fixedTime { get { return (float)m_fixedTime; } }
		public static float fixedDeltaTime { get { return m_fixedDeltaTime; } set { m_fixedDeltaTime = value > 0.0001f ? value : 0.0001f; } }
		public static float unscaledTime { get { return (float)m_unscaledTime; } }
		public static float unscaledDeltaTime { get { return m_unscaledDeltaTime; } }
		/// <summary>
		/// This does not advance within a frame, unlike Unity's value, which is read from a clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)m_unscaledTime; } }
		public static float timeSinceLevelLoad { get { return (float)((inFixedStep ? m_fixedTime : m_time) - m_levelLoadTime); } }
		/// <summary>
		/// Unity smooths this over recent frames, but here it is the raw frame delta.
		/// </summary>
		public static float smoothDeltaTime { get { return m_deltaTime; } }
		public static float timeScale { get { return m_timeScale; } set { m_timeScale = value < 0f ? 0f : value; } }
		public static int frameCount { get { return m_frameCount; } }

		internal static void Reset()
		{
			m_time = m_unscaledTime = m_fixedTime = m_levelLoadTime = 0;
			m_deltaTime = m_unscaledDeltaTime = 0f;
			m_timeScale = 1f;
			m_fixedDeltaTime = 0.02f;
			m_frameCount = 0;
			inFixedStep = false;
		}
	}
}
