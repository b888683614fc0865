// Stand-in for the Unity engine (UnityEngine): the components that the scripts and the player use.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
	}

	// A blank placeholder: only its name tells textures apart.
	public class Texture : Object
	{
		public Texture(string name)
		{
			this.name = name;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color")
				color = value;
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();

		// Each copy gets its own material, as the engine gives each renderer its own instance.
		internal override Component CopyTo(GameObject owner)
		{
			Renderer copy = (Renderer)base.CopyTo(owner);
			copy.material = new Material { mainTexture = material.mainTexture, color = material.color };
			return copy;
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class Animator : Component
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}
	}

	public class AudioSource : Component
	{
		public float volume { get; set; } = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	// Its hit box is its transform's position, sized by its localScale in x and y.
	public class Collider : Component
	{
		internal bool Holds(Vector3 point)
		{
			return Mathf.Abs(point.x - transform.position.x) <= transform.localScale.x / 2
				&& Mathf.Abs(point.y - transform.position.y) <= transform.localScale.y / 2;
		}
	}

	// Orthographic, half-height orthographicSize world units, centred on its position.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in Engine.Objects)
				{
					Camera camera = gameObject.active ? gameObject.GetComponent<Camera>() : null;
					if (camera != null)
						return camera;
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x / Screen.width * 2 - 1) * HalfWidth,
				centre.y + (position.y / Screen.height * 2 - 1) * orthographicSize, centre.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(((position.x - centre.x) / HalfWidth + 1) / 2 * Screen.width,
				((position.y - centre.y) / orthographicSize + 1) / 2 * Screen.height, position.z - centre.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public class GUIStyle
	{
	}
}
