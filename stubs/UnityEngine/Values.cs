// Stand-in of the Unity engine, for running this project here: values and plain statics.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 left => new Vector3(-1, 0, 0);
	public static Vector3 right => new Vector3(1, 0, 0);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

	public void Scale(Vector3 s) { x *= s.x; y *= s.y; z *= s.z; }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Vector2
{
	public float x, y;
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
}

public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		float s = MathF.Sin(angle * MathF.PI / 360);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(angle * MathF.PI / 360));
	}

	// Unity's order: z first, then x, then y.
	public static Quaternion Euler(Vector3 e) => AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
		return new Vector3(r.x, r.y, r.z);
	}
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color Lerp(Color x, Color y, float t)
	{
		t = Mathf.Clamp(t, 0, 1);
		return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	}

	public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
}

public static class Mathf
{
	public const float Infinity = float.PositiveInfinity;
	public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
	public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
}

public static class Random
{
	static readonly System.Random random = new();
	/// <summary>
	/// The float range excludes max here, while Unity's float Range includes it.
	/// </summary>
	public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	public static int Range(int min, int max) => random.Next(min, max);
}

public struct LayerMask
{
	public int value;
	public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	public static implicit operator int(LayerMask mask) => mask.value;
}

public enum Space { World, Self }
/// <summary>
/// Nothing reads this attribute, so AddComponent adds no required component, unlike Unity.
/// </summary>
public class RequireComponent(Type type) : Attribute { }
public class WaitForSeconds(float seconds) { public float seconds = seconds; }
public static class Time { public static float deltaTime, time; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

// Kept in memory; public, so that the start can show it.
public static class PlayerPrefs
{
	public static Dictionary<string, int> saved = new();
	public static void SetInt(string key, int value) => saved[key] = value;
	public static int GetInt(string key) => saved.GetValueOrDefault(key);
}

// No scene files exist here: loading a level only records and prints its name.
public static class Application
{
	public static string loadedLevelName;
	public static void LoadLevel(string name) => Debug.Log("LoadLevel " + (loadedLevelName = name));
}
