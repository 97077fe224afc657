// A plain stand-in for the Unity engine: vectors, rotations and Mathf with Unity's conventions
// (degrees, Euler angles applied Z, then X, then Y), handed on to System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		/// <summary>
		/// Prints up to two decimals with trailing zeros dropped, and adding 0f turns -0 into 0;
		/// Unity prints a fixed two decimals, as (1.00, 0.00).
		/// </summary>
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x + 0f, y + 0f); }
	}

	/// <summary>
	/// Holds only width and height here; Unity's Rect also has a position and more members.
	/// </summary>
	public struct Rect
	{
		public float width, height;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		internal N.Vector3 Num { get { return new N.Vector3 (x, y, z); } }
		internal static Vector3 From (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }

		public float magnitude { get { return Num.Length (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return From (a.Num + b.Num); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return From (a.Num - b.Num); }
		public static Vector3 operator - (Vector3 a) { return From (-a.Num); }
		public static Vector3 operator * (Vector3 a, float d) { return From (a.Num * d); }
		public static Vector3 operator * (float d, Vector3 a) { return From (a.Num * d); }
		// Equal when closer than 1e-5, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) { return (a.Num - b.Num).LengthSquared () < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode () { return Num.GetHashCode (); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return From (N.Vector3.Lerp (a.Num, b.Num, Mathf.Clamp01 (t))); }

		/// <summary>Turns the direction of a toward b by the angle between them times t, and blends the lengths.</summary>
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01 (t);
			float la = a.magnitude, lb = b.magnitude;
			if (la < 1e-6f || lb < 1e-6f)
				return Lerp (a, b, t);
			N.Vector3 ua = a.Num / la, ub = b.Num / lb;
			float angle = MathF.Acos (Math.Clamp (N.Vector3.Dot (ua, ub), -1f, 1f));
			if (angle < 1e-4f)
				return Lerp (a, b, t);
			N.Vector3 dir = (MathF.Sin ((1 - t) * angle) * ua + MathF.Sin (t * angle) * ub) / MathF.Sin (angle);
			return From (N.Vector3.Normalize (dir) * (la + (lb - la) * t));
		}

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x + 0f, y + 0f, z + 0f); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		Quaternion (N.Quaternion q) { this.q = q; }

		public static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }

		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			return new Quaternion (N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis.Num), angle * Mathf.Deg2Rad));
		}

		public static Quaternion Inverse (Quaternion r) { return new Quaternion (N.Quaternion.Inverse (r.q)); }

		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			if (forward.magnitude < 1e-6f)
				return identity;
			N.Vector3 z = N.Vector3.Normalize (forward.Num);
			N.Vector3 x = N.Vector3.Cross (upwards.Num, z);
			x = x.LengthSquared () < 1e-12f ? N.Vector3.UnitX : N.Vector3.Normalize (x);
			N.Vector3 y = N.Vector3.Cross (z, x);
			var m = new N.Matrix4x4 (x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
			return new Quaternion (N.Quaternion.Normalize (N.Quaternion.CreateFromRotationMatrix (m)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return new Quaternion (N.Quaternion.Slerp (a.q, b.q, Mathf.Clamp01 (t))); }

		/// <summary>Euler angles in 0-360, read back from the rotated forward, right and up axes.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, r = this * new Vector3 (1, 0, 0), u = this * Vector3.up;
				float x = MathF.Asin (Math.Clamp (-f.y, -1f, 1f));
				float y = MathF.Atan2 (f.x, f.z);
				float z = MathF.Atan2 (r.y, u.y);
				return new Vector3 (Wrap (x * Mathf.Rad2Deg), Wrap (y * Mathf.Rad2Deg), Wrap (z * Mathf.Rad2Deg));
			}
		}

		static float Wrap (float a)
		{
			a %= 360f;
			return a < 0 ? a + 360f : a;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.q * b.q); }
		public static Vector3 operator * (Quaternion a, Vector3 v) { return Vector3.From (N.Vector3.Transform (v.Num, a.q)); }

		/// <summary>
		/// Prints the Euler angles in degrees; Unity's Quaternion prints its four x, y, z and w
		/// components instead.
		/// </summary>
		public override string ToString () { return eulerAngles.ToString (); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Clamp01 (float t) { return Math.Clamp (t, 0f, 1f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }

		/// <summary>Lerp the short way round, as Unity's LerpAngle.</summary>
		public static float LerpAngle (float a, float b, float t)
		{
			float delta = ((b - a) % 360f + 360f) % 360f;
			if (delta > 180f)
				delta -= 360f;
			return a + delta * Clamp01 (t);
		}
	}
}
