// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): just the members that the game, the example and the tests call.
// Nothing renders; Engine.cs beside this file runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is ignored here; Unity uses it to place the component in the editor's
		/// component menu.
		/// </summary>
		public AddComponentMenu (string menuName)
		{
		}
	}

	/// <summary>
	/// Base of everything the engine owns; a destroyed object equals null.
	/// </summary>
	public class Object
	{
		private string m_name = "";
		internal bool m_destroyed = false;

		public virtual string name {
			get { return m_name; }
			set { m_name = value; }
		}

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_destroyed;
			bool bNull = (object)b == null || b.m_destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object exists)
		{
			return exists != null;
		}

		public override bool Equals (object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Clones a GameObject with its children and components; public fields are copied.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			// Only GameObjects can be cloned here: passing a component throws
			// InvalidCastException, unlike Unity, which clones the component's whole GameObject
			// and returns the matching component.
			GameObject clone = ((GameObject)original).CloneTree (null);
			clone.name = original.name + "(Clone)";
			clone.AwakeTree ();
			return clone;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			Engine.m_destroys.Add (obj);
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			T[] found = FindObjectsOfType<T> ();
			return found.Length > 0 ? found [0] : null;
		}

		/// <summary>
		/// Active GameObjects, or the components of active GameObjects, in creation order.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in Engine.m_objects) {
				if (!go.activeInHierarchy) {
					continue;
				}
				if (go is T) {
					found.Add (go as T);
				}
				foreach (Component c in go.m_components) {
					if (c is T) {
						found.Add (c as T);
					}
				}
			}
			return found.ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component> ();
		private bool m_active = true;
		private Transform m_transform;

		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			m_transform = new Transform ();
			Attach (m_transform);
			Engine.m_objects.Add (this);
		}

		public Transform transform {
			get { return m_transform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return m_active; }
		}

		public bool activeInHierarchy {
			get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			m_active = value;
			AwakeTree ();
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.m_objects) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		private void Attach (Component c)
		{
			c.m_gameObject = this;
			m_components.Add (c);
			Engine.m_components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// An object holds one MeshFilter at most: a second one is refused with null.
			if (typeof(T) == typeof(MeshFilter) && GetComponent<MeshFilter> () != null) {
				return null;
			}
			T c = new T ();
			Attach (c);
			AwakeTree ();
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in m_components) {
				if (c is T) {
					return c as T;
				}
			}
			return null;
		}

		public T[] GetComponents<T> () where T : class
		{
			List<T> found = new List<T> ();
			foreach (Component c in m_components) {
				if (c is T) {
					found.Add (c as T);
				}
			}
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			T found = GetComponent<T> ();
			// Inactive children are searched too, unlike Unity, whose GetComponentInChildren skips
			// components on inactive GameObjects unless includeInactive is passed.
			foreach (Transform child in transform) {
				if (found == null) {
					found = child.gameObject.GetComponentInChildren<T> ();
				}
			}
			return found;
		}

		/// <summary>
		/// Calls the method of that name, of any access, on each component.
		/// </summary>
		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage (methodName, options, new object[0]);
		}

		internal void SendMessage (string methodName, SendMessageOptions options, object[] args)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray ()) {
				received |= Engine.Invoke (c, methodName, args);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Awakes, once, each component of this object and its children that is now active.
		/// </summary>
		internal void AwakeTree ()
		{
			if (!activeInHierarchy) {
				return;
			}
			foreach (Component c in m_components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_awoken) {
					mb.m_awoken = true;
					Engine.Invoke (mb, "Awake", new object[0]);
				}
			}
			foreach (Transform child in transform) {
				child.gameObject.AwakeTree ();
			}
		}

		internal GameObject CloneTree (Transform parent)
		{
			GameObject go = new GameObject (name);
			go.tag = tag;
			go.m_active = m_active;
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (Component c in m_components) {
				if (c is Transform) {
					continue;
				}
				Component copy = (Component)Activator.CreateInstance (c.GetType ());
				// Only public instance fields are copied, and references are copied as they are,
				// so a clone still points at the original's objects. Unity also copies private
				// fields marked SerializeField and remaps references inside the cloned hierarchy
				// to the new copies.
				foreach (FieldInfo field in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
					field.SetValue (copy, field.GetValue (c));
				}
				go.Attach (copy);
			}
			foreach (Transform child in transform) {
				child.gameObject.CloneTree (go.transform);
			}
			return go;
		}

		internal void MarkDestroyed ()
		{
			foreach (Transform child in transform) {
				child.gameObject.MarkDestroyed ();
			}
			foreach (Component c in m_components) {
				c.m_destroyed = true;
			}
			m_destroyed = true;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject {
			get { return m_gameObject; }
		}

		public Transform transform {
			get { return m_gameObject.transform; }
		}

		public string tag {
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public override string name {
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public T GetComponent<T> () where T : class
		{
			return m_gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> () where T : class
		{
			return m_gameObject.GetComponents<T> ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			return m_gameObject.GetComponentInChildren<T> ();
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			m_gameObject.SendMessage (methodName, options);
		}
	}

	public class Behaviour : Component
	{
		private bool m_enabled = true;

		public bool enabled {
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		/// <summary>
		/// Enabled, on an active object, and not destroyed.
		/// </summary>
		internal bool IsRunning {
			get { return m_enabled && !m_destroyed && m_gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken = false;
		internal bool m_started = false;

		public static void print (object message)
		{
			Debug.Log (message);
		}

		/// <summary>
		/// Runs to the first yield at once; the frame loop resumes it.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine co = new Coroutine (this, routine);
			if (co.Step ()) {
				Engine.m_coroutines.Add (co);
			}
			return co;
		}
	}

	public class WaitForSeconds
	{
		internal float m_seconds;

		public WaitForSeconds (float seconds)
		{
			m_seconds = seconds;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour m_owner;
		private IEnumerator m_routine;
		private int m_resumeFrame;
		private float m_resumeTime;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		internal bool Ready {
			get { return Engine.frameCount >= m_resumeFrame && Time.time >= m_resumeTime - 0.0001f; }
		}

		/// <summary>
		/// Runs to the next yield; false once the routine has ended.
		/// </summary>
		internal bool Step ()
		{
			if (!m_routine.MoveNext ()) {
				return false;
			}
			WaitForSeconds wait = m_routine.Current as WaitForSeconds;
			m_resumeFrame = Engine.frameCount + 1;
			m_resumeTime = Time.time + (wait != null ? wait.m_seconds : 0);
			return true;
		}
	}

	/// <summary>
	/// Position, rotation and scale relative to the parent; rotation is not applied to positions.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform m_parent;
		private List<Transform> m_children = new List<Transform> ();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return m_parent; }
			set {
				if (m_parent != null) {
					m_parent.m_children.Remove (this);
				}
				m_parent = value;
				if (value != null) {
					value.m_children.Add (this);
				}
			}
		}

		public Vector3 lossyScale {
			get { return m_parent == null ? localScale : Vector3.Scale (m_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale (m_parent.lossyScale, localPosition); }
			set {
				if (m_parent == null) {
					localPosition = value;
				} else {
					Vector3 scale = m_parent.lossyScale;
					Vector3 offset = value - m_parent.position;
					localPosition = new Vector3 (offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
				}
			}
		}

		public Quaternion rotation {
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse (m_parent.rotation) * value; }
		}

		public int childCount {
			get { return m_children.Count; }
		}

		public Transform GetChild (int index)
		{
			return m_children [index];
		}

		public IEnumerator GetEnumerator ()
		{
			return m_children.ToArray ().GetEnumerator ();
		}
	}
}
