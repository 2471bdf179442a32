// Stand-in of the Unity engine: textures; they keep their size and settings, nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_width, m_height;
		public int width { get { return m_width; } set { m_width = value; } }
		public int height { get { return m_height; } set { m_height = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_width = width; m_height = height; }
		internal Texture2D() { }
	}
}
