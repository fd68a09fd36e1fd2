// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Color, Color32,
// Mathf, Random): own code, only what the scripts and a host use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		/// <summary>
		/// Prints the floats with default formatting in the current culture, as in "(1, 2)"; Unity
		/// prints a fixed number of decimals in the invariant culture.
		/// </summary>
		public override string ToString ()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01 (t);
			return a + (b - a) * t;
		}

		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		// Degrees, turned about z, then x, then y, as Unity does.
		public static Quaternion Euler (Vector3 euler)
		{
			Quaternion Axis (float degrees, int axis)
			{
				double half = degrees * Math.PI / 360;
				float s = (float)Math.Sin (half);
				return new Quaternion (axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, (float)Math.Cos (half));
			}
			return Axis (euler.y, 1) * Axis (euler.x, 0) * Axis (euler.z, 2);
		}

		public Vector3 eulerAngles {
			get {
				double Degrees (double radians) => (radians * 180 / Math.PI + 360) % 360;
				double sinX = Math.Max (-1, Math.Min (1, 2 * (w * x - y * z)));
				return new Vector3 (
					(float)Degrees (Math.Asin (sinX)),
					(float)Degrees (Math.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					(float)Degrees (Math.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
			set => this = Euler (value);
		}

		// Interpolates the shorter way and normalizes; t is clamped to 0..1.
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			var q = new Quaternion (
				a.x + (sign * b.x - a.x) * t,
				a.y + (sign * b.y - a.y) * t,
				a.z + (sign * b.z - a.z) * t,
				a.w + (sign * b.w - a.w) * t);
			float n = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color (1, 1, 1);
		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);
		public static Color blue => new Color (0, 0, 1);
		public static Color yellow => new Color (1, 0.92f, 0.016f);
		public static Color gray => new Color (0.5f, 0.5f, 0.5f);

		public static Color Lerp (Color a, Color b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString ()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c)
		{
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Mathf
	{
		internal static float Clamp01 (float t)
		{
			return t < 0 ? 0 : t > 1 ? 1 : t;
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp01 (t);
		}

		// Moves from 0 up to length and back down, over and over.
		public static float PingPong (float t, float length)
		{
			// For negative t the C# remainder is negative, so this differs from Unity, which wraps
			// t into 0..2*length first: t = -1, length = 2 gives m = -1 and returns 2 - 3 = -1
			// here, where Unity returns 1.
			float m = t % (length * 2);
			return length - Math.Abs (m - length);
		}

		public static float Sqrt (float f)
		{
			return (float)Math.Sqrt (f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// Values run from 0 up to but never reaching 1, while Unity's Random.value can also return
		/// 1.
		/// </summary>
		public static float value => (float)random.NextDouble ();
	}
}
