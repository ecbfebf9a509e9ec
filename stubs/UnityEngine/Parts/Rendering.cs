// Stand-in for the Unity engine: Renderer, MeshRenderer, Material, Shader, Texture, Texture2D, TextMesh (they hold what is set; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set
			{
				if (materials.Length == 0)
					materials = new Material[1];
				materials[0] = value;
			}
		}

		// The unit box of the transform.
		public Bounds bounds
		{
			// Unlike Unity, which uses the rendered mesh's bounds, this is always the transform's
			// unit box.
			get { return Collider.BoxBounds(transform, Vector3.zero, Vector3.one); }
		}

		// Whether an enabled camera's view holds the bounds.
		public bool isVisible
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy)
					return false;
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.activeInHierarchy && GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(c), bounds))
						return true;
				return false;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Any name gives a new Shader here, where Unity returns null for a shader it cannot
			// find.
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader)
		{
			color = Color.white;
		}

		// The "_Color" property.
		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : new Color(0f, 0f, 0f, 0f);
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
