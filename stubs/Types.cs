// Stand-in for Unity's value types and static services (Vector3, Color, Mathf, Random, Time,
// PlayerPrefs, Gizmos, Application). PlayerPrefs lives in memory for the process; Gizmos and
// Application.OpenURL keep what they were given for a reader, as nothing is drawn or opened.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float a_x, float a_y) { x = a_x; y = a_y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float a_x, float a_y, float a_z = 0f) { x = a_x; y = a_y; z = a_z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float a_r, float a_g, float a_b, float a_a = 1f) { r = a_r; g = a_g; b = a_b; a = a_a; }

		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte a_r, byte a_g, byte a_b, byte a_a) { r = a_r; g = a_g; b = a_b; a = a_a; }

		static byte Byte(float a_value) { return (byte)Math.Round(Math.Clamp(a_value, 0f, 1f) * 255f); }
		public static implicit operator Color32(Color c) { return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a)); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		static readonly System.Random s_random = new System.Random();

		/// <summary> Between a_min and a_max, both included. </summary>
		public static float Range(float a_min, float a_max) { return a_min + s_random.Next((1 << 24) + 1) / (float)(1 << 24) * (a_max - a_min); }

		/// <summary> From a_min up to a_max, a_max left out. </summary>
		public static int Range(int a_min, int a_max) { return a_max <= a_min ? a_min : s_random.Next(a_min, a_max); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1f / 60f;
		public static float time { get { return (float)Engine.s_time; } }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float a_seconds) { m_seconds = a_seconds; }
	}

	public sealed class SerializeField : Attribute { }

	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type a_type) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		static T Get<T>(string a_key, T a_default) { return s_values.TryGetValue(a_key, out object value) && value is T t ? t : a_default; }
		public static float GetFloat(string a_key, float a_default = 0f) { return Get(a_key, a_default); }
		public static int GetInt(string a_key, int a_default = 0) { return Get(a_key, a_default); }
		public static string GetString(string a_key, string a_default = "") { return Get(a_key, a_default); }
		public static void SetFloat(string a_key, float a_value) { s_values[a_key] = a_value; }
		public static void SetInt(string a_key, int a_value) { s_values[a_key] = a_value; }
		public static void SetString(string a_key, string a_value) { s_values[a_key] = a_value; }
		public static void DeleteAll() { s_values.Clear(); }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary> Stand-in only: each line drawn, with the colour it was drawn in. </summary>
		public static readonly List<(Vector3 from, Vector3 to, Color color)> drawn = new List<(Vector3, Vector3, Color)>();
		public static void DrawLine(Vector3 a_from, Vector3 a_to) { drawn.Add((a_from, a_to, color)); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary> Stand-in only: the last URL given to OpenURL. </summary>
		public static string openedURL { get; internal set; }

		/// <summary> Destroys the loaded objects but those kept by DontDestroyOnLoad, builds the level, then wakes it. </summary>
		public static void LoadLevel(string a_name) { Engine.LoadLevel(a_name); }

		public static void OpenURL(string a_url)
		{
			openedURL = a_url;
			Console.WriteLine("OpenURL: " + a_url);
		}
	}
}
