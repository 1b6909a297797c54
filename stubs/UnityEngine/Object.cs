// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
// A destroyed object equals null and is false, as in Unity. Messages and frames are run by Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = string.Empty;
		internal bool m_bDestroyed;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool bA = IsNull(a), bB = IsNull(b);
			if (bA || bB) return bA && bB;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : (other == null && IsNull(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Host.Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Host.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		public static void Destroy(Object obj) { Host.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go) go.transform.root.gameObject.m_bDontDestroy = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> pList = new List<Object>();
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) pList.Add(go);
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c)) pList.Add(c);
			}
			return pList.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_bActiveSelf = true;
		internal bool m_bWasActive;       // active in hierarchy as last seen by the engine
		internal bool m_bAsset;           // part of a prefab or asset: no messages, not found
		internal bool m_bPending;         // being built (scene load, clone): messages wait
		internal bool m_bDontDestroy;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Host.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted, while Unity throws a UnityException when the tag is not defined
		/// in the tag manager.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public bool activeSelf { get { return m_bActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_bAsset || m_bDestroyed || !m_bActiveSelf) return false;
				Transform p = m_Transform.m_Parent;
				return p == null || p.m_GameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value) return;
			m_bActiveSelf = value;
			Host.Refresh(this);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> pList = new List<T>();
			foreach (Component c in m_Components)
				if (c is T && !c.m_bDestroyed) pList.Add((T)(object)c);
			return pList.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> pList = new List<T>();
			Collect(this, pList, true);
			return pList.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> pList, bool bRoot)
		{
			if (!bRoot && !go.m_bActiveSelf) return;
			foreach (Component c in go.m_Components)
				if (c is T && !c.m_bDestroyed) pList.Add((T)(object)c);
			foreach (Transform child in go.m_Transform.m_Children)
				Collect(child.m_GameObject, pList, false);
		}

		public T GetComponentInParent<T>()
		{
			// Inactive objects on the way up are searched too, whereas Unity's
			// GetComponentInParent without includeInactive returns components only from active
			// GameObjects.
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				Component c = t.m_GameObject.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Host.Added(c);
			return c;
		}

		public void SendMessage(string methodName) { Host.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Host.SendMessage(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			// Only a whole name matches here, whereas Unity's GameObject.Find also takes a path
			// such as parent/child.
			foreach (GameObject go in Host.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> pList = new List<GameObject>();
			foreach (GameObject go in Host.SceneObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) pList.Add(go);
			return pList.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.m_Transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		internal override string GetName() { return m_GameObject != null ? m_GameObject.name : base.GetName(); }
		internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
	}

	// Positions: a child's world position is its parent's position plus its local position times the
	// parent's scale (rotation is kept but not applied: nothing is drawn).
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (ReferenceEquals(m_Parent, value)) return;
				// World position and scale are kept but world rotation is not, unlike Unity's
				// parent setter, which keeps all three.
				Vector3 vPos = position, vScale = lossyScale;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = vPos;
				Vector3 vParent = value != null ? value.lossyScale : Vector3.one;
				m_LocalScale = new Vector3(Div(vScale.x, vParent.x), Div(vScale.y, vParent.y), Div(vScale.z, vParent.z));
				Host.Refresh(m_GameObject);
			}
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string szPart in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t.m_Children)
					if (child.m_GameObject.name == szPart) { found = child; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition); }
			set
			{
				if (m_Parent == null) { m_LocalPosition = value; return; }
				Vector3 s = m_Parent.lossyScale, d = value - m_Parent.position;
				m_LocalPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set
			{
				// Subtracting Euler angles gives the same result as Unity's
				// Quaternion.Inverse(parent.rotation) * value only when the rotations share one
				// axis.
				Vector3 e = value.eulerAngles - (m_Parent == null ? Vector3.zero : m_Parent.rotation.eulerAngles);
				m_LocalRotation = Quaternion.Euler(e.x, e.y, e.z);
			}
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			// relativeTo is ignored, so Space.World turns about local axes as Space.Self does,
			// unlike Unity; Euler(axis * angle) equals Unity's turn about axis only for a unit
			// axis along x, y or z.
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(axis.x * angle, axis.y * angle, axis.z * angle);
		}

		internal void CopyLocal(Transform src)
		{
			m_LocalPosition = src.m_LocalPosition;
			m_LocalRotation = src.m_LocalRotation;
			m_LocalScale = src.m_LocalScale;
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_bEnabled = true;
		internal bool m_bAwoken;
		internal bool m_bEnableSent;

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				Host.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return m_bEnabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
		internal virtual void EngineEnable() { }
		internal virtual void EngineUpdate(float fDeltaTime) { }
	}

	public sealed class WaitForSeconds
	{
		internal float m_fSeconds;
		public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal int m_iMinFrame;
		internal float m_fResumeTime;
		internal bool m_bDone;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bStarted;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }

		Coroutine StartCoroutine(string methodName, object value, bool bHasValue)
		{
			object result = Host.Call(this, methodName, value, bHasValue);
			IEnumerator routine = result as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Host.StartCoroutine(this, routine);
		}
	}
}
