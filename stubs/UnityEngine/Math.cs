// Stand-in for the Unity engine: vectors, rotations and random numbers as Unity's, System.Numerics underneath.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// A zero vector gives NaN components here; Unity returns a zero vector.
        /// </summary>
        public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static bool operator ==(Vector2 a, Vector2 b) => MathF.Abs(a.x - b.x) < 1e-5f && MathF.Abs(a.y - b.y) < 1e-5f;

        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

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

        public static Vector3 up => new Vector3(0, 1, 0);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);

        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        N.Quaternion q;

        Quaternion(N.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(Vector3 euler) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));

        public Vector3 eulerAngles
        {
            get
            {
                float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
                float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Mathf.Repeat(x * Mathf.Rad2Deg, 360), Mathf.Repeat(y * Mathf.Rad2Deg, 360), Mathf.Repeat(z * Mathf.Rad2Deg, 360));
            }
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.magnitude < 1e-5f)
                return identity;
            N.Vector3 z = N.Vector3.Normalize(forward);
            // Forward parallel to upwards makes this cross product zero and the result NaN; Unity
            // still returns a rotation.
            N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(upwards, z));
            N.Vector3 y = N.Vector3.Cross(z, x);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = MathF.Min(MathF.Abs(N.Quaternion.Dot(a.q, b.q)), 1);
            return dot > 1 - 1e-6f ? 0 : MathF.Acos(dot) * 2 * Mathf.Rad2Deg;
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));

        public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
    }

    public static class Mathf
    {
        internal const float Deg2Rad = MathF.PI / 180;
        internal const float Rad2Deg = 180 / MathF.PI;

        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static float Sin(float f) => MathF.Sin(f);

        public static float Sqrt(float f) => MathF.Sqrt(f);

        internal static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;

        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360);
            return delta > 180 ? delta - 360 : delta;
        }

        // Smooth noise in 0..1: values on a grid, blended with a smoothstep.
        public static float PerlinNoise(float x, float y)
        {
            int ix = (int)MathF.Floor(x), iy = (int)MathF.Floor(y);
            float fx = x - ix, fy = y - iy;
            fx = fx * fx * (3 - 2 * fx);
            fy = fy * fy * (3 - 2 * fy);
            float low = Blend(Grid(ix, iy), Grid(ix + 1, iy), fx);
            float high = Blend(Grid(ix, iy + 1), Grid(ix + 1, iy + 1), fx);
            return Blend(low, high, fy);
        }

        static float Blend(float a, float b, float t) => a + (b - a) * t;

        static float Grid(int x, int y)
        {
            uint h = (uint)(x * 374761393 + y * 668265263);
            h = (h ^ (h >> 13)) * 1274126177;
            return (h ^ (h >> 16)) / (float)uint.MaxValue;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// NextDouble is below 1, so the maximum itself is never returned here, while Unity's float
        /// Range includes it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 point;
                do
                    point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (point.magnitude > 1);
                return point;
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector3 point;
                do
                    point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), 0);
                while (point.magnitude > 1);
                return new Vector2(point.x, point.y);
            }
        }
    }
}
