// Stand-in for the Unity engine, which is not rebuilt here: the values the host sets (time, screen,
// touches, the click point), what the engine records for the host (drawn textures, opened URLs,
// asked scenes, unloaded assets), resources read from the output folder's Assets/Resources, and
// plain value types.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int _index)
		{
			return touches[_index];
		}
	}

	public static class GUI
	{
		// The host's click for the coming frame, and what the last frame drew.
		public static Vector2? click;
		public static readonly List<(Texture texture, Rect rect)> drawn = new List<(Texture, Rect)>();

		public static bool Button(Rect _rect, string _text)
		{
			// Only tests the host's click in this stub; nothing is drawn.
			return click.HasValue && _rect.Contains(click.Value);
		}

		public static void DrawTexture(Rect _rect, Texture _texture)
		{
			drawn.Add((_texture, _rect));
		}
	}

	public static class Application
	{
		public static readonly List<string> openedURLs = new List<string>();

		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }

		public static void OpenURL(string _url)
		{
			Console.WriteLine("OpenURL " + _url);
			openedURLs.Add(_url);
		}

		public static void LoadLevel(int _index)
		{
			SceneManagement.SceneManager.Request(string.Empty, _index);
		}
	}

	public static class Debug
	{
		public static void Log(object _message)
		{
			Console.WriteLine(_message);
		}

		public static void LogError(object _message)
		{
			Console.WriteLine("Error: " + _message);
		}
	}

	public static class Random
	{
		static System.Random s_random = new System.Random();

		public static int Range(int _min, int _max)
		{
			return s_random.Next(_min, _max);
		}
	}

	/// <summary>
	/// An asset exists when a file Assets/Resources/path.* does; it loads as a blank object of the
	/// asked type, named after the file.
	/// </summary>
	public static class Resources
	{
		public static readonly List<Object> unloaded = new List<Object>();

		public static T Load<T>(string _path) where T : Object
		{
			return (T)Load(_path, typeof(T));
		}

		public static Object Load(string _path, Type _type)
		{
			string _folder = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", _path));
			string _name = Path.GetFileName(_path);
			if (!Directory.Exists(_folder) || Directory.GetFiles(_folder, _name + ".*").Length == 0)
				return null;
			Object _asset = _type == typeof(GameObject) ? new GameObject(_name, false) : (Object)Activator.CreateInstance(_type);
			_asset.name = _name;
			return _asset;
		}

		public static ResourceRequest LoadAsync(string _path, Type _type)
		{
			// Loads at once in this stub, so the request already holds its asset; Unity loads in
			// the background over later frames.
			return new ResourceRequest { asset = Load(_path, _type) };
		}

		public static void UnloadAsset(Object _asset)
		{
			// Only records the asset in this stub; Unity frees it from memory.
			unloaded.Add(_asset);
		}
	}

	public class ResourceRequest
	{
		public Object asset;
	}

	public class WaitForEndOfFrame
	{
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which plays the clip.
		/// </summary>
		public void Play()
		{
		}
	}

	public class CanvasGroup : Component
	{
		public bool interactable = true;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float _x, float _y)
		{
			x = _x;
			y = _y;
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public float x, y, z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 _angles)
		{
			return new Quaternion { eulerAngles = _angles };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b, float _a = 1f)
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float _x, float _y, float _width, float _height)
		{
			x = _x;
			y = _y;
			width = _width;
			height = _height;
		}

		public bool Contains(Vector2 _point)
		{
			return _point.x >= x && _point.x < x + width && _point.y >= y && _point.y < y + height;
		}
	}

	public enum TextAnchor
	{
		MiddleLeft,
		MiddleCenter
	}

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName, menuName;
		public int order;
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string _header)
		{
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class ContextMenu : Attribute
	{
		public ContextMenu(string _item)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class SpaceAttribute : Attribute
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	/// <summary>
	/// Records the scene asked for; loading it is the host's part.
	/// </summary>
	public static class SceneManager
	{
		static Scene s_active;

		public static Scene GetActiveScene()
		{
			return s_active;
		}

		public static void LoadScene(string _name)
		{
			Request(_name, -1);
		}

		internal static void Request(string _name, int _buildIndex)
		{
			Console.WriteLine("Scene asked for: " + (_name == string.Empty ? "build index " + _buildIndex : _name));
			// The active scene changes at once in this stub, while Unity's GetActiveScene changes
			// only once the load finishes on a later frame.
			s_active = new Scene { name = _name, buildIndex = _buildIndex };
		}
	}
}
