// Stand-in for Unity's math types (UnityEngine): only the members the game calls. Rotations turn about z alone.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public float magnitude => MathF.Sqrt (x * x + y * y);
		public static Vector2 operator * (Vector2 v, float f) => new Vector2 (v.x * f, v.y * f);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1);
		public static Vector3 down => new Vector3 (0, -1);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01 (t);
		public static float Angle (Vector3 a, Vector3 b)
		{
			float m = a.magnitude * b.magnitude;
			return m == 0 ? 0 : MathF.Acos (Math.Clamp ((a.x * b.x + a.y * b.y + a.z * b.z) / m, -1, 1)) * 180 / MathF.PI;
		}
	}

	public struct Quaternion
	{
		internal float z;
		public static Quaternion identity => new Quaternion ();
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { z = z };
		public Vector3 eulerAngles => new Vector3 (0, 0, (z % 360 + 360) % 360);
		internal Quaternion inverse => Euler (0, 0, -z);
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			// The angle moves by a linear share of the shortest turn; Unity's Lerp blends the
			// quaternions, so its angle does not grow linearly with t.
			float d = ((b.z - a.z) % 360 + 540) % 360 - 180;
			return Euler (0, 0, a.z + d * Mathf.Clamp01 (t));
		}
		public static Quaternion operator * (Quaternion a, Quaternion b) => Euler (0, 0, a.z + b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			float r = q.z * MathF.PI / 180, c = MathF.Cos (r), s = MathF.Sin (r);
			return new Vector3 (v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
		public static float Clamp01 (float t) => Math.Clamp (t, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
	}

	/// <summary>Seeded anew by Engine.Reset, so each scene draws the same numbers.</summary>
	public static class Random
	{
		/// <summary>
		/// Seed 0 repeats the same numbers on every run; Unity's Random starts from a different
		/// seed each run.
		/// </summary>
		internal static System.Random rng = new System.Random (0);
		public static int Range (int min, int max) => max > min ? rng.Next (min, max) : min;
		public static float Range (float min, float max) => min + (float)rng.NextDouble () * (max - min);
		public static Vector2 insideUnitCircle
		{
			get {
				float a = Range (0, 2 * MathF.PI), d = MathF.Sqrt (Range (0f, 1f));
				return new Vector2 (MathF.Cos (a) * d, MathF.Sin (a) * d);
			}
		}
	}
}
