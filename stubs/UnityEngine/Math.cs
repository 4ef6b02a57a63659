// Stands in for the Unity engine, which is not here: its vector, rotation, rect and math types,
// with the members that the scripts call and the usual math (left-handed, y up, degrees).
using System;
using System.Globalization;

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

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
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

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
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

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			float h = angle * Mathf.Deg2Rad / 2;
			Vector3 a = axis.normalized * (float)Math.Sin (h);
			return new Quaternion (a.x, a.y, a.z, (float)Math.Cos (h));
		}

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y, as the engine does.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, new Vector3 (0, 1, 0)) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }

		/// <summary>
		/// Faces forward with the world's up kept up.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler ((float)-Math.Asin (Mathf.Clamp (f.y, -1, 1)) * Mathf.Rad2Deg, (float)Math.Atan2 (f.x, f.z) * Mathf.Rad2Deg, 0);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				dot = -dot;
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			}
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f) {
				double theta = Math.Acos (dot), sin = Math.Sin (theta);
				wa = (float)(Math.Sin (wa * theta) / sin);
				wb = (float)(Math.Sin (wb * theta) / sin);
			}
			Quaternion q = new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float m = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		/// <summary>
		/// Each angle from 0 to 360.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * new Vector3 (1, 0, 0), u = this * new Vector3 (0, 1, 0);
				float pitch = (float)Math.Asin (Mathf.Clamp (-f.y, -1, 1)), yaw = (float)Math.Atan2 (f.x, f.z), roll = (float)Math.Atan2 (r.y, u.y);
				return new Vector3 (Wrap (pitch), Wrap (yaw), Wrap (roll));
			}
		}

		static float Wrap (float radians)
		{
			float d = radians * Mathf.Rad2Deg % 360;
			return d < 0 ? d + 360 : Math.Abs (d);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center { get { return new Vector2 (x + width / 2, y + height / 2); } }

		public bool Contains (Vector2 p)
		{
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	/// <summary>
	/// Holds nothing: the stand-in draws nothing, so the GUI matrix is only kept and handed back.
	/// </summary>
	public struct Matrix4x4
	{
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp (int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }
	}
}
