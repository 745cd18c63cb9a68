// Stand-in for UnityEngine's math types, handing the work to System.Numerics. Not Unity.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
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

        internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        internal Numerics.Vector3 numerics => new Numerics.Vector3(x, y, z);
        public float magnitude => numerics.Length();

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.numerics + b.numerics);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.numerics - b.numerics);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.numerics);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.numerics * d);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        private Quaternion(Numerics.Quaternion q)
        {
            x = q.X;
            y = q.Y;
            z = q.Z;
            w = q.W;
        }

        private Numerics.Quaternion numerics => new Numerics.Quaternion(x, y, z, w);
        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(Numerics.Quaternion.Inverse(rotation.numerics));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.numerics * b.numerics);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => new Vector3(Numerics.Vector3.Transform(point.numerics, rotation.numerics));
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;
        public const float Rad2Deg = 180 / MathF.PI;

        public static int RoundToInt(float f)
        {
            return (int)MathF.Round(f);
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is a fixed 0.02 here, whereas in Unity deltaTime is the measured length of the last
        /// frame and is read-only.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }
}
