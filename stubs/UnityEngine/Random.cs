// Stand-in of the Unity engine: Random.
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random rng = new System.Random();

		/// <summary>
		/// The same seed yields System.Random's sequence here, not the numbers Unity's generator
		/// would give for it.
		/// </summary>
		internal static void Reseed(int seed) { rng = new System.Random(seed); }
		public static int seed { set { Reseed(value); } }
		public static void InitState(int seed) { Reseed(seed); }

		public static float value { get { return (float)rng.NextDouble(); } }
		// Float range includes max; int range excludes it.
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : max < min ? rng.Next(max + 1, min + 1) : min; }
		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * 2f * Mathf.PI;
				float r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
			}
		}
		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float angle = value * 2f * Mathf.PI;
				float r = Mathf.Sqrt(1f - z * z);
				return new Vector3(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r, z);
			}
		}
		public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}
}
