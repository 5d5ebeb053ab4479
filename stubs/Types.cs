// Stands in for Unity's Vector3, Quaternion, Time, Input, KeyCode and Application, driven by the Engine's frame loop.
using System;
using System.Collections.Generic;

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

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector gives NaN components here; Unity returns a zero vector.
		/// </summary>
		public Vector3 normalized { get { return this * (1.0f / magnitude); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale = 1.0f;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static HashSet<KeyCode> s_pDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return s_pDown.Contains(key);
		}
	}

	public static class Application
	{
		internal static string s_sLoad;

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			s_sLoad = name;
		}
	}
}
