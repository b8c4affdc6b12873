// Stand-in for the Unity engine, not Unity itself: the value types and maths this project's
// scripts use, written from their calls.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (Vector3)a == (Vector3)b; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object o) { return o is Vector2 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##})"); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		// Equal within Unity's small tolerance.
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color grey { get { return gray; } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		/// <summary>
		/// Unity's Color.yellow is (1, 0.92, 0.016, 1); this stub gives pure (1, 1, 0).
		/// </summary>
		public static Color yellow { get { return new Color(1, 1, 0); } }
		public static Color magenta { get { return new Color(1, 0, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		/// <summary>
		/// Exact comparison of all four channels here; Unity compares colours through Vector4
		/// equality, which allows a tiny tolerance.
		/// </summary>
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return FormattableString.Invariant($"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})"); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect r && this == r; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
	}

	public static class Mathf
	{
		public static float Ceil(float f) { return MathF.Ceiling(f); }
		public static float Floor(float f) { return MathF.Floor(f); }
	}

	public static class Random
	{
		/// <summary>
		/// A System.Random, so a seed gives different numbers than Unity's generator, and value
		/// stays below 1 where Unity's may reach 1.
		/// </summary>
		static System.Random source = new System.Random();
		public static float value { get { return (float)source.NextDouble(); } }
		public static void InitState(int seed) { source = new System.Random(seed); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1136 by 640 here; in Unity these report the real screen or window size.
		/// </summary>
		public static int width = 1136;
		public static int height = 640;
		public static bool autorotateToPortrait = true;
	}
}
