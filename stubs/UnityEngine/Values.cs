// Stand-in for the Unity engine (UnityEngine): the value types and math helpers that the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public void Normalize()
		{
			float magnitude = (float)Math.Sqrt(x * x + y * y);
			if (magnitude > 1E-05f)
			{
				x /= magnitude;
				y /= magnitude;
			}
			else
			{
				x = y = 0;
			}
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0)
		{
		}

		// Reaches the target exactly once it is within the step.
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			float f = maxDistanceDelta / distance;
			return new Vector3(current.x + dx * f, current.y + dy * f, current.z + dz * f);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// This stub's Quaternion has no fields, so identity carries no rotation, whereas Unity's
		/// identity is the quaternion (0, 0, 0, 1); Instantiate here ignores the rotation it is
		/// given.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}
}
