// A stand-in for the Unity engine (not Unity itself): vectors, rotations and the small value types, with
// Unity's conventions (degrees; Euler angles applied z, then x, then y). System.Numerics does the arithmetic.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return N.Vector3.Distance(N.Vector3.Zero, Numerics); } }
		public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }

		// t is clamped to 0..1.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.Numerics + b.Numerics); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.Numerics - b.Numerics); }
		public static Vector3 operator *(Vector3 a, float d) { return From(a.Numerics * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return From(a.Numerics / d); }

		internal N.Vector3 Numerics { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		const double Degree = Math.PI / 180;
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Read back in 0..360.
		public Vector3 eulerAngles {
			get {
				Vector3 forward = this * new Vector3(0, 0, 1), right = this * new Vector3(1, 0, 0), up = this * new Vector3(0, 1, 0);
				return new Vector3(Angle(Math.Asin(Math.Clamp(-forward.y, -1, 1))), Angle(Math.Atan2(forward.x, forward.z)), Angle(Math.Atan2(right.y, up.y)));
			}
			set { this = Euler(value); }
		}

		static float Angle(double radians) { return ((float)(radians / Degree) + 360) % 360; }

		public static Quaternion Euler(Vector3 euler) {
			return From(N.Quaternion.CreateFromYawPitchRoll((float)(euler.y * Degree), (float)(euler.x * Degree), (float)(euler.z * Degree)));
		}

		// Looks along forward with the world's up: no roll.
		public static Quaternion LookRotation(Vector3 forward) {
			return Euler(new Vector3(Angle(Math.Asin(-forward.normalized.y)), Angle(Math.Atan2(forward.x, forward.z)), 0));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return From(N.Quaternion.Slerp(a.Numerics, b.Numerics, Math.Clamp(t, 0, 1))); }
		public static Quaternion Inverse(Quaternion rotation) { return From(N.Quaternion.Inverse(rotation.Numerics)); }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return From(a.Numerics * b.Numerics); }
		public static Vector3 operator *(Quaternion rotation, Vector3 point) { return Vector3.From(N.Vector3.Transform(point.Numerics, rotation.Numerics)); }

		N.Quaternion Numerics { get { return new N.Quaternion(x, y, z, w); } }
		static Quaternion From(N.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		// The int form leaves out max, the float form keeps it.
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + random.Next(0x1000001) / (float)0x1000000 * (max - min); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		/// <summary>
		/// This prints "(x, y, w, h)" rounded to whole pixels, unlike Unity, whose Rect.ToString
		/// labels each value as x:, y:, width: and height:.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F0}, {1:F0}, {2:F0}, {3:F0})", x, y, width, height); }
	}

	/// <summary>
	/// This stub defines only three anchors; Unity's TextAnchor has nine.
	/// </summary>
	public enum TextAnchor { MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5 }

	/// <summary>
	/// Only Escape is defined here, unlike Unity's full KeyCode list, so no other key name parses.
	/// </summary>
	public enum KeyCode { Escape = 27 }
}
