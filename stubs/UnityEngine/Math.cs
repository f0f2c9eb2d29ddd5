// Stand-in for the Unity engine's vectors, rotations and rects: System.Numerics does the arithmetic,
// and Euler angles go in the engine's order (Z, then X, then Y).
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 one => new Vector2 (1f, 1f);
		public static Vector2 operator * (Vector2 v, float f) => new Vector2 (v.x * f, v.y * f);
		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0f, 0f, 0f);
		public static Vector3 one => new Vector3 (1f, 1f, 1f);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		internal N.Vector3 n => new N.Vector3 (x, y, z);
		internal static Vector3 From (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		// Near-equal, as the engine compares: closer than 1e-5.
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object other) => other is Vector3 v && this == v;
		public override int GetHashCode () => n.GetHashCode ();
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		const float Deg = MathF.PI / 180f;
		internal N.Quaternion n => new N.Quaternion (x, y, z, w);
		static Quaternion From (N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };

		public static Quaternion identity => From (N.Quaternion.Identity);
		public static Quaternion Euler (float x, float y, float z) => From (N.Quaternion.CreateFromYawPitchRoll (y * Deg, x * Deg, z * Deg));
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) => From (N.Quaternion.Lerp (a.n, b.n, Math.Clamp (t, 0f, 1f)));
		public static Quaternion Inverse (Quaternion q) => From (N.Quaternion.Inverse (q.n));
		public static Quaternion operator * (Quaternion a, Quaternion b) => From (a.n * b.n);
		public static Vector3 operator * (Quaternion q, Vector3 v) => Vector3.From (N.Vector3.Transform (v.n, q.n));

		// Each angle within 0 to 360, read off where the rotation takes the axes.
		public Vector3 eulerAngles {
			get {
				Vector3 forward = this * new Vector3 (0f, 0f, 1f), up = this * new Vector3 (0f, 1f, 0f), right = this * new Vector3 (1f, 0f, 0f);
				return new Vector3 (Angle (MathF.Asin (Math.Clamp (-forward.y, -1f, 1f))), Angle (MathF.Atan2 (forward.x, forward.z)), Angle (MathF.Atan2 (right.y, up.y)));
			}
		}
		static float Angle (float radians) => (radians / Deg % 360f + 360f) % 360f;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString () => $"({x}, {y}, {width}, {height})";
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: setting it keeps the local values and registers no child, unlike Unity,
		/// whose parent setter keeps the world position instead.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// A parent's scale plays no part here, unlike Unity, where it also stretches the child's
		/// local position.
		/// </summary>
		public Vector3 position => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}
		public Vector3 localEulerAngles {
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler (value.x, value.y, value.z);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
