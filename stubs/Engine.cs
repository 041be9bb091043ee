// Stand-in for the Unity engine's object model and player loop: objects, components, transforms,
// the MonoBehaviour messages, invokes and coroutines, scene loading, trigger contacts, and the
// calls that the host program makes to build scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }
		/// <summary>A destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static GameObject Instantiate(GameObject original) { return Host.Copy(original, original.transform.position, original.transform.rotation); }
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) { return Host.Copy(original, position, rotation); }
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { GameObject go = obj as GameObject; if (go) Host.s_Destroy.Add(go); }
		public static void DontDestroyOnLoad(Object target) { ((target as GameObject) ?? ((Component)target).gameObject).m_Kept = true; }
		/// <summary>Active objects only; null when there is none.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.Active())
				foreach (Component c in go.m_Components)
					if (c is T t) return t;
			return null;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_Self = true, m_Prefab, m_Kept;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }

		/// <summary>A Transform type among the components replaces the plain Transform, as RectTransform does.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Type t = Array.Find(components, c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform);
			transform = (Transform)Attach((Component)Activator.CreateInstance(t));
			Host.s_Objects.Add(this);
			foreach (Type c in components)
				if (c != t) Attach((Component)Activator.CreateInstance(c));
		}

		public bool activeSelf { get { return m_Self; } }
		public bool activeInHierarchy { get { return m_Self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>A prefab is kept out of the scene: never awoken, updated or found.</summary>
		internal bool InScene { get { Transform t = transform; while (t.parent != null) t = t.parent; return !t.gameObject.m_Prefab && !m_Destroyed; } }

		public void SetActive(bool value)
		{
			if (m_Self == value) return;
			bool was = activeInHierarchy;
			m_Self = value;
			if (was != activeInHierarchy) Host.Activate(this, value);
		}

		public bool CompareTag(string t) { return tag == t; }
		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_Components)
				if (c is T t) return t;
			return null;
		}
		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		Component Attach(Component c)
		{
			c.gameObject = this;
			m_Components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				Host.s_Behaviours.Add(b);
				if (activeInHierarchy && !Host.s_Building && InScene) Host.Enable(b);
			}
			return c;
		}

		/// <summary>Calls the method of that name, private ones too, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no script here defines is passed over without a word in this
			// stub, unlike Unity, whose SendMessage logs an error for a message with no receiver
			// unless SendMessageOptions.DontRequireReceiver is given.
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour) Host.Send(c, methodName, value == null ? new object[0] : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	/// <summary>Positions are translations only: a child's position is its parent's plus its own.</summary>
	public class Transform : Component
	{
		Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// Kept as a plain field in this stub: a parent's rotation neither turns its children nor
		/// moves their positions, unlike Unity, where rotation is the world rotation built from the
		/// parents' rotations.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}
		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = p;
			}
		}
		internal void Relink(Transform parent) { m_Parent = parent; m_Children = new List<Transform>(); if (parent != null) parent.m_Children.Add(this); }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		/// <summary>
		/// Only direct children are matched, by their exact name, in this stub, unlike Unity, whose
		/// Transform.Find also follows a path such as "a/b" down the hierarchy.
		/// </summary>
		public Transform FindChild(string n) { return m_Children.Find(c => c.name == n); }
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Equal to localPosition in this stub, unlike Unity, where anchoredPosition3D is measured
		/// from the anchors of the RectTransform.
		/// </summary>
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
	}

	public class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class MonoBehaviour : Component
	{
		internal bool m_Awoken, m_Enabled, m_Started;

		/// <summary>Runs after that many seconds of scaled time, even while the object is inactive.</summary>
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.s_Invokes.Add(new Host.Call { m_Owner = this, m_Method = methodName, m_Due = Time.time + time, m_Repeat = repeatRate }); }
		public void CancelInvoke(string methodName)
		{
			foreach (Host.Call c in Host.s_Invokes.FindAll(c => c.m_Owner == this && c.m_Method == methodName)) c.m_Cancelled = true;
			Host.s_Invokes.RemoveAll(c => c.m_Cancelled);
		}
		public bool IsInvoking(string methodName) { return Host.s_Invokes.Exists(c => c.m_Owner == this && c.m_Method == methodName); }
		/// <summary>Runs to its first yield now; stops when its object is deactivated or destroyed.</summary>
		public void StartCoroutine(IEnumerator routine) { Host.Step(new Host.Routine { m_Owner = this, m_Body = routine }); }
		public void StartCoroutine(string methodName, object value) { StartCoroutine((IEnumerator)Host.Send(this, methodName, new[] { value })); }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>What the host program calls: scene registry, frames and application focus.</summary>
	public static class Host
	{
		internal class Call { internal MonoBehaviour m_Owner; internal string m_Method; internal float m_Due, m_Repeat; internal bool m_Cancelled; }
		internal class Routine { internal MonoBehaviour m_Owner; internal IEnumerator m_Body; internal float m_Wake; internal int m_Frame; }

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Call> s_Invokes = new List<Call>();
		internal static readonly HashSet<GameObject> s_Destroy = new HashSet<GameObject>();
		static readonly List<Routine> s_Routines = new List<Routine>();
		static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> s_Methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		static HashSet<Tuple<Collider, Collider>> s_Contacts = new HashSet<Tuple<Collider, Collider>>();
		internal static bool s_Building;
		internal static int s_Frame = 0, s_Pending = -1;
		internal static SceneManagement.Scene s_Active;

		/// <summary>The live objects of the scene, in the order they were made; prefabs left out.</summary>
		public static IEnumerable<GameObject> Objects { get { return s_Objects.FindAll(o => o.InScene); } }

		/// <summary>The scene's objects that are active in the hierarchy.</summary>
		internal static IEnumerable<GameObject> Active()
		{
			foreach (GameObject go in s_Objects)
				if (go.activeInHierarchy && go.InScene) yield return go;
		}

		/// <summary>Forgets every object, scene, setting and pending call, for a new run.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects) Mark(go);
			s_Objects.Clear(); s_Behaviours.Clear(); s_Invokes.Clear(); s_Routines.Clear(); s_Scenes.Clear(); s_Contacts.Clear(); s_Destroy.Clear();
			s_Pending = -1; s_Frame = 0; s_Active = new SceneManagement.Scene { buildIndex = -1 };
			PlayerPrefs.DeleteAll(); Input.Clear();
			Time.time = Time.deltaTime = 0; Time.timeScale = 1;
			Application.isQuitRequested = false;
			Services.Reset();
		}

		/// <summary>Registers the next build index; build makes the scene's objects.</summary>
		public static void RegisterScene(string name, Action build) { s_Scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		internal static int SceneIndex(string name) { return s_Scenes.FindIndex(s => s.Key == name); }

		/// <summary>Keeps a built object and its children out of the scene, as a prefab to copy.</summary>
		public static GameObject Prefab(GameObject go) { go.m_Prefab = true; return go; }

		/// <summary>One frame: pending scene load, due Starts, Updates, due invokes and coroutines, LateUpdates, triggers, destroys.</summary>
		public static void Frame(float step)
		{
			if (s_Pending >= 0) Load();
			s_Frame++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (Live(b) && !b.m_Started) { b.m_Started = true; Send(b, "Start"); }
			Broadcast("Update");
			foreach (Call c in s_Invokes.ToArray())
			{
				if (c.m_Cancelled || c.m_Due > Time.time) continue;
				if (c.m_Repeat < 0) s_Invokes.Remove(c); else c.m_Due += c.m_Repeat;
				if (c.m_Owner) Send(c.m_Owner, c.m_Method); else s_Invokes.Remove(c);
			}
			foreach (Routine r in s_Routines.ToArray())
				if (s_Frame > r.m_Frame && Time.time >= r.m_Wake) { s_Routines.Remove(r); Step(r); }
			Broadcast("LateUpdate");
			Triggers();
			foreach (GameObject go in new List<GameObject>(s_Destroy)) Kill(go);
			s_Destroy.Clear();
			Input.Clear();
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (Live(b)) Send(b, "OnApplicationPause", paused);
		}

		static bool Live(MonoBehaviour b) { return b.m_Awoken && b.gameObject.activeInHierarchy && b.gameObject.InScene; }
		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (b.m_Started && Live(b)) Send(b, message);
		}

		static void Load()
		{
			int index = s_Pending;
			s_Pending = -1;
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.parent == null && !go.m_Kept) Kill(go);
			s_Active = new SceneManagement.Scene { name = s_Scenes[index].Key, buildIndex = index };
			int first = s_Behaviours.Count;
			s_Building = true;
			try { s_Scenes[index].Value(); }
			finally { s_Building = false; }
			// Awake and OnEnable after the whole scene is built, in the order the objects were made.
			foreach (MonoBehaviour b in s_Behaviours.GetRange(first, s_Behaviours.Count - first))
				if (b.gameObject.activeInHierarchy && b.gameObject.InScene) Enable(b);
		}

		internal static void Enable(MonoBehaviour b)
		{
			if (!b.m_Awoken) { b.m_Awoken = true; Send(b, "Awake"); }
			if (!b.m_Enabled && b.gameObject.activeInHierarchy) { b.m_Enabled = true; Send(b, "OnEnable"); }
		}

		static void Walk(GameObject go, Action<GameObject> action)
		{
			action(go);
			foreach (Transform t in go.transform.m_Children.ToArray()) Walk(t.gameObject, action);
		}

		internal static void Activate(GameObject go, bool active)
		{
			if (s_Building || !go.InScene) return;
			Walk(go, o =>
			{
				foreach (Component c in o.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					if (active && o.activeInHierarchy) Enable(b);
					else if (!active && b.m_Enabled) { b.m_Enabled = false; Send(b, "OnDisable"); }
				}
			});
		}

		static void Kill(GameObject go)
		{
			if (go.m_Destroyed) return;
			if (go.activeInHierarchy) Activate(go, false);
			if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
			Walk(go, Mark);
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		static void Mark(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
		}

		/// <summary>Copies an object with its children and components, pointing references inside the copy at the copy, and awakes it.</summary>
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(original, null, map);
			foreach (Object o in map.Values)
				for (Type t = o.GetType(); o is Component && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(o, Remap(f.GetValue(o), map));
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) Activate(copy, true);
			return copy;
		}

		static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject c = (GameObject)o.Copy();
			c.m_Prefab = c.m_Kept = false;
			c.m_Components = new List<Component>();
			map[o] = c;
			s_Objects.Add(c);
			foreach (Component k in o.m_Components)
			{
				Component n = (Component)k.Copy();
				n.gameObject = c;
				map[k] = n;
				c.m_Components.Add(n);
				MonoBehaviour b = n as MonoBehaviour;
				if (b != null) { b.m_Awoken = b.m_Enabled = b.m_Started = false; s_Behaviours.Add(b); }
			}
			c.transform = (Transform)map[o.transform];
			c.transform.Relink(parent);
			foreach (Transform t in o.transform.m_Children) Clone(t.gameObject, c.transform, map);
			return c;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object to;
			if ((object)o != null && map.TryGetValue(o, out to)) return to;
			Array a = value as Array;
			if (a == null) return value;
			a = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
			return a;
		}

		/// <summary>Calls a method by name, private ones too; an exception is logged, as Unity does.</summary>
		internal static object Send(Component target, string name, params object[] args)
		{
			Tuple<Type, string, int> key = Tuple.Create(target.GetType(), name, args.Length);
			MethodInfo m;
			if (!s_Methods.TryGetValue(key, out m))
			{
				for (Type t = target.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo i in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (i.Name == name && i.GetParameters().Length <= args.Length && (m == null || i.GetParameters().Length == args.Length)) m = i;
				s_Methods[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(target, Array.ConvertAll(m.GetParameters(), p => args[p.Position])); }
			catch (TargetInvocationException e) { Debug.Log("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException); return null; }
		}

		internal static void Step(Routine r)
		{
			if (!r.m_Owner || !r.m_Owner.gameObject.activeInHierarchy || !r.m_Body.MoveNext()) return;
			WaitForSeconds w = r.m_Body.Current as WaitForSeconds;
			r.m_Wake = w == null ? Time.time : Time.time + w.m_Seconds;
			r.m_Frame = s_Frame;
			s_Routines.Add(r);
		}

		/// <summary>Two active colliders, one a trigger, that begin to overlap send OnTriggerEnter to the scripts of each one's own object.</summary>
		static void Triggers()
		{
			List<Collider> live = new List<Collider>();
			foreach (GameObject go in Active())
				foreach (Component c in go.m_Components)
					if (c is Collider) live.Add((Collider)c);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Tuple<Collider, Collider>> begun = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					// A trigger and any other collider are enough here, unlike Unity, which also
					// needs a Rigidbody on one of the two before it sends trigger messages. Only
					// OnTriggerEnter is ever sent from this loop, never OnTriggerStay or
					// OnTriggerExit.
					if (!(live[i].isTrigger || live[j].isTrigger) || !live[i].Overlaps(live[j])) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(live[i], live[j]);
					now.Add(pair);
					if (!s_Contacts.Contains(pair)) begun.Add(pair);
				}
			s_Contacts = now;
			foreach (Tuple<Collider, Collider> p in begun)
			{
				Touch(p.Item1, p.Item2);
				Touch(p.Item2, p.Item1);
			}
			// A collider deactivated by a trigger loses its contacts, so it can touch again when reused.
			s_Contacts.RemoveWhere(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy);
		}

		static void Touch(Collider self, Collider other)
		{
			foreach (Component c in self.gameObject.m_Components.ToArray())
				if (c is MonoBehaviour && Live((MonoBehaviour)c)) Send(c, "OnTriggerEnter", other);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	/// <summary>A load takes effect at the start of the next frame.</summary>
	public static class SceneManager
	{
		public static Scene GetActiveScene() { return Host.s_Active; }
		public static void LoadScene(int sceneBuildIndex) { Host.s_Pending = sceneBuildIndex; }
		/// <summary>
		/// A name that was never registered gives a pending index of -1, so no load happens at all
		/// and nothing is logged, unlike Unity, which logs an error that the scene could not be
		/// loaded.
		/// </summary>
		public static void LoadScene(string sceneName) { Host.s_Pending = Host.SceneIndex(sceneName); }
	}
}
