// Stand-in for the Unity engine's value types and maths (Vector2/3/4, Quaternion, Mathf, Rect,
// Bounds, Ray, Plane, Color, GeometryUtility, Random): the members that the callers use.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public float sqrMagnitude { get { return x * x + y * y; } }

		public float magnitude { get { return Mathf.Sqrt (sqrMagnitude); } }

		public Vector2 normalized {
			get {
				Vector2 v = this;
				v.Normalize ();
				return v;
			}
		}

		/// <summary>
		/// A vector too short to have a direction becomes zero.
		/// </summary>
		public void Normalize ()
		{
			float len = magnitude;
			this = len > 1E-05f ? this / len : zero;
		}

		public static float Distance (Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator * (float d, Vector2 a) { return a * d; }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public override bool Equals (object other) { return other is Vector2 && this == (Vector2)other; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2; }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public float magnitude { get { return Mathf.Sqrt (sqrMagnitude); } }

		public static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01 (t);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2; }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4 (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>
		/// Degrees; turns about z, then x, then y.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return Axis (0, 1, 0, y) * Axis (1, 0, 0, x) * Axis (0, 0, 1, z);
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return Euler (euler.x, euler.y, euler.z);
		}

		private static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			float half = degrees * Mathf.Deg2Rad * 0.5f;
			float s = Mathf.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, Mathf.Cos (half));
		}

		public static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				dot = -dot;
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			}
			float wa = 1 - t;
			float wb = t;
			if (dot < 0.9995f) {
				float angle = (float)System.Math.Acos (dot);
				float sin = Mathf.Sin (angle);
				wa = Mathf.Sin ((1 - t) * angle) / sin;
				wb = Mathf.Sin (t * angle) / sin;
			}
			Quaternion q = new Quaternion (a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float len = Mathf.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / len, q.y / len, q.z / len, q.w / len);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sqrt (float f) { return (float)System.Math.Sqrt (f); }
		public static float Abs (float f) { return System.Math.Abs (f); }
		public static float Sin (float f) { return (float)System.Math.Sin (f); }
		public static float Cos (float f) { return (float)System.Math.Cos (f); }
		public static float Atan2 (float y, float x) { return (float)System.Math.Atan2 (y, x); }
		public static float Max (float a, float b) { return a > b ? a : b; }
		public static int RoundToInt (float f) { return (int)System.Math.Round (f); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
		public static float Clamp01 (float value) { return Clamp (value, 0, 1); }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			// A zero direction divides by zero and gives NaN here. Unity normalizes the direction,
			// which turns a zero vector into zero.
			this.direction = direction / direction.magnitude;
		}
	}

	/// <summary>
	/// The points p with Dot(normal, p) + distance = 0; the normal side is inside.
	/// </summary>
	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane (Vector3 normal, float distance)
		{
			// The normal is stored as given, while Unity's constructor normalizes it. Distances
			// only come out in world units when a unit normal is passed.
			this.normal = normal;
			this.distance = distance;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = 1;
		}

		public static Color white { get { return new Color (1, 1, 1); } }
	}

	public static class GeometryUtility
	{
		/// <summary>
		/// Left, right, bottom, top, near and far planes of an orthographic camera looking along +z;
		/// the camera's rotation is not applied.
		/// </summary>
		public static Plane[] CalculateFrustumPlanes (Camera camera)
		{
			Vector3 p = camera.transform.position;
			float h = camera.orthographicSize;
			float w = h * camera.aspect;
			// Every camera is treated as orthographic, even if Unity would project it in
			// perspective. Only the position enters: for a camera at (10, 0, −10) with size 7 and
			// aspect 16/9, w is about 12.44. The left plane is then x ≥ −2.44 and the right plane
			// x ≤ 22.44.
			return new Plane[] {
				new Plane (new Vector3 (1, 0, 0), w - p.x),
				new Plane (new Vector3 (-1, 0, 0), w + p.x),
				new Plane (new Vector3 (0, 1, 0), h - p.y),
				new Plane (new Vector3 (0, -1, 0), h + p.y),
				new Plane (new Vector3 (0, 0, 1), -(p.z + camera.nearClipPlane)),
				new Plane (new Vector3 (0, 0, -1), p.z + camera.farClipPlane),
			};
		}

		/// <summary>
		/// False when the box lies wholly on the outer side of any plane.
		/// </summary>
		public static bool TestPlanesAABB (Plane[] planes, Bounds bounds)
		{
			Vector3 e = bounds.extents;
			foreach (Plane plane in planes) {
				Vector3 n = plane.normal;
				float reach = e.x * Mathf.Abs (n.x) + e.y * Mathf.Abs (n.y) + e.z * Mathf.Abs (n.z);
				if (Vector3.Dot (n, bounds.center) + plane.distance + reach < 0) {
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// Starts from a fixed seed, so that runs repeat; InitState sets another.
	/// </summary>
	public static class Random
	{
		private static System.Random m_random = new System.Random (15);

		public static void InitState (int seed)
		{
			m_random = new System.Random (seed);
		}

		/// <summary>
		/// From 0 to 1, both included.
		/// </summary>
		public static float value {
			get { return m_random.Next (0, (1 << 24) + 1) / (float)(1 << 24); }
		}

		public static float Range (float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>
		/// max is excluded; an empty range gives min.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max > min ? m_random.Next (min, max) : min;
		}

		public static Vector3 onUnitSphere {
			get {
				float z = Range (-1f, 1f);
				float angle = Range (0, 2 * Mathf.PI);
				float r = Mathf.Sqrt (1 - z * z);
				return new Vector3 (r * Mathf.Cos (angle), r * Mathf.Sin (angle), z);
			}
		}
	}
}
