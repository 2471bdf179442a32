// Stand-in of the Unity engine: Screen and SystemInfo of the machine the player runs on.
using System;

namespace UnityEngine
{
	public sealed class Screen
	{
		internal static int m_width = 1136, m_height = 640;

		public static int width { get { return m_width; } }
		public static int height { get { return m_height; } }
	}

	public sealed class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}
}
