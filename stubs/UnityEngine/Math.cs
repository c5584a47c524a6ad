// A plain stand-in for the Unity engine: vectors, rays, rectangles, random numbers, the screen and
// the clock, with only the members that the game's scripts and the start call.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public void Normalize() {
			float m = magnitude;
			this = m > 1e-5f ? this / m : new Vector3(0, 0, 0);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}
	}

	public struct Quaternion {
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}

		public Vector3 GetPoint(float distance) {
			return origin + direction * distance;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Random {
		static System.Random rng = new System.Random();

		public static int seed { set { rng = new System.Random(value); } }

		// Both ends included.
		public static float Range(float min, float max) {
			// Also fixed here, unlike Unity, where Screen.width and Screen.height report the real
			// window.
			return min + (max - min) * rng.Next(0x1000001) / 0x1000000;
		}

		// The upper end excluded.
		public static int Range(int min, int max) {
			return rng.Next(min, max);
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen is always 800 by 600 here, unlike Unity, where Screen.width and Screen.height
		/// report the real window.
		/// </summary>
		public const int width = 800;
		public const int height = 600;
	}

	public static class Time {
		/// <summary>
		/// deltaTime and frameCount are plain fields that the engine and the tests set, unlike
		/// Unity, where both are read-only.
		/// </summary>
		public static float deltaTime = 1f / 60;
		public static int frameCount;
	}
}
