// Stand-in for the Unity engine's player loop: the part of the engine that the host (the example
// or a test) drives. It keeps the scene, calls the scripts' messages and runs one frame at a time.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> m_objects = new List<GameObject> ();
		internal static List<Component> m_components = new List<Component> ();
		internal static List<Object> m_destroys = new List<Object> ();
		internal static List<Coroutine> m_coroutines = new List<Coroutine> ();
		private static HashSet<(Collider2D, Collider2D)> m_contacts = new HashSet<(Collider2D, Collider2D)> ();
		private static Dictionary<(System.Type, string, int), MethodInfo> m_methods = new Dictionary<(System.Type, string, int), MethodInfo> ();

		internal static int frameCount { get; private set; }

		/// <summary>
		/// Destroys every object of the scene and starts an empty one at time 0.
		/// </summary>
		public static void NewScene ()
		{
			foreach (GameObject go in m_objects) {
				go.MarkDestroyed ();
			}
			m_objects.Clear ();
			m_components.Clear ();
			m_destroys.Clear ();
			m_coroutines.Clear ();
			m_contacts.Clear ();
			frameCount = 0;
			Input.Reset ();
			Application.quitRequested = false;
		}

		/// <summary>
		/// One frame of 0.02 s: Start, FixedUpdate, the 2D trigger messages, Update, coroutines, the tweens'
		/// Update, then the frame's destroys.
		/// </summary>
		public static void RunFrame ()
		{
			// What the host destroyed between frames, as a button does during a frame, is gone
			// before this one.
			DestroyQueued ();
			frameCount++;
			RunStarts ();
			Send ("FixedUpdate", false);
			Physics2D.Step (m_components.ToArray (), m_contacts);
			RunStarts ();
			Send ("Update", false);
			foreach (Coroutine co in m_coroutines.ToArray ()) {
				if (co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy || (co.Ready && !co.Step ())) {
					m_coroutines.Remove (co);
				}
			}
			Send ("Update", true);
			DestroyQueued ();
			Input.EndFrame ();
		}

		private static void DestroyQueued ()
		{
			if (m_destroys.Count == 0) {
				return;
			}
			foreach (Object obj in m_destroys.ToArray ()) {
				DestroyNow (obj);
			}
			m_destroys.Clear ();
			m_objects.RemoveAll (o => o.m_destroyed);
			m_components.RemoveAll (o => o.m_destroyed);
		}

		private static void RunStarts ()
		{
			foreach (Component c in m_components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_awoken && !mb.m_started && mb.IsRunning) {
					mb.m_started = true;
					Invoke (mb, "Start", new object[0]);
				}
			}
		}

		private static void Send (string message, bool tweens)
		{
			foreach (Component c in m_components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_started && mb.IsRunning && (mb is UITweener) == tweens) {
					Invoke (mb, message, new object[0]);
				}
			}
		}

		private static void DestroyNow (Object obj)
		{
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				go.transform.parent = null;
				go.MarkDestroyed ();
			} else if (c != null) {
				c.gameObject.m_components.Remove (c);
			}
			obj.m_destroyed = true;
		}

		/// <summary>
		/// Calls the method of that name and argument count, of any access, declared on the
		/// component's class or a base class; false when it has none.
		/// </summary>
		internal static bool Invoke (Component target, string name, object[] args)
		{
			System.Type type = target.GetType ();
			var key = (type, name, args.Length);
			MethodInfo method;
			if (!m_methods.TryGetValue (key, out method)) {
				for (System.Type t = type; t != null && method == null; t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters ().Length == args.Length) {
							method = m;
						}
					}
				}
				m_methods [key] = method;
			}
			if (method == null) {
				return false;
			}
			method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}
}
