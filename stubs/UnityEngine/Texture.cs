// Stand-in of the Unity engine: textures; they keep their size and settings, nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_width, m_height;
		public int width { get { return m_width; } set { m_width = value; } }
		public int height { get { return m_height; } set { m_height = value; } }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_width = width;
			m_height = height;
			this.format = format;
		}
		internal Texture2D() { }

		public TextureFormat format { get; private set; }

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
			if (pixels == null) pixels = new Color[m_width * m_height];
			pixels[y * m_width + x] = color;
		}
		public Color GetPixel(int x, int y)
		{
			// Coordinates outside the texture give Color.clear here, whereas Unity clamps or
			// repeats them according to the texture's wrap mode.
			if (pixels == null || x < 0 || y < 0 || x >= m_width || y >= m_height) return Color.clear;
			return pixels[y * m_width + x];
		}
		public void Apply() { }
	}
}
