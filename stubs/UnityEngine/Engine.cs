// Stand-in for the rest of UnityEngine that src/ calls: values, Time, Random, Screen, Input, Application,
// Debug, PlayerPrefs, sound, the camera and GUI. The phone it plays is Android, 720x1280.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// Returns an all-zero struct, unlike Unity, whose identity is the rotation with w equal to
		/// one.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	public static class Random
	{
		public static int Range(int min, int max)
		{
			if (Host.constructing)
				throw new InvalidOperationException("Random.Range is not allowed in a constructor or field initializer; call it in Awake or Start");
			return Host.random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280, unlike Unity, which reports the real window or device size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public enum KeyCode { Escape, Home }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.keys.Contains(key);
		}
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void LoadLevelAsync(string name)
		{
			Host.nextScene = name;
		}

		public static void Quit()
		{
			Host.quitAsked = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Out.WriteLine("log " + message);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		/// <summary>Host side: keeps the prefs in a file of lines "key TAB value", or, with null, in memory and cleared.</summary>
		public static void Keep(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return values.ContainsKey(key) ? int.Parse(values[key]) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue)
		{
			return values.ContainsKey(key) ? values[key] : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			// Every set rewrites the whole file at once, unlike Unity, which writes prefs to disk
			// on Save or on quit.
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public class AudioSource : Component
	{
		/// <summary>Heard when the scene still has an AudioListener at the frame's end.</summary>
		public void Play()
		{
			Host.sounds.Add(gameObject.name);
		}
	}

	public class AudioListener : Component
	{
	}

	public class Camera : Component
	{
		public static Camera main
		{
			// Takes the first object holding any Camera, unlike Unity, which returns the first
			// enabled camera tagged MainCamera.
			get { return Host.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		/// <summary>Orthographic, one world unit a pixel, the screen's centre on the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(p.x - Screen.width / 2f + c.x, p.y - Screen.height / 2f + c.y, c.z + p.z);
		}
	}

	public class Texture : Object
	{
	}

	public enum ScaleMode { ScaleToFit }

	public static class GUI
	{
		/// <summary>Host side: the textures drawn this frame, each with its rectangle.</summary>
		public static readonly List<KeyValuePair<Rect, Texture>> Drawn = new List<KeyValuePair<Rect, Texture>>();

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			Drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
