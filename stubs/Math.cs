// Stand-in of the Unity engine: vectors, rotations and the math that src/ calls.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		internal float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axis(float degrees, Vector3 axis)
		{
			float h = degrees * Mathf.Deg2Rad / 2, s = (float)System.Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)System.Math.Cos(h));
		}

		// Rotates z first, then x, then y
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(y, Vector3.up) * Axis(x, new Vector3(1, 0, 0)) * Axis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		// Faces forward with the world's up kept up
		public static Quaternion LookRotation(Vector3 forward)
		{
			double flat = System.Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler(-(float)System.Math.Atan2(forward.y, flat) * Mathf.Rad2Deg,
				(float)System.Math.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0);
		}

		// Blends along the shorter way and normalises
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
			Quaternion q = new Quaternion(a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
			float n = (float)System.Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		// Degrees in 0..360, in the order Euler takes them
		public Vector3 eulerAngles
		{
			get
			{
				System.Func<double, float> deg = r => ((float)r * Mathf.Rad2Deg + 360) % 360;
				return new Vector3(deg(System.Math.Asin(System.Math.Clamp(2 * (w * x - y * z), -1, 1))),
					deg(System.Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					deg(System.Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		internal const float Deg2Rad = (float)System.Math.PI / 180, Rad2Deg = 180 / (float)System.Math.PI;

		internal static float Clamp01(float t)
		{
			return t < 0 ? 0 : t > 1 ? 1 : t;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here; Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color green { get { return new Color { g = 1, a = 1 }; } }
	}

	public struct LayerMask
	{
		public int value;
	}
}
