// Stand-in for the engine (Unity), which these machines lack: the value types that src/ uses,
// with the members it calls and the arithmetic the rest of the stand-in needs.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		/// <summary>
		/// Prints up to two decimals and drops trailing zeros, so (1, 2) or (0.65, 0.65); Unity's
		/// Vector2 prints a fixed count of decimals.
		/// </summary>
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		/// <summary>
		/// Same as Vector2: (1, 2, 0) here, where Unity's Vector3 pads every part with zeros.
		/// </summary>
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// The engine's order: z first, then x, then y; angles in degrees.
		public static Quaternion Euler(float x, float y, float z)
		{
			double h = Math.PI / 360;
			return new Quaternion(0, (float)Math.Sin(y * h), 0, (float)Math.Cos(y * h))
				* new Quaternion((float)Math.Sin(x * h), 0, 0, (float)Math.Cos(x * h))
				* new Quaternion(0, 0, (float)Math.Sin(z * h), (float)Math.Cos(z * h));
		}

		// Each angle in 0..360, as the engine reports them.
		public Vector3 eulerAngles
		{
			get => new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
				Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
				Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			set => this = Euler(value.x, value.y, value.z);
		}

		static float Degrees(double radians)
		{
			float d = (float)(radians * 180 / Math.PI);
			d = d <= 0 ? d + 360 : d;
			return d >= 360 ? d - 360 : d;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = dot < 0 ? -1 : 1;
			double wa = 1 - t, wb = t * s, angle = Math.Acos(Math.Min(1, Math.Abs(dot)));
			if (angle > 1e-3)
			{
				wa = Math.Sin((1 - t) * angle) / Math.Sin(angle);
				wb = s * Math.Sin(t * angle) / Math.Sin(angle);
			}
			var r = new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			float n = (float)Math.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
			return new Quaternion(r.x / n, r.y / n, r.z / n, r.w / n);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color magenta => new Color(1, 0, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);
		/// <summary>
		/// Up to two decimals here, as RGBA(1, 0, 0, 1); Unity's Color prints three fixed decimals.
		/// </summary>
		public override string ToString() => FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws when min is above max; Unity's Mathf.Clamp never throws and gives min
		/// or max instead.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
		public const float PI = (float)Math.PI;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		// The int form leaves out its upper bound; the float form keeps it.
		public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
