// Host side of the UnityEngine stand-in: what Unity's player does and its API lacks. It registers and
// loads scenes, runs a frame (Start, touch input, Update, due invokes, OnGUI, then destroys, sounds,
// scene change and quit), presses keys, keeps prefabs out of the scene and lists the scene's objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		public const float Step = 1f / 60f;
		public static TextWriter Out = Console.Out;
		public static string Scene { get; private set; }
		public static bool Quitting { get; private set; }

		internal class Invoke
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static readonly List<Object> destroys = new List<Object>();
		internal static readonly List<string> sounds = new List<string>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static string nextScene;
		internal static bool quitAsked;
		internal static System.Random random = new System.Random();
		internal static bool constructing;
		static int frame;

		public static IEnumerable<GameObject> Objects
		{
			get { return objects.Where(o => o.inScene && !o.destroyed).ToList(); }
		}

		public static void Register(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Unloads the scene and builds the named one; false, and the scene stays, for an unknown name.</summary>
		public static bool Load(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Out.WriteLine("error: no scene " + name);
				return false;
			}
			Unload();
			Scene = name;
			Out.WriteLine("scene " + name);
			scenes[name]();
			return true;
		}

		/// <summary>Takes an object and its children out of the scene, as a prefab for Instantiate.</summary>
		public static void Prefab(GameObject root)
		{
			foreach (GameObject o in Tree(root))
				o.inScene = false;
			Sync(root);
		}

		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		/// <summary>Runs a frame; input, a touch, comes after the new behaviours' Start, before Update. True when it ended in a scene change.</summary>
		public static bool Frame(Action input = null)
		{
			frame++;
			keys = pressed;
			pressed = new HashSet<KeyCode>();
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.Drawn.Clear();
			List<MonoBehaviour> list = behaviours.ToList();
			foreach (MonoBehaviour b in list)
				if (b.live && !b.started && b.enabledFrame < frame)
				{
					b.started = true;
					Call(b, "Start");
				}
			if (input != null)
				input();
			foreach (MonoBehaviour b in list)
				if (b.live && b.started && b.enabledFrame < frame)
					Call(b, "Update");
			foreach (Invoke i in invokes.ToList())
				if (Time.time >= i.due && !i.target.destroyed)
				{
					if (i.rate > 0)
						i.due += i.rate;
					else
						invokes.Remove(i);
					Call(i.target, i.method);
				}
			foreach (MonoBehaviour b in list)
				if (b.live && b.started)
					Call(b, "OnGUI");
			foreach (Object o in destroys.ToList())
				Remove(o);
			destroys.Clear();
			bool heard = Objects.Any(o => o.activeInHierarchy && o.GetComponent<AudioListener>() != null);
			foreach (string s in sounds)
				Out.WriteLine("sound " + s + (heard ? "" : " (muted)"));
			sounds.Clear();
			string name = nextScene;
			nextScene = null;
			bool loaded = name != null && Load(name);
			if (quitAsked && !Quitting)
			{
				Quitting = true;
				Out.WriteLine("quit");
			}
			return loaded;
		}

		/// <summary>For tests: an empty world, prefs in memory and cleared, time and keys reset.</summary>
		public static void Reset()
		{
			Unload();
			destroys.Clear();
			sounds.Clear();
			keys.Clear();
			pressed.Clear();
			nextScene = null;
			quitAsked = Quitting = false;
			Scene = null;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			PlayerPrefs.Keep(null);
		}

		/// <summary>Disables and removes every object, prefabs too, and drops the invokes.</summary>
		static void Unload()
		{
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
				Remove(o);
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject o in Tree(child.gameObject))
					yield return o;
		}

		/// <summary>Calls OnEnable or OnDisable on each behaviour below root whose liveness changed, Awake before its first OnEnable.</summary>
		internal static void Sync(GameObject root)
		{
			foreach (GameObject o in Tree(root))
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				{
					bool now = b.Live;
					if (now == b.live)
						continue;
					b.live = now;
					if (now)
						b.enabledFrame = frame;
					if (now && !b.awake)
					{
						b.awake = true;
						Call(b, "Awake");
					}
					Call(b, now ? "OnEnable" : "OnDisable");
				}
		}

		static void Remove(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (GameObject o in Tree(go))
					o.destroyed = true;
				Sync(go);
				foreach (GameObject o in Tree(go))
				{
					objects.Remove(o);
					behaviours.RemoveAll(b => b.gameObject == o);
				}
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				return;
			}
			Component c = (Component)obj;
			c.destroyed = true;
			Sync(c.gameObject);
			c.gameObject.components.Remove(c);
			behaviours.Remove(c as MonoBehaviour);
		}

		/// <summary>Copies a hierarchy into the scene: new components, public fields copied, references into the original pointed at the copies.</summary>
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					{
						object value = f.GetValue(pair.Key);
						Object mapped;
						if (value is Object && map.TryGetValue((Object)value, out mapped))
							value = mapped;
						f.SetValue(pair.Value, value);
					}
			root.SetActive(true);
			foreach (GameObject o in Tree(root))
				o.inScene = true;
			Sync(root);
			return root;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.inScene = false;
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
				if (!(c is Transform))
					map[c] = copy.Add(c.GetType());
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Calls a method of any visibility by name, with value when it takes one; nothing when there is none.</summary>
		internal static void Call(object target, string method, object value = null)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method);
				if (m == null)
					continue;
				try
				{
					m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
				return;
			}
		}
	}
}
