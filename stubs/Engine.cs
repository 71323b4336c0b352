// Stand-in for the Unity engine, which these machines lack: its object model (Object, GameObject,
// Component, Transform, MonoBehaviour) and its player loop. Engine.RegisterLevel and Engine.Frame take
// the place of Unity's scene files and main loop; nothing is rendered. Positions ignore rotation and
// the parents' scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed, m_doomed;
		public string name { get; set; }

		// Like Unity's, a destroyed object is equal to null and false.
		public static implicit operator bool(Object a_obj) { return !ReferenceEquals(a_obj, null) && !a_obj.m_destroyed; }
		public static bool operator ==(Object a_lhs, Object a_rhs) { return (!a_lhs && !a_rhs) || ReferenceEquals(a_lhs, a_rhs); }
		public static bool operator !=(Object a_lhs, Object a_rhs) { return !(a_lhs == a_rhs); }

		/// <summary> Removes the object at the end of the frame, or at once outside a frame. </summary>
		public static void Destroy(Object a_obj)
		{
			if (!a_obj || a_obj is Transform)
				return;
			if (Engine.s_inFrame)
			{
				Engine.Doom(a_obj);
				Engine.s_doomed.Add(a_obj);
			}
			else
				Engine.Remove(a_obj);
		}

		public static void DontDestroyOnLoad(Object a_obj)
		{
			((a_obj as Component)?.gameObject ?? (GameObject)a_obj).m_keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		/// <summary> The loaded and active objects of that type. </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.s_objects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_components).OfType<T>().ToArray();
		}

		/// <summary> Clones a GameObject with its components and children; the clone wakes as a new object. </summary>
		public static T Instantiate<T>(T a_original) where T : Object
		{
			Engine.s_loading++;
			GameObject clone = Clone((GameObject)(Object)a_original, null);
			Engine.s_loading--;
			Engine.WakeTree(clone);
			return (T)(Object)clone;
		}

		static GameObject Clone(GameObject a_original, Transform a_parent)
		{
			GameObject clone = new GameObject(a_original.name + (a_parent ? "" : "(Clone)"));
			clone.m_active = a_original.m_active;
			clone.transform.parent = a_parent;
			clone.transform.localPosition = a_original.transform.localPosition;
			clone.transform.localScale = a_original.transform.localScale;
			foreach (Component component in a_original.m_components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				copy.m_awake = copy.m_enabled = copy.m_started = false;
				clone.m_components.Add(copy);
			}
			foreach (Transform child in a_original.transform.m_children)
				Clone(child.gameObject, clone.transform);
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_keep;

		public GameObject(string a_name = "New Game Object")
		{
			name = a_name;
			transform = new Transform { gameObject = this };
			m_components.Add(transform);
			Engine.s_objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary> Outside a level load, the new component wakes at once when the object is active. </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			m_components.Add(component);
			Engine.Wake(component);
			return component;
		}

		public T GetComponent<T>() { return m_components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return m_components.OfType<T>().ToArray(); }

		public void SetActive(bool a_value) { Engine.Change(this, () => m_active = a_value); }

		/// <summary> Calls the method of that name, whatever its access, on each script of the object. </summary>
		public void SendMessage(string a_methodName, object a_value = null)
		{
			foreach (Component component in m_components.ToArray())
				Engine.Send(component, a_methodName, a_value);
		}
	}

	public class Component : Object
	{
		internal bool m_awake, m_enabled, m_started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		/// <summary> Runs the routine at once up to its first yield; on an inactive object it starts nothing. </summary>
		public Coroutine StartCoroutine(IEnumerator a_routine)
		{
			if (!gameObject.activeInHierarchy)
				return null;
			Coroutine coroutine = new Coroutine { m_owner = this, m_routine = a_routine };
			Engine.s_coroutines.Add(coroutine);
			Engine.Step(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal double m_resumeAt;
		internal int m_frame;
		internal bool m_stopped;
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		public Vector3 lossyScale { get { return m_parent ? Vector3.Scale(m_parent.lossyScale, localScale) : localScale; } }
		public Vector3 position
		{
			get { return m_parent ? m_parent.position + localPosition : localPosition; }
			set { localPosition = m_parent ? value - m_parent.position : value; }
		}

		/// <summary> Keeps the world position, as Unity does. </summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Engine.Change(gameObject, () =>
				{
					Vector3 world = position;
					m_parent?.m_children.Remove(this);
					m_parent = value;
					m_parent?.m_children.Add(this);
					position = world;
				});
			}
		}

		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int a_index) { return m_children[a_index]; }
	}

	/// <summary> The player loop: level loads, script messages, coroutines, trigger contacts and destruction. </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<Object> s_doomed = new List<Object>();
		static readonly Dictionary<string, Action> s_levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();
		internal static bool s_inFrame;
		internal static int s_loading, s_frame;
		internal static double s_time;

		/// <summary> Registers the code that builds a level, in place of Unity's scene file. </summary>
		public static void RegisterLevel(string a_name, Action a_builder) { s_levels[a_name] = a_builder; }

		/// <summary> A clean world: no objects, coroutines or preferences, and the clock at 0. </summary>
		public static void Reset()
		{
			foreach (GameObject obj in s_objects.ToArray())
				Remove(obj);
			s_coroutines.Clear();
			s_doomed.Clear();
			s_contacts.Clear();
			s_time = s_frame = s_loading = 0;
			s_inFrame = false;
			Time.deltaTime = 1f / 60f;
			PlayerPrefs.DeleteAll();
			Gizmos.drawn.Clear();
			Application.openedURL = null;
		}

		internal static void LoadLevel(string a_name)
		{
			foreach (GameObject obj in s_objects.Where(o => !o.transform.parent && !o.m_keep).ToArray())
				Remove(obj);
			Application.loadedLevelName = a_name;
			int first = s_objects.Count;
			s_loading++;
			s_levels[a_name]();
			s_loading--;
			WakeObjects(s_objects.Skip(first).ToArray());
		}

		/// <summary> One frame of a_deltaTime seconds. </summary>
		public static void Frame(float a_deltaTime)
		{
			s_inFrame = true;
			s_frame++;
			s_time += a_deltaTime;
			Time.deltaTime = a_deltaTime;
			foreach (Component component in Components())
			{
				if (component.m_enabled && !component.m_started)
				{
					component.m_started = true;
					Send(component, "Start");
				}
			}
			Broadcast("Update");
			foreach (Coroutine coroutine in s_coroutines.ToArray())
			{
				if (!coroutine.m_stopped && coroutine.m_frame < s_frame && s_time + 1e-5 >= coroutine.m_resumeAt)
					Step(coroutine);
			}
			Broadcast("LateUpdate");
			Contacts();
			s_inFrame = false;
			foreach (Object obj in s_doomed.ToArray())
				Remove(obj);
			s_doomed.Clear();
		}

		static Component[] Components() { return s_objects.SelectMany(o => o.m_components).ToArray(); }

		static void Broadcast(string a_message)
		{
			foreach (Component component in Components())
			{
				if (component.m_enabled && component.m_started)
					Send(component, a_message);
			}
		}

		/// <summary> Sends OnTriggerEnter2D to both objects when two boxes, one a trigger, begin to overlap. </summary>
		static void Contacts()
		{
			Collider2D[] colliders = Components().OfType<Collider2D>().Where(c => c.m_enabled).ToArray();
			HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b) || !contacts.Add((a, b)) || s_contacts.Contains((a, b)))
						continue;
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
					b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
			}
			s_contacts = contacts;
		}

		internal static void Step(Coroutine a_coroutine)
		{
			a_coroutine.m_frame = s_frame;
			if (!a_coroutine.m_routine.MoveNext())
			{
				a_coroutine.m_stopped = true;
				s_coroutines.Remove(a_coroutine);
				return;
			}
			WaitForSeconds wait = a_coroutine.m_routine.Current as WaitForSeconds;
			a_coroutine.m_resumeAt = wait != null ? s_time + wait.m_seconds : 0;
		}

		internal static void StopCoroutines(Component a_owner)
		{
			foreach (Coroutine coroutine in s_coroutines.Where(c => c.m_owner == (object)a_owner).ToArray())
			{
				coroutine.m_stopped = true;
				s_coroutines.Remove(coroutine);
			}
		}

		/// <summary> Calls a script's message, whatever its access; other components have none. </summary>
		internal static void Send(Component a_component, string a_name, object a_value = null)
		{
			if (a_component.m_doomed || !(a_component is MonoBehaviour))
				return;
			Type type = a_component.GetType();
			if (!s_methods.TryGetValue((type, a_name), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == a_name && m.GetParameters().Length <= 1);
				s_methods[(type, a_name)] = method;
			}
			method?.Invoke(a_component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { a_value }, null);
		}

		/// <summary> Awake once, then OnEnable, for a component whose object is active in the hierarchy. </summary>
		internal static void Wake(Component a_component)
		{
			if (s_loading > 0 || a_component.m_doomed || a_component.m_enabled || !a_component.gameObject.activeInHierarchy)
				return;
			a_component.m_enabled = true;
			if (!a_component.m_awake)
			{
				a_component.m_awake = true;
				Send(a_component, "Awake");
			}
			Send(a_component, "OnEnable");
		}

		static IEnumerable<GameObject> Tree(GameObject a_root)
		{
			return new[] { a_root }.Concat(a_root.transform.m_children.ToArray().SelectMany(t => Tree(t.gameObject)));
		}

		internal static void WakeTree(GameObject a_root) { WakeObjects(Tree(a_root).ToArray()); }

		/// <summary> Wakes the objects' components, in the order given. </summary>
		static void WakeObjects(GameObject[] a_objects)
		{
			foreach (GameObject obj in a_objects)
				foreach (Component component in obj.m_components.ToArray())
					Wake(component);
		}

		/// <summary> Applies a change to activity or parenting: what goes inactive stops its coroutines, what comes active wakes. </summary>
		internal static void Change(GameObject a_root, Action a_change)
		{
			GameObject[] before = Tree(a_root).Where(o => o.activeInHierarchy).ToArray();
			a_change();
			foreach (GameObject obj in before.Where(o => !o.activeInHierarchy))
			{
				foreach (Component component in obj.m_components)
				{
					component.m_enabled = false;
					StopCoroutines(component);
				}
			}
			WakeTree(a_root);
		}

		internal static void Doom(Object a_obj)
		{
			a_obj.m_doomed = true;
			if (a_obj is Component component)
				StopCoroutines(component);
			else
				foreach (GameObject obj in Tree((GameObject)a_obj))
					foreach (Component part in obj.m_components)
						Doom(part);
		}

		internal static void Remove(Object a_obj)
		{
			if (a_obj.m_destroyed)
				return;
			Doom(a_obj);
			if (a_obj is Component component)
			{
				component.m_destroyed = true;
				component.gameObject.m_components.Remove(component);
				return;
			}
			GameObject obj = (GameObject)a_obj;
			obj.transform.m_parent?.m_children.Remove(obj.transform);
			foreach (GameObject part in Tree(obj).ToArray())
			{
				part.m_destroyed = true;
				part.m_components.ForEach(c => c.m_destroyed = true);
				s_objects.Remove(part);
			}
		}
	}
}
