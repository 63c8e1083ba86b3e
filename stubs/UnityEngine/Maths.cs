// A plain stand-in for the Unity engine, not Unity itself: vectors, rotations and random numbers,
// handing the maths on to System.Numerics.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }

		internal Num.Vector3 N => new Num.Vector3(x, y, z);

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(Num.Vector3.Cross(a.N, b.N));

		public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.N, b.N);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var toTarget = target.N - current.N;
			float distance = toTarget.Length();
			return distance <= maxDistanceDelta ? target : new Vector3(current.N + toTarget / distance * maxDistanceDelta);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		internal Num.Quaternion q;

		internal Quaternion(Num.Quaternion q) => this.q = q;

		//the rotation that turns forward (z) to the given direction, keeping up (y) up
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward.N;
			// A zero direction returns the identity rotation here without any message; Unity also
			// returns the identity but logs that the viewing vector is zero.
			if (f == Num.Vector3.Zero)
				return new Quaternion(Num.Quaternion.Identity);
			f = Num.Vector3.Normalize(f);
			var right = Num.Vector3.Cross(Num.Vector3.UnitY, f);
			right = right == Num.Vector3.Zero ? Num.Vector3.UnitX : Num.Vector3.Normalize(right);
			var up = Num.Vector3.Cross(f, right);
			return new Quaternion(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(
				right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		public static int FloorToInt(float f) => (int)MathF.Floor(f);
	}

	public static class Random
	{
		static readonly System.Random numbers = new System.Random();

		//max is left out
		public static int Range(int min, int max) => numbers.Next(min, max);

		/// <summary>
		/// This never returns max, because NextDouble stays below 1; Unity's float Random.Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)numbers.NextDouble() * (max - min);
	}
}
