// Stand-in for the Unity engine, which is not rebuilt: only the types and members that
// src/Tranformation.cs and the start (example/) call. The world is static: the live objects
// in the order they were made, the stored PlayerPrefs, and the coroutines waiting on game
// time, which passes only when Engine.Pass is called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		static List<(float due, int order, IEnumerator routine)> waiting = new List<(float, int, IEnumerator)>();
		static float time;
		static int started;

		// A new start of the game: an empty world at time 0, with nothing stored.
		public static void Reset()
		{
			objects.Clear();
			waiting.Clear();
			PlayerPrefs.values.Clear();
			time = 0;
		}

		// Runs the routine to its next yield and, if it yields, queues it for when its wait ends.
		// An exception ends the routine and is printed, as the engine logs it.
		internal static void Run(IEnumerator routine, float now)
		{
			try
			{
				if (!routine.MoveNext())
				{
					return;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waiting.Add((now + (wait == null ? 0 : wait.seconds), started++, routine));
		}

		internal static void Start(IEnumerator routine)
		{
			Run(routine, time);
		}

		// Lets game time pass, resuming in time order each coroutine that falls due on the way.
		public static void Pass(float seconds)
		{
			// Unlike Unity, which calls Update every frame, here no per-frame callback ever runs;
			// only queued coroutines move on.
			float end = time + seconds;
			while (true)
			{
				var next = waiting.Where(w => w.due <= end).OrderBy(w => w.due).ThenBy(w => w.order).FirstOrDefault();
				if (next.routine == null)
				{
					break;
				}
				waiting.Remove(next);
				time = next.due;
				Run(next.routine, time);
			}
			time = end;
		}

		internal static string Format(params float[] values)
		{
			return "(" + string.Join(", ", values.Select(v => v.ToString(CultureInfo.InvariantCulture))) + ")";
		}
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool alive => !destroyed;

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && o.alive;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Unlike Unity, this removes a GameObject at once rather than at the end of the frame, and
		/// a Component passed in is ignored, while Unity would remove it.
		/// </summary>
		public static void Destroy(Object o)
		{
			GameObject g = o as GameObject;
			if (g != null && !g.destroyed)
			{
				g.transform.parent = null;
				g.Remove();
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get; private set; } = true;

		public Transform transform { get; }

		public GameObject gameObject => this;

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		// Depth first, on active objects only, as the engine searches.
		public T GetComponentInChildren<T>()
		{
			if (!activeSelf)
			{
				return default;
			}
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found != null)
				{
					break;
				}
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// Unlike Unity, where a message with no receiver logs an error by default, a missing
		/// method is skipped silently here.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToList())
			{
				c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(c, null);
			}
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.transform.parent = parent;
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
			{
				copy.components.Add(c.Clone(copy));
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		internal void Remove()
		{
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children)
			{
				child.gameObject.Remove();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		internal override bool alive => gameObject.alive;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		internal Component Clone(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Transform Find(string n)
		{
			return children.FirstOrDefault(c => c.name == n);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Unlike Unity, the routine keeps running after its object is destroyed or hidden, and
		/// nothing is returned to stop it by.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Start(routine);
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum RigidbodyConstraints
	{
		None = 0
	}

	public class Rigidbody : Component
	{
		public float drag;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}

	// The engine's BoxCollider and Renderer are not Behaviours, but have the same enabled switch.
	public class BoxCollider : Behaviour
	{
	}

	public class Renderer : Behaviour
	{
	}

	public class Camera : Behaviour
	{
	}

	public class Canvas : Behaviour
	{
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

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public override string ToString() => Engine.Format(x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		public override string ToString() => Engine.Format(x, y, z, w);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held only in memory and cleared by Engine.Reset, unlike Unity's PlayerPrefs, which
		/// persist between runs.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class SpaceAttribute : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
	}
}

namespace UnityEngine.SceneManagement
{
	// The script names this namespace and uses nothing in it.
	public static class SceneManager
	{
	}
}
