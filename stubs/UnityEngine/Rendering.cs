// Stand-in for the Unity engine's drawing, GUI and sound (the engine can't be had here, and a
// renderer and audio devices are not rebuilt): nothing is drawn or heard. Materials, text and
// clips keep what they are given, and each GUI call is recorded in Host.gui for the host to print.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	/// <summary>
	/// A blank placeholder image.
	/// </summary>
	public class Texture2D : Texture
	{
		public Texture2D(int _width, int _height)
		{
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b, float _a)
		{
			r = _r; g = _g; b = _b; a = _a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		internal Renderer owner;
	}

	/// <summary>
	/// Each renderer gets its own copy of the material on first use, as a copied object must.
	/// </summary>
	public class Renderer : Component
	{
		private Material shared;

		public Material material
		{
			get
			{
				if (shared == null || shared.owner != this)
				{
					Material copy = shared == null ? new Material() : new Material { mainTexture = shared.mainTexture, color = shared.color };
					copy.owner = this;
					shared = copy;
				}
				return shared;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	/// <summary>
	/// Maps the world to the screen as a plain orthographic camera looking along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 _position)
		{
			float scale = Screen.height / (2 * orthographicSize);
			Vector3 offset = _position - transform.position;
			return new Vector3(Screen.width / 2 + offset.x * scale, Screen.height / 2 + offset.y * scale, offset.z);
		}
	}

	public static class Screen
	{
		public static int width { get { return 800; } }

		public static int height { get { return 600; } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float _x, float _y, float _width, float _height)
		{
			x = _x; y = _y; width = _width; height = _height;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void DrawTexture(Rect _position, Texture _image)
		{
			Host.gui.Add("texture " + _position);
		}

		public static void Box(Rect _position, string _text)
		{
			Host.gui.Add(_text);
		}

		public static void Label(Rect _position, string _text)
		{
			Host.gui.Add(_text);
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays nothing; notes that it played.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}
}
