/*
 * Stand-in for the Unity engine, which can't be had here: objects, components, Instantiate and
 * Destroy, and the frame loop that calls the scripts' messages by name. Engine is the host's part:
 * the level table that the example fills, loading, running frames, and one-frame taps and keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Only a GameObject can be copied here, and only public instance fields are carried over,
		/// unlike Unity, which also clones a single component and copies private serialized fields.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Engine.Copy(source, null, map);
			copy.name += "(Clone)";
			copy.transform.local = source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
						f.SetValue(pair.Value, Engine.Remap(f.GetValue(pair.Key), map));
					}
				}
			}
			foreach (Object o in map.Values) {
				Component c = o as Component;
				if (c != null && c.gameObject.activeInHierarchy) {
					Engine.Send(c, "Awake");
				}
			}
			return copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here; Unity also accepts a component.
		/// </summary>
		public static void Destroy (Object obj, float t) {
			GameObject go = (GameObject)obj;
			float left;
			if (!Engine.doomed.TryGetValue(go, out left) || t < left) {
				Engine.doomed[go] = t;
			}
		}

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in Engine.objects) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (type.IsInstanceOfType(c)) {
							return c;
						}
					}
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		public int layer;
		// The host's mark for a template outside the level: no messages, never found.
		public bool prefab;
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				Transform parent = transform.parent;
				return active && !destroyed && (parent == null ? !prefab : parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// Only sets the flag: unlike Unity, activating an object sends no OnEnable, and no Awake
		/// to components added while it was inactive.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			Attach(c);
			// Unity's serializer leaves a public list field an empty list.
			foreach (FieldInfo f in typeof(T).GetFields()) {
				if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) {
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			}
			if (activeInHierarchy) {
				Engine.Send(c, "Awake");
			}
			return c;
		}

		internal void Attach (Component c) {
			c.go = this;
			components.Add(c);
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T> () where T : Component {
			return go.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		internal Vector3 local;
		Transform up;
		public Quaternion rotation;

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return up; }
			set { Vector3 world = position; up = value; position = world; }
		}

		public Vector3 position {
			// World position is the parent's position plus the local offset, ignoring the parent's
			// rotation and scale, which Unity applies.
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}

		internal IEnumerable<GameObject> Children () {
			return Engine.objects.Where(o => o.transform.up == this).ToList();
		}
	}

	public static class Engine {
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> output = new List<string>();
		public static bool quit;
		internal static Vector2? tap;
		internal static KeyCode? key;
		internal static string pending;
		internal static Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Print (string line) {
			Console.WriteLine(line);
			output.Add(line);
		}

		// Loads a level now: the old objects go, the level's builder makes the new ones.
		public static void Load (string name) {
			foreach (GameObject go in objects) {
				Gone(go);
			}
			objects.Clear();
			doomed.Clear();
			pending = null;
			Application.loadedLevelName = name;
			Print("load " + name);
			levels[name]();
		}

		// A fresh run for a test: no settings, no ignored layers, normal time, the same numbers.
		public static void Reset () {
			PlayerPrefs.prefs = null;
			Random.numbers = new System.Random(1);
			Physics2D.ignored = new bool[32, 32];
			Time.timeScale = 1;
			output.Clear();
			quit = false;
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds * 50) && !quit; i++) {
				Frame();
			}
		}

		public static void Tap (float x, float y) {
			tap = new Vector2(x, y);
			Frame();
		}

		public static void Press (KeyCode k) {
			key = k;
			Frame();
		}

		public static void Frame () {
			List<Component> all = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
			foreach (Component c in all) {
				if (!c.started && Live(c)) {
					c.started = true;
					Send(c, "Start");
				}
			}
			if (Time.timeScale > 0) {
				Each(all, "FixedUpdate");
				Physics2D.Step();
			}
			if (tap != null) {
				foreach (BoxCollider2D box in Physics2D.Colliders()) {
					if (box.Holds(tap.Value)) {
						Send(box.gameObject, "OnMouseDown");
					}
				}
			}
			Each(all, "Update");
			Each(all, "LateUpdate");
			foreach (GameObject go in doomed.Keys.ToList()) {
				doomed[go] -= Time.deltaTime;
				if (doomed[go] < 0.0001f) {
					doomed.Remove(go);
					Remove(go);
				}
			}
			tap = null;
			key = null;
			if (pending != null) {
				Load(pending);
			}
		}

		static bool Live (Component c) {
			return !c.destroyed && c.gameObject.activeInHierarchy;
		}

		static void Each (List<Component> all, string message) {
			foreach (Component c in all) {
				if (c.started && Live(c)) {
					Send(c, message);
				}
			}
		}

		internal static void Send (GameObject go, string message, params object[] args) {
			foreach (Component c in go.components.ToList()) {
				Send(c, message, args);
			}
		}

		internal static void Send (Component c, string message, params object[] args) {
			Type type = c.GetType();
			string id = type.FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(id, out m)) {
				m = methods[id] = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			}
			if (m != null) {
				try {
					m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
				} catch (TargetInvocationException e) {
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		static void Remove (GameObject go) {
			foreach (GameObject child in go.transform.Children()) {
				Remove(child);
			}
			Gone(go);
			objects.Remove(go);
		}

		static void Gone (GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
		}

		// Copies an object with its children and components; map pairs each original with its copy.
		internal static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.active = source.active;
			go.transform.parent = parent;
			go.transform.local = source.transform.local;
			go.transform.rotation = source.transform.rotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					Component n = (Component)Activator.CreateInstance(c.GetType());
					go.Attach(n);
					map[c] = n;
				}
			}
			foreach (GameObject child in source.transform.Children()) {
				Copy(child, go.transform, map);
			}
			return go;
		}

		// A field that points inside the copied object points at the copy; a list is a new list.
		internal static object Remap (object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			Object copy;
			if (o != null && map.TryGetValue(o, out copy)) {
				return copy;
			}
			IList list = value as IList;
			if (list != null) {
				IList fresh = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					fresh.Add(Remap(item, map));
				}
				return fresh;
			}
			return value;
		}
	}
}
