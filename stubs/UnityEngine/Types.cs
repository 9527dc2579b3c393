// A stand-in for Unity's value types and small engine classes; the math hands on to System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 forward => new(0, 0, 1);
        public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            N.Vector3 way = target - current;
            var length = way.Length();
            return length <= maxDistanceDelta ? target : (N.Vector3)current + way * (maxDistanceDelta / length);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        internal const float Radians = MathF.PI / 180;
        public float x, y, z, w;
        public static Quaternion identity => N.Quaternion.Identity;
        public static implicit operator N.Quaternion(Quaternion q) => new(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(N.Quaternion q) => new() { x = q.X, y = q.Y, z = q.Z, w = q.W };
        public static Quaternion operator *(Quaternion a, Quaternion b) => (N.Quaternion)a * (N.Quaternion)b;
        public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);

        /// <summary>Degrees; turns about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            N.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians);

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            var rest = (N.Quaternion)to * N.Quaternion.Conjugate(from);
            if (rest.W < 0) rest = -rest;
            var axis = new N.Vector3(rest.X, rest.Y, rest.Z);
            return 2 * MathF.Atan2(axis.Length(), rest.W) <= maxDegreesDelta * Radians ? to
                : N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), maxDegreesDelta * Radians) * (N.Quaternion)from;
        }
    }

    public struct Color
    {
        public float r, g, b;
        public static Color green => new() { g = 1 };
        public static Color blue => new() { b = 1 };
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s, so every frame covers the same time; in Unity deltaTime is the real
        /// time since the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        // Standard output is kept for the game's state.
        public static void Log(object message) => Console.Error.WriteLine(message);
        // Unity draws rays only in the editor's Scene view.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Light : Behaviour
    {
        public float range;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
