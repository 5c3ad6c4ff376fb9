// Plain stand-in for the Unity engine: values, time, input and the application, with only the
// members the scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 delta = target - current;
			float distance = (float)Math.Sqrt(delta.x * delta.x + delta.y * delta.y + delta.z * delta.z);
			if (distance <= maxDistanceDelta || distance == 0f) {
				return target;
			}
			return current + delta / (distance / maxDistanceDelta);
		}

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	/// <summary>
	/// This struct is empty, unlike Unity's x, y, z, w quaternion, so rotations carry no value.
	/// </summary>
	public struct Quaternion
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// The maximum is excluded.
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKey(string name) => Host.held.Contains(name);

		// Only in the first frame the key is held.
		public static bool GetKeyDown(string name) => Host.held.Contains(name) && !Host.heldBefore.Contains(name);
	}

	public static class Application
	{
		public static void Quit() {
			// Unity prints nothing here; this stub logs the call and sets Host.hasQuit.
			Console.WriteLine("Application.Quit");
			Host.hasQuit = true;
		}
	}
}
