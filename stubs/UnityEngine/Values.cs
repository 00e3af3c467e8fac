// Stand-in for the Unity engine: vectors, rotations, colours, time, input, screen, random numbers and saved settings.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
		public void Normalize () {
			this = normalized;
		}
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
		// Degrees about z, then x, then y, as in the engine.
		public static Quaternion Euler (float x, float y, float z) {
			N.Quaternion q = N.Quaternion.CreateFromYawPitchRoll (y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);
			return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		}
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			N.Vector3 r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), new N.Quaternion (q.x, q.y, q.z, q.w));
			return new Vector3 (r.X, r.Y, r.Z);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color white => new Color (1, 1, 1);
		public static Color grey => new Color (0.5f, 0.5f, 0.5f);
		public static Color red => new Color (1, 0, 0);
	}

	public static class Mathf {
		public static float Round (float f) => MathF.Round (f);
	}

	public static class Time {
		public static float deltaTime;
	}

	// The host sets the keyboard axes and the screen's height.
	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static float GetAxis (string axisName) => axes.TryGetValue (axisName, out float v) ? v : 0;
	}

	public static class Screen {
		/// <summary>
		/// This is a plain field starting at 1080 that any code may set; in Unity, Screen.height is
		/// read-only and gives the real screen's height.
		/// </summary>
		public static int height = 1080;
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static void InitState (int seed) {
			random = new System.Random (seed);
		}
		/// <summary>
		/// This never returns max here, since NextDouble stays below 1; Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
		public static int Range (int min, int max) => random.Next (min, max);
	}

	// Held in memory.
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static void SetInt (string key, int value) {
			ints [key] = value;
		}
		public static int GetInt (string key) => ints.TryGetValue (key, out int v) ? v : 0;
	}
}
