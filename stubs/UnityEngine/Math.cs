// Stand-in for the Unity engine's math types (Vector3, Vector2, Quaternion, Color, Mathf, Random).
// Not Unity's code: the members that the game's scripts call, doing the real math.
using System;

namespace UnityEngine
{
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

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 forward
		{
			get { return new Vector3(0, 0, 1); }
		}

		internal float magnitude
		{
			get { return (float)Math.Sqrt(Dot(this, this)); }
		}

		// A vector too short to have a direction becomes zero.
		public void Normalize()
		{
			float length = this.magnitude;
			this = length > 1e-5f ? this * (1 / length) : zero;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp(t, 0, 1);
		}

		// Turns current toward target by at most maxRadiansDelta, and its length by at most maxMagnitudeDelta.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float from = current.magnitude;
			float to = target.magnitude;
			if (from < 1e-5f || to < 1e-5f)
			{
				return current;
			}
			Vector3 a = current * (1 / from);
			Vector3 b = target * (1 / to);
			float length = from + Mathf.Clamp(to - from, -maxMagnitudeDelta, maxMagnitudeDelta);
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(a, b), -1, 1));
			if (angle <= maxRadiansDelta)
			{
				return b * length;
			}
			Vector3 side = b - a * Dot(a, b);
			if (side.magnitude < 1e-5f)
			{
				side = Cross(a, Math.Abs(a.y) < 0.9f ? new Vector3(0, 1, 0) : new Vector3(1, 0, 0));
			}
			side.Normalize();
			return (a * (float)Math.Cos(maxRadiansDelta) + side * (float)Math.Sin(maxRadiansDelta)) * length;
		}

		internal static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public float sqrMagnitude
		{
			get { return this.x * this.x + this.y * this.y; }
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Quaternion
	{
		internal static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		private float x;
		private float y;
		private float z;
		private float w;

		private Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// The rotation whose forward is the given direction, with no roll: a turn about y, then about x.
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 angles = Angles(forward);
			return PitchYaw(angles.x, angles.y);
		}

		// The pitch about x and the yaw about y, in radians, that turn forward to the given direction.
		internal static Vector3 Angles(Vector3 forward)
		{
			forward.Normalize();
			return new Vector3(-(float)Math.Asin(Mathf.Clamp(forward.y, -1, 1)), (float)Math.Atan2(forward.x, forward.z), 0);
		}

		// A turn about y by yaw, then about x by pitch, in radians.
		internal static Quaternion PitchYaw(double pitch, double yaw)
		{
			float cy = (float)Math.Cos(yaw / 2), sy = (float)Math.Sin(yaw / 2), cp = (float)Math.Cos(pitch / 2), sp = (float)Math.Sin(pitch / 2);
			return new Quaternion(cy * sp, sy * cp, -sy * sp, cy * cp);
		}

		internal Vector3 Rotate(Vector3 v)
		{
			Vector3 axis = new Vector3(this.x, this.y, this.z);
			Vector3 t = Vector3.Cross(axis, v) * 2;
			return v + t * this.w + Vector3.Cross(axis, t);
		}
	}

	// UIManager keeps a colour and sets only its alpha.
	public struct Color
	{
		public float a;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}
	}

	public static class Random
	{
		private static System.Random source = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}

		// The max is left out.
		public static int Range(int min, int max)
		{
			return source.Next(min, max);
		}
	}
}
