// Stand-in for the Unity engine: vectors, quaternions, colours and Mathf, as Unity defines them.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static float Distance (Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		/// <summary>
		/// Drops trailing zeros, (1, 0.5); Unity pads to a fixed count of decimals.
		/// </summary>
		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		// As in Unity, equality is approximate.
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && this == v;
		public override int GetHashCode () => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float from = current.magnitude, to = target.magnitude;
			Vector3 a = current.normalized, b = target.normalized;
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(a, b), -1, 1));
			Vector3 dir = b;
			if (angle > maxRadiansDelta) {
				Vector3 axis = Cross(a, b);
				if (axis.sqrMagnitude < 1e-10f) axis = Math.Abs(a.y) < 0.99f ? Cross(a, up) : Cross(a, right);
				dir = Quaternion.AngleAxis(maxRadiansDelta * Mathf.Rad2Deg, axis) * a;
			}
			float mag = from + Mathf.Clamp(to - from, -maxMagnitudeDelta, maxMagnitudeDelta);
			return dir * mag;
		}
		static float R (float f) => (float)Math.Round(f, 2) + 0f;
		/// <summary>
		/// Rounds to two decimals without trailing zeros, so (1, 0.504, -0.001) prints (1, 0.5, 0),
		/// + 0f turning -0 into 0; Unity pads to fixed decimals.
		/// </summary>
		public override string ToString () => $"({R(x)}, {R(y)}, {R(z)})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			double h = angle * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler (Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion Inverse (Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		/// <summary>
		/// A zero forward leaves r as right, u zero and trace 1, so the result is (0, 0, 0, 0.71),
		/// of length 0.71; Unity returns identity.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross(Vector3.up, f);
			if (r.sqrMagnitude < 1e-10f) r = Vector3.right;
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
		}
		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
				float ey = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}
		static float Wrap (float a) { a %= 360; return a < -0.0001f ? a + 360 : Math.Abs(a) < 0.0001f ? 0 : a; }
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Abs (float f) => Math.Abs(f);
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01 (float v) => Clamp(v, 0, 1);
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		/// <summary>
		/// Prints RGBA(1, 0.5, 0, 1) where Unity prints fixed three decimals, RGBA(1.000, 0.500,
		/// 0.000, 1.000).
		/// </summary>
		public override string ToString () => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		static byte L (byte a, byte b, float t) => (byte)(a + (b - a) * t);
		public static Color32 Lerp (Color32 a, Color32 b, float t) {
			t = Mathf.Clamp01(t);
			return new Color32(L(a.r, b.r, t), L(a.g, b.g, t), L(a.b, b.b, t), L(a.a, b.a, t));
		}
		static byte B (float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255);
		public static implicit operator Color32 (Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
		public static implicit operator Color (Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}
}
