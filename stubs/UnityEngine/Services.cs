// Stand-in for the Unity engine (UnityEngine): its static services (log, time, screen, input, physics,
// saved preferences, application).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Game time, advanced by the frame driver.
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Space }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// Each input holds for the one frame that the frame driver gives it for.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetKeyDown(string name)
		{
			return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public static class Physics
	{
		// The nearest active object with a Collider whose box holds the ray's point on screen.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject gameObject in Engine.Objects)
			{
				Collider collider = gameObject.active ? gameObject.GetComponent<Collider>() : null;
				if (collider != null && collider.Holds(ray.origin)
					&& (hitInfo.collider == null || collider.transform.position.z < hitInfo.collider.transform.position.z))
					hitInfo.collider = collider;
			}
			return hitInfo.collider != null;
		}
	}

	// Values are kept in a small text file, read at first use and written by Save.
	public static class PlayerPrefs
	{
		static string file = System.IO.Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".memory-maze", "playerprefs.txt");
		static Dictionary<string, int> values;

		// The stand-in's setting: where the values are kept. Setting it reads them anew from there.
		public static string Path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = !File.Exists(file) ? new Dictionary<string, int>() : File.ReadAllLines(file)
						.Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
				return values;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			Values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file)));
			File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, WindowsWebPlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Engine.QuitCalled = true;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// Placeholder only, so that a script's using of this namespace resolves.
	public static class Placeholder
	{
	}
}
