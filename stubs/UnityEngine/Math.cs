// Stand-in for the Unity engine: vectors, rotation about z, colours, time and logging.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 right { get { return new Vector2 (1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator * (float d, Vector2 a) { return a * d; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Normalize (Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v * (1 / m) : zero; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp (t, 0, 1); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
	}

	// Only rotations about z: the scripts turn nothing else.
	public struct Quaternion {
		public float z, w;
		public static Quaternion identity { get { return AngleAxis (0, Vector3.forward); } }
		/// <summary>
		/// The axis argument is ignored and the result always turns about z. Unity's AngleAxis
		/// honours any axis.
		/// </summary>
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			return new Quaternion { z = (float)Math.Sin (half), w = (float)Math.Cos (half) };
		}
		public Vector3 eulerAngles {
			get { return new Vector3 (0, 0, (float)((Math.Atan2 (z, w) * 360 / Math.PI + 360) % 360)); }
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color blue { get { return new Color (0, 0, 1, 1); } }
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Clamp01 (float value) { return Math.Clamp (value, 0, 1); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
	}

	public static class Random {
		/// <summary>
		/// The seed is fixed at 1, so every run draws the same numbers; Unity seeds its generator
		/// differently on each start.
		/// </summary>
		internal static System.Random source = new System.Random (1);
		public static int Range (int min, int max) { return source.Next (min, max); }
		/// <summary>
		/// The maximum is never returned here, while Unity's float Range can return it.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)source.NextDouble () * (max - min); }
	}

	public static class Time {
		/// <summary>
		/// Always 0.02 s here; in Unity it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Host.DeltaTime; } }
		public static float time { get { return Host.time; } }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
