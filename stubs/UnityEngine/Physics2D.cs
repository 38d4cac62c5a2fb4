// Stand-in for Unity's 2D physics: circle trigger colliders and a Rigidbody2D marker. After each
// fixed step every overlapping pair, of which at least one object has a Rigidbody2D, gets
// OnTriggerEnter2D on the first step of the overlap and OnTriggerStay2D on the later ones.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius {
			get {
				Vector3 scale = transform.lossyScale;
				return radius * Mathf.Max (Mathf.Abs (scale.x), Mathf.Abs (scale.y));
			}
		}
	}

	public class Rigidbody2D : Component
	{
	}

	internal static class Physics2D
	{
		/// <summary>
		/// A plain pairwise loop; a pair that no longer overlaps is forgotten.
		/// </summary>
		internal static void Step (Component[] components, HashSet<(Collider2D, Collider2D)> contacts)
		{
			List<CircleCollider2D> colliders = new List<CircleCollider2D> ();
			List<bool> bodies = new List<bool> ();
			foreach (Component c in components) {
				CircleCollider2D circle = c as CircleCollider2D;
				if (circle != null && circle.IsRunning) {
					colliders.Add (circle);
					bodies.Add (circle.GetComponent<Rigidbody2D> () != null);
				}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; ++i) {
				for (int j = i + 1; j < colliders.Count; ++j) {
					CircleCollider2D a = colliders [i];
					CircleCollider2D b = colliders [j];
					if (!(bodies [i] || bodies [j]) || !a.IsRunning || !b.IsRunning) {
						continue;
					}
					Vector3 pa = a.transform.position;
					Vector3 pb = b.transform.position;
					float reach = a.WorldRadius + b.WorldRadius;
					float dx = pa.x - pb.x;
					float dy = pa.y - pb.y;
					if (dx * dx + dy * dy >= reach * reach) {
						continue;
					}
					now.Add ((a, b));
					string message = contacts.Contains ((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					Send (a, message, b);
					Send (b, message, a);
				}
			}
			contacts.Clear ();
			contacts.UnionWith (now);
		}

		private static void Send (Collider2D to, string message, Collider2D other)
		{
			foreach (MonoBehaviour mb in to.GetComponents<MonoBehaviour> ()) {
				if (mb.IsRunning) {
					Engine.Invoke (mb, message, new object[] { other });
				}
			}
		}
	}
}
