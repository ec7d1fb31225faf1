// Stand-in for the engine's math types (namespace UnityEngine): vectors, quaternions, colours,
// rectangles, Mathf and Random, as the engine defines them. Only what the scripts in src/ call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}
	}

	/// <summary>
	/// Unity's Vector3 also defines == and != that compare within a small tolerance; this struct
	/// has neither, so comparing values here goes through Equals.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		/// <summary>
		/// A near-zero vector normalizes to zero, never to NaN.
		/// </summary>
		public static Vector3 Normalize(Vector3 v)
		{
			float length = v.magnitude;
			if (length > 1e-5f)
				return v / length;
			return zero;
		}

		/// <summary>
		/// Angle in degrees between the two directions; 0 when either is zero.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if (lengths < 1e-10f)
				return 0f;
			return (float)(Math.Acos(Mathf.Clamp(Dot(from, to) / lengths, -1f, 1f)) * 180.0 / Math.PI);
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector4 Lerp(Vector4 a, Vector4 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		/// <summary>
		/// Rotation by angle degrees about axis; a zero axis gives identity.
		/// </summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return AxisAngle(axis, angle * Mathf.Deg2Rad);
		}

		/// <summary>
		/// Rotation by angle radians about axis; a zero axis gives identity.
		/// </summary>
		public static Quaternion AxisAngle(Vector3 axis, float angle)
		{
			axis = Vector3.Normalize(axis);
			if (axis.magnitude == 0f)
				return identity;
			float s = (float)Math.Sin(angle * 0.5);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(angle * 0.5));
		}

		/// <summary>
		/// Degrees about z, then x, then y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = Vector3.Normalize(from);
			Vector3 b = Vector3.Normalize(to);
			if (a.magnitude == 0f || b.magnitude == 0f)
				return identity;
			float d = Vector3.Dot(a, b);
			if (d > 0.999999f)
				return identity;
			if (d < -0.999999f)
			{
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.magnitude < 1e-3f)
					axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		/// <summary>
		/// Blends along the shorter way and normalizes; t is clamped to 0..1.
		/// </summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f)
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}

		/// <summary>
		/// The rotation whose forward is forward and whose up leans to up; zero input gives identity.
		/// </summary>
		internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = Vector3.Normalize(forward);
			if (f.magnitude == 0f)
				return identity;
			Vector3 r = Vector3.Normalize(Vector3.Cross(up, f));
			if (r.magnitude == 0f)
				r = Vector3.Normalize(Vector3.Cross(Vector3.up, f));
			if (r.magnitude == 0f)
				r = Vector3.Normalize(Vector3.Cross(Vector3.forward, f));
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			else if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
				q = new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			else if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
				q = new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
				q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
			}
			return Normalize(q);
		}

		/// <summary>
		/// These are internal here, unlike Unity's public Quaternion.Inverse and
		/// Quaternion.Normalize. This Inverse only negates x, y and z, which inverts a unit
		/// quaternion and no other.
		/// </summary>
		internal static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		internal static Quaternion Normalize(Quaternion q)
		{
			float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (length < 1e-6f || float.IsNaN(length))
				return identity;
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Prints "(x, y, width, height)" with at most one decimal, where Unity writes labelled
		/// fields with two decimals, as in "x:0.00". DrawnTop in the tests parses this shorter
		/// form.
		/// </summary>
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
				return min;
			if (value > max)
				return max;
			return value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}

	public static class Random
	{
		/// <summary>
		/// Draws come from System.Random, so a given seed yields a different sequence from Unity's
		/// generator. The seed here can also only be set, while Unity's can be read back.
		/// </summary>
		private static System.Random generator = new System.Random();

		/// <summary>
		/// Setting the seed makes the draws that follow repeat.
		/// </summary>
		public static int seed
		{
			set { generator = new System.Random(value); }
		}

		/// <summary>
		/// An int from min up to, but not including, max.
		/// </summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return generator.Next(min, max);
		}

		/// <summary>
		/// A float from min to max, both included.
		/// </summary>
		public static float Range(float min, float max)
		{
			const int steps = 1 << 24;
			return min + (max - min) * (generator.Next(0, steps + 1) / (float)steps);
		}
	}
}
