// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour): a plain host
// that lets the scripts run; lifecycle calls and frames are driven by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns the bare name; Unity's Object.ToString appends the type in parentheses, as in
		/// "name (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		// Destroyed at the end of the frame, as the engine does.
		public static void Destroy(Object obj) { if (!IsNull(obj)) Host.s_toDestroy.Add(obj); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.s_objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = ((GameObject)(clone is Component ? ((Component)clone).gameObject : clone)).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject go = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = GameObject.CloneTree(go, null, map);
			clone.name = go.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (clone.activeInHierarchy) clone.Activate();
			return (T)map[original];
		}

		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly Type[] s_engineBases = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object) };
		/// <summary>
		/// Copies every instance field the script declares, private and non-serialized ones
		/// included; Unity's Instantiate copies only serialized fields and leaves the rest at their
		/// defaults.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
			for (Type t = from.GetType(); Array.IndexOf(s_engineBases, t) < 0; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : v;
			if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			// Serializable plain classes are copied, not shared, as the engine does.
			if (v != null && !(v is string) && !(v is Delegate) && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = s_memberwiseClone.Invoke(v, null);
				for (Type t = v.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, Remap(f.GetValue(v), map));
				return copy;
			}
			return v;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		bool m_activeSelf = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AttachRaw(typeof(Transform));
			Host.s_objects.Add(this);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { Transform p = transform.parent; return m_activeSelf && !m_destroyed && (IsNull(p) || p.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == m_activeSelf) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (!was && activeInHierarchy) Activate();
			else if (was && !activeInHierarchy) Deactivate();
		}

		// Awake (once) and OnEnable for this object and its active children.
		internal void Activate()
		{
			foreach (Component c in m_components.ToArray())
			{
				if (c.m_destroyed || !activeInHierarchy) continue;
				if (!c.m_awoken) { c.m_awoken = true; Host.Call(c, "Awake"); }
				Behaviour b = c as Behaviour;
				if (b != null && b.m_enabled && activeInHierarchy) Host.Call(b, "OnEnable");
			}
			foreach (Transform child in transform.m_children.ToArray())
				if (child.gameObject.m_activeSelf && activeInHierarchy) child.gameObject.Activate();
		}
		void Deactivate()
		{
			// Only OnDisable is sent here; Unity also stops the object's running coroutines when
			// it is deactivated, while this stub leaves them in Host.s_coroutines.
			foreach (Component c in m_components.ToArray())
				if (c is Behaviour && ((Behaviour)c).m_enabled) Host.Call(c, "OnDisable");
			foreach (Transform child in transform.m_children.ToArray())
				if (child.gameObject.m_activeSelf) child.gameObject.Deactivate();
		}

		internal Component AttachRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = AttachRaw(type);
			if (activeInHierarchy)
			{
				c.m_awoken = true;
				Host.Call(c, "Awake");
				if (c is Behaviour && ((Behaviour)c).m_enabled && !c.m_destroyed) Host.Call(c, "OnEnable");
			}
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_components) if (!c.m_destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive, true);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive, bool self)
		{
			if (!self && !includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.m_children) child.gameObject.Collect(list, includeInactive, false);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.s_objects) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		internal static GameObject CloneTree(GameObject go, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(go.name);
			clone.m_activeSelf = go.m_activeSelf;
			clone.tag = go.tag;
			map[go] = clone;
			Transform t = clone.transform, from = go.transform;
			map[from] = t;
			t.m_parent = parent;
			if (parent != null) parent.m_children.Add(t);
			t.localPosition = from.localPosition;
			t.localRotation = from.localRotation;
			t.localScale = from.localScale;
			foreach (Component c in go.m_components)
				if (!(c is Transform) && !c.m_destroyed) map[c] = clone.AttachRaw(c.GetType());
			foreach (Transform child in from.m_children) CloneTree(child.gameObject, t, map);
			return clone;
		}

		internal void DestroyNow()
		{
			if (m_destroyed) return;
			Transform t = transform, p = t.m_parent;
			foreach (Transform child in t.m_children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in m_components.ToArray()) c.DestroyNow();
			m_destroyed = true;
			if (!IsNull(p)) p.m_children.Remove(t);
			Host.s_objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

		// What a built-in component does each frame (animation, navigation); scripts use Update instead.
		internal virtual void EngineUpdate() { }

		internal void DestroyNow()
		{
			if (m_destroyed) return;
			// Only OnDestroy is sent; Unity calls OnDisable first on an enabled behaviour of an
			// active object, then OnDestroy.
			if (m_awoken) Host.Call(this, "OnDestroy");
			m_destroyed = true;
			m_gameObject.m_components.Remove(this);
			Host.s_coroutines.RemoveAll(c => c.m_owner == this);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (value == m_enabled) return;
				m_enabled = value;
				if (m_gameObject.activeInHierarchy && m_awoken) Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		/// <summary>
		/// Starts even on an inactive object; Unity refuses to start a coroutine there and logs an
		/// error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_owner = this, m_routine = routine };
			if (c.Step()) Host.s_coroutines.Add(c);
			return c;
		}
		public void StopAllCoroutines() { Host.s_coroutines.RemoveAll(c => c.m_owner == this); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		int m_frame;
		float m_resumeTime;

		// Runs to the next yield; false when the routine has ended.
		internal bool Step()
		{
			if (!m_routine.MoveNext()) return false;
			m_frame = Time.frameCount;
			WaitForSeconds wait = m_routine.Current as WaitForSeconds;
			m_resumeTime = wait != null ? Time.time + wait.m_seconds : 0;
			return true;
		}
		/// <summary>
		/// Any yield value other than WaitForSeconds resumes on the next frame, a nested Coroutine
		/// included; Unity waits for a yielded Coroutine to finish.
		/// </summary>
		internal bool Ready { get { return Time.frameCount > m_frame && Time.time >= m_resumeTime; } }
	}
}
