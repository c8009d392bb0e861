// Stand-in of the Unity engine: cameras, materials and textures; there is no renderer.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		internal static Dictionary<string, Texture> globals = new Dictionary<string, Texture>();

		/// <summary>
		/// depth is ignored here; Unity uses it for the depth buffer's bits.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		// No renderer: there is no texture memory to free
		public void Release()
		{
		}

		public void SetGlobalShaderProperty(string propertyName)
		{
			globals[propertyName] = this;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public RenderTexture targetTexture;
	}

	// Keeps textures and offsets by name
	public class Material : Object
	{
		public int passCount = 1;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			return textures.GetValueOrDefault(propertyName);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			return offsets.GetValueOrDefault(propertyName);
		}

		public bool SetPass(int pass)
		{
			return pass < passCount;
		}
	}

	public class Renderer : Component
	{
		/// <summary>
		/// This is a plain field, so reading it never copies the material, where Unity's
		/// renderer.material gives each renderer its own instance.
		/// </summary>
		public Material material = new Material();
	}

	// Keeps what is drawn, so a quad can be read back
	public static class GL
	{
		public const int QUADS = 7;
		public static List<Vector2> texCoords = new List<Vector2>();
		public static List<Vector3> vertices = new List<Vector3>();

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }

		public static void TexCoord2(float x, float y)
		{
			texCoords.Add(new Vector2(x, y));
		}

		public static void Vertex3(float x, float y, float z)
		{
			vertices.Add(new Vector3(x, y, z));
		}
	}
}
