// Engine stand-in: the math types the scripts use (vectors, rotations, colours, rectangles,
// Mathf, Random). Left-handed, +Z forward, +Y up; Euler angles in degrees, applied Z, then X, then Y.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 one => new Vector2(1, 1);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => $"({x:0.00}, {y:0.00})";
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public float sqrMagnitude => x * x + y * y + z * z;
		public Vector3 normalized => Normalize(this);
		public static float Magnitude(Vector3 v) => v.magnitude;
		public static Vector3 Normalize(Vector3 v) {
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 Project(Vector3 v, Vector3 n) { float d = n.sqrMagnitude; return d < 1e-12f ? zero : n * (Dot(v, n) / d); }
		public static Vector3 ProjectOnPlane(Vector3 v, Vector3 n) => v - Project(v, n);
		/// <summary>Degrees between two directions, 0..180.</summary>
		public static float Angle(Vector3 a, Vector3 b) {
			float d = (float)Math.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
			if (d < 1e-15f) return 0;
			return (float)Math.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg;
		}
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime) {
			float vx = velocity.x, vy = velocity.y, vz = velocity.z;
			Vector3 r = new Vector3(Mathf.SmoothDamp(current.x, target.x, ref vx, smoothTime),
				Mathf.SmoothDamp(current.y, target.y, ref vy, smoothTime),
				Mathf.SmoothDamp(current.z, target.z, ref vz, smoothTime));
			velocity = new Vector3(vx, vy, vz);
			return r;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Vector4 one => new Vector4(1, 1, 1, 1);
		public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			axis = axis.normalized;
			if (axis == Vector3.zero) return identity;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		/// <summary>Rotates z degrees around Z, then x around X, then y around Y.</summary>
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles {
			get {
				Quaternion q = Normalize(this);
				float m02 = 2 * (q.x * q.z + q.w * q.y), m22 = 1 - 2 * (q.x * q.x + q.y * q.y);
				float m12 = 2 * (q.y * q.z - q.w * q.x);
				float m10 = 2 * (q.x * q.y + q.w * q.z), m11 = 1 - 2 * (q.x * q.x + q.z * q.z);
				float m00 = 1 - 2 * (q.y * q.y + q.z * q.z), m20 = 2 * (q.x * q.z - q.w * q.y);
				float ex, ey, ez;
				if (Math.Abs(m12) < 0.99999f) {
					ex = (float)Math.Asin(-m12);
					ey = (float)Math.Atan2(m02, m22);
					ez = (float)Math.Atan2(m10, m11);
				} else {
					ex = m12 < 0 ? Mathf.PI / 2 : -Mathf.PI / 2;
					ey = (float)Math.Atan2(-m20, m00);
					ez = 0;
				}
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}

		static float Wrap(float a) {
			a %= 360;
			if (a < 0) a += 360;
			return a >= 359.9999f ? 0 : a;
		}

		static Quaternion Normalize(Quaternion q) {
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m < 1e-9f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion Inverse(Quaternion q) {
			Quaternion n = Normalize(q);
			return new Quaternion(-n.x, -n.y, -n.z, n.w);
		}

		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

		public static float Angle(Quaternion a, Quaternion b) {
			float d = Math.Min(Math.Abs(Dot(Normalize(a), Normalize(b))), 1f);
			return (float)(2 * Math.Acos(d)) * Mathf.Rad2Deg;
		}

		/// <summary>Forward along the given direction, up as near the given up as it can be.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
			Vector3 f = forward.normalized;
			// A zero forward quietly gives identity here; Unity also returns identity but logs
			// that the look rotation viewing vector is zero.
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(up, f);
			if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Math.Abs(f.y) < 0.9f ? Vector3.up : Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0) {
				float s = (float)Math.Sqrt(trace + 1) * 2;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize(q);
		}
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
			Vector3 axis = Vector3.Cross(from, to);
			float angle = Vector3.Angle(from, to);
			if (axis.sqrMagnitude < 1e-10f) {
				if (angle < 90) return identity;
				axis = Vector3.Cross(from, Vector3.right);
				if (axis.sqrMagnitude < 1e-10f) axis = Vector3.Cross(from, Vector3.up);
			}
			return AngleAxis(angle, axis);
		}

		/// <summary>Spherical blend, t clamped to 0..1, along the shorter arc.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			a = Normalize(a); b = Normalize(b);
			float d = Dot(a, b);
			if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
			float ka, kb;
			if (d > 0.9995f) { ka = 1 - t; kb = t; } else {
				double th = Math.Acos(d), s = Math.Sin(th);
				ka = (float)(Math.Sin((1 - t) * th) / s);
				kb = (float)(Math.Sin(t * th) / s);
			}
			return Normalize(new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb));
		}
		public override string ToString() => $"({x:0.000}, {y:0.000}, {z:0.000}, {w:0.000})";
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
		public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Rect(Rect r) : this(r.x, r.y, r.width, r.height) { }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public bool Contains(Vector3 p) => Contains((Vector2)p);
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Tan(float f) => (float)Math.Tan(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Abs(float f) => Math.Abs(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		/// <summary>t is clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0, length);
		public static float DeltaAngle(float current, float target) {
			float d = Repeat(target - current, 360);
			return d > 180 ? d - 360 : d;
		}

		/// <summary>
		/// A critically damped spring toward target over about smoothTime seconds, stepped by
		/// Time.deltaTime; velocity carries between calls.
		/// </summary>
		public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime) {
			float dt = Time.deltaTime;
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * dt;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (velocity + omega * change) * dt;
			velocity = (velocity - omega * temp) * decay;
			float result = target + (change + temp) * decay;
			// Never passes the target.
			if ((target - current > 0) == (result > target)) {
				result = target;
				velocity = dt > 0 ? 0 : velocity;
			}
			return result;
		}

		public static float SmoothDampAngle(float current, float target, ref float velocity, float smoothTime) =>
			SmoothDamp(current, current + DeltaAngle(current, target), ref velocity, smoothTime);
	}

	/// <summary>Repeatable random numbers; setting seed restarts the sequence.</summary>
	public static class Random {
		/// <summary>
		/// Numbers come from System.Random, so a given seed yields a different sequence from
		/// Unity's generator. The float Range below also never returns max, while Unity's float
		/// Range includes max.
		/// </summary>
		static System.Random rng = new System.Random(0);
		static int seedValue;
		public static int seed {
			get { return seedValue; }
			set { seedValue = value; rng = new System.Random(value); }
		}
		/// <summary>Float range: min included, max excluded.</summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		/// <summary>Int range: max excluded.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
