// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform and MonoBehaviour,
// written from what src/ calls. Host runs their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			if (obj != null)
				Host.destroys.Add(obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Rotation is ignored and original must be a GameObject, unlike Unity, which applies
			// the rotation and also clones components.
			GameObject copy = Host.Copy((GameObject)original);
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		bool active = true;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Host.Sync(this);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Add(typeof(T));
		}

		internal Component Add(Type type)
		{
			Host.constructing = true;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type);
			}
			finally
			{
				Host.constructing = false;
			}
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
			{
				Host.behaviours.Add((MonoBehaviour)c);
				Host.Sync(this);
			}
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A name that no behaviour has is ignored silently, unlike Unity, whose default
			// requires a receiver and logs an error.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Host.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				Host.Sync(gameObject);
			}
		}

		public Vector3 position
		{
			// Adds parent positions only and ignores parent scale and rotation, which Unity
			// applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool live, started, awake;
		internal int enabledFrame;

		internal bool Live
		{
			get { return !destroyed && !gameObject.destroyed && gameObject.inScene && gameObject.activeInHierarchy; }
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invoke { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
	}
}
