// Stand-in of the Unity engine: renderers, materials, shaders and meshes; nothing is drawn, they keep what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_enabled = true;
		Material m_sharedMaterial;
		[NonSerialized] bool ownsMaterial;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Material sharedMaterial { get { return m_sharedMaterial; } set { m_sharedMaterial = value; ownsMaterial = false; } }
		// As in Unity, the first use makes a copy of the shared material that only this renderer uses.
		public Material material
		{
			get
			{
				if (!ownsMaterial)
				{
					// The copy keeps the shared material's name, whereas Unity appends "
					// (Instance)" to it.
					m_sharedMaterial = m_sharedMaterial != null ? new Material(m_sharedMaterial) : new Material(Shader.Find("Diffuse"));
					ownsMaterial = true;
				}
				return m_sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			// Any name gives a shader here, made once per name and then reused, whereas Unity's
			// Shader.Find returns null for a name it cannot find.
			if (!shaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				shaders[name] = s;
			}
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
			renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get; set; }
		public int renderQueue { get; set; } = 2000;

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : (propertyName == "_Color" ? Color.white : Color.clear); }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0f; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		int[] m_triangles = new int[0];
		Color[] m_colors = new Color[0];

		// As in Unity, each get and set copies the array.
		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])value.Clone(); } }
		public Color[] colors { get { return (Color[])m_colors.Clone(); } set { m_colors = (Color[])value.Clone(); } }
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_mesh;

		public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; } }
		public Mesh mesh
		{
			get
			{
				// Unity gives the filter its own copy of an assigned shared mesh on first use, but
				// here the shared mesh itself is returned and a mesh is made only when none is
				// set.
				if (m_mesh == null) m_mesh = new Mesh();
				return m_mesh;
			}
			set { m_mesh = value; }
		}
	}
}
