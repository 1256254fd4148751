/*
 * Stand-in for Unity's value types and small services: vectors, time, random numbers, settings,
 * input, the camera, levels, sound, animation and text, as far as the game's scripts call them.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator * (Vector2 v, float f) {
			return new Vector2(v.x * f, v.y * f);
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}
	}

	// No rotation here: a rotation is only handed on.
	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b;

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 seconds per frame, scaled; Unity measures each frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run gets the same numbers, unlike Unity.
		/// </summary>
		internal static System.Random numbers = new System.Random(1);

		public static int Range (int min, int max) {
			return numbers.Next(min, max);
		}

		public static float Range (float min, float max) {
			// Only 1001 evenly spaced values from min to max, both included, where Unity's range
			// is continuous.
			return min + (max - min) * numbers.Next(0, 1001) / 1000f;
		}
	}

	// Kept in memory; when the host names a file, read from it once and written on each SetInt,
	// one "key value" a line.
	public static class PlayerPrefs {
		public static string file;
		internal static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs () {
			if (prefs == null) {
				prefs = new Dictionary<string, int>();
				if (file != null && System.IO.File.Exists(file)) {
					foreach (string line in System.IO.File.ReadAllLines(file)) {
						string[] words = line.Split(' ');
						prefs[words[0]] = int.Parse(words[1]);
					}
				}
			}
			return prefs;
		}

		public static int GetInt (string key) {
			int value;
			return Prefs().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			Prefs()[key] = value;
			if (file != null) {
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, int> pair in prefs) {
					lines.Add(pair.Key + " " + pair.Value);
				}
				System.IO.File.WriteAllLines(file, lines);
			}
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (string name) {
			Engine.pending = name;
		}

		public static void Quit () {
			Engine.quit = true;
			Engine.Print("quit");
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		public static int touchCount { get { return Engine.tap == null ? 0 : 1; } }

		/// <summary>
		/// The index is ignored.
		/// </summary>
		public static Touch GetTouch (int index) {
			return new Touch { phase = TouchPhase.Began, position = Engine.tap.Value };
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && Engine.tap != null;
		}

		public static bool GetKeyDown (KeyCode key) {
			return Engine.key == key;
		}
	}

	// The stand-in's screen is the world plane.
	public class Camera : Component {
		/// <summary>
		/// The first active Camera found, unlike Unity, which returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType(typeof(Camera)) as Camera; } }

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return position;
		}
	}

	public static class Debug {
		public static void DrawLine (Vector3 start, Vector3 end, Color color) {
		}
	}

	public class Animator : Component {
		Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetInteger (string name, int value) {
			values[name] = value;
		}

		public void SetBool (string name, bool value) {
			values[name] = value;
		}

		public int GetInteger (string name) {
			object value;
			return values.TryGetValue(name, out value) ? (int)value : 0;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			// Prints the clip's name instead of playing it.
			Engine.Print("sound " + clip.name);
		}
	}

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset (string name, Vector2 offset) {
			offsets[name] = offset;
		}

		public Vector2 GetTextureOffset (string name) {
			Vector2 offset;
			return offsets.TryGetValue(name, out offset) ? offset : Vector2.zero;
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class TextMesh : Component {
		public string text;
	}
}
