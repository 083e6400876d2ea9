// Stand-in for the Unity engine: textures, sprites, materials, renderers and the camera (no drawing)
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		Material _material;
		/// <summary>This renderer's own material, made on first use.</summary>
		public Material material { get => _material ?? (_material = new Material()); set => _material = value; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get { foreach (var c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c; return null; }
		}
		public float orthographicSize { get; set; } = 5f;
		public float aspect => (float)Screen.width / Screen.height;
	}
}
