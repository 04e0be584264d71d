// Stand-in for the Unity engine's maths and Transform (UnityEngine): vectors, quaternions in the
// engine's conventions (left-handed, Euler angles applied Z, then X, then Y), Mathf and Random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 right { get { return new Vector2 (1f, 0f); } }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }

		/// <summary>The unsigned angle in degrees, 0 to 180.</summary>
		public static float Angle (Vector2 from, Vector2 to)
		{
			double lengths = Math.Sqrt ((from.x * from.x + from.y * from.y) * (double)(to.x * to.x + to.y * to.y));
			if (lengths < 1e-15)
				return 0f;
			return (float)(Math.Acos (Math.Clamp ((from.x * to.x + from.y * to.y) / lengths, -1.0, 1.0)) * 180.0 / Math.PI);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized { get { float m = magnitude; return m < 1e-6f ? zero : this / m; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		static Quaternion Axis (float degrees, int axis)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half), c = (float)Math.Cos (half);
			return new Quaternion (axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f, c);
		}

		public static Quaternion Euler (float x, float y, float z) { return Axis (y, 1) * Axis (x, 0) * Axis (z, 2); }

		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles {
			get {
				float m12 = 2f * (y * z - w * x), m02 = 2f * (x * z + w * y), m22 = 1f - 2f * (x * x + y * y);
				float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
				double ex = Math.Asin (Math.Clamp (-m12, -1f, 1f)), ey, ez;
				if (Math.Abs (m12) < 0.9999f) {
					ey = Math.Atan2 (m02, m22);
					ez = Math.Atan2 (m10, m11);
				} else {
					ey = Math.Atan2 (-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
					ez = 0.0;
				}
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians) { return Mathf.Repeat ((float)(radians * 180.0 / Math.PI), 360f); }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
			var q = new Quaternion (a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float m = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		/// <summary>The rotation whose forward is the given direction and whose up leans to upwards.</summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross (upwards, f).normalized;
			if (r.magnitude < 0.5f)
				r = Vector3.Cross (new Vector3 (1f, 0f, 0f), f).normalized;
			Vector3 u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0f) {
				float s = (float)Math.Sqrt (trace + 1f) * 2f;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1f + r.x - u.y - f.z) * 2f;
				return new Quaternion (0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1f + u.y - r.x - f.z) * 2f;
				return new Quaternion ((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float s2 = (float)Math.Sqrt (1f + f.z - r.x - u.y) * 2f;
			return new Quaternion ((f.x + r.z) / s2, (f.y + u.z) / s2, 0.25f * s2, (r.y - u.x) / s2);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color (1f, 0f, 0f, 1f); } }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }

		public static float Clamp01 (float t) { return Math.Clamp (t, 0f, 1f); }

		public static float Repeat (float t, float length) { return Math.Clamp (t - (float)Math.Floor (t / length) * length, 0f, length); }

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }

		/// <summary>The shortest signed turn from current to target, -180 to 180.</summary>
		public static float DeltaAngle (float current, float target)
		{
			float delta = Repeat (target - current, 360f);
			return delta > 180f ? delta - 360f : delta;
		}

		public static float LerpAngle (float a, float b, float t) { return a + DeltaAngle (a, b) * Clamp01 (t); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed) { random = new System.Random (seed); }

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range (int min, int max) { return max <= min ? min : random.Next (min, max); }

		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public class Transform : Component
	{
		Vector3 position0;
		Quaternion rotation0 = Quaternion.identity;
		Transform parent0;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parent0; } set { SetParent (value); } }

		public void SetParent (Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent0?.children.Remove (this);
			parent0 = p;
			p?.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 localPosition { get { return position0; } set { position0 = value; } }

		public Quaternion localRotation { get { return rotation0; } set { rotation0 = value; } }

		public Vector3 position {
			get { return parent0 is null ? position0 : parent0.position + parent0.rotation * position0; }
			set { position0 = parent0 is null ? value : Quaternion.Inverse (parent0.rotation) * (value - parent0.position); }
		}

		public Quaternion rotation {
			get { return parent0 is null ? rotation0 : parent0.rotation * rotation0; }
			set { rotation0 = parent0 is null ? value : Quaternion.Inverse (parent0.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 localEulerAngles { get { return rotation0.eulerAngles; } set { rotation0 = Quaternion.Euler (value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children [index]; }

		public void LookAt (Transform target) { LookAt (target.position, Vector3.up); }

		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 1e-5f)
				rotation = Quaternion.LookRotation (direction, worldUp);
		}

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) { rotation0 = rotation0 * Quaternion.Euler (xAngle, yAngle, zAngle); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) { position += rotation * translation; }

		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }
	}
}
