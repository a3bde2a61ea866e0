// Stand-in for the Unity engine: vectors, rotations, colours and maths. A plain replacement that
// lets the game's code run; it is not Unity's code.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2 (float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
        public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
        public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
        public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
        public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

        public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) {
            return Vector3.MoveTowards (current, target, maxDistanceDelta);
        }

        public override string ToString () {
            return string.Format ("({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3 (float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero {
            get { return new Vector3 (0, 0, 0); }
        }

        public float this[int index] {
            // Any index other than 0 or 1 returns z in this stub, so 2, -1 and 5 all give z; Unity
            // throws an IndexOutOfRangeException for indices outside 0 to 2.
            get { return index == 0 ? x : index == 1 ? y : z; }
        }

        public float magnitude {
            get { return (float) Math.Sqrt (x * x + y * y + z * z); }
        }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

        /// <summary>
        /// Moves current straight toward target by at most maxDistanceDelta.
        /// </summary>
        public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;

            if (distance <= maxDistanceDelta || distance == 0)
                return target;

            return current + toTarget / distance * maxDistanceDelta;
        }

        public static Vector3 ClampMagnitude (Vector3 vector, float maxLength) {
            float length = vector.magnitude;
            return length > maxLength ? vector / length * maxLength : vector;
        }

        public override string ToString () {
            return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// A unit quaternion; Euler turns about z, then x, then y, as Unity does.
    /// </summary>
    public struct Quaternion {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion Euler (Vector3 euler) {
            double hx = euler.x * Mathf.Deg2Rad / 2, hy = euler.y * Mathf.Deg2Rad / 2, hz = euler.z * Mathf.Deg2Rad / 2;
            double cx = Math.Cos (hx), sx = Math.Sin (hx), cy = Math.Cos (hy), sy = Math.Sin (hy), cz = Math.Cos (hz), sz = Math.Sin (hz);

            return new Quaternion {
                x = (float) (cy * sx * cz + sy * cx * sz),
                y = (float) (sy * cx * cz - cy * sx * sz),
                z = (float) (cy * cx * sz - sy * sx * cz),
                w = (float) (cy * cx * cz + sy * sx * sz)
            };
        }

        /// <summary>
        /// The angles in degrees, each from 0 up to 360.
        /// </summary>
        public Vector3 eulerAngles {
            get {
                double ax = Math.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1));
                double ay = Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                double az = Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3 (Degrees (ax), Degrees (ay), Degrees (az));
            }
        }

        private static float Degrees (double radians) {
            double degrees = radians * Mathf.Rad2Deg % 360;
            return (float) (degrees < 0 ? degrees + 360 : degrees);
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color (float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect (float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf {
        public const float Rad2Deg = (float) (180 / Math.PI);
        public const float Deg2Rad = (float) (Math.PI / 180);

        public static float Atan2 (float y, float x) { return (float) Math.Atan2 (y, x); }
        public static float Sin (float f) { return (float) Math.Sin (f); }
        public static float Cos (float f) { return (float) Math.Cos (f); }

        /// <summary>
        /// t is clamped to 0..1.
        /// </summary>
        public static float Lerp (float a, float b, float t) {
            return a + (b - a) * Math.Clamp (t, 0, 1);
        }
    }

    public static class Random {
        private static readonly System.Random generator = new System.Random ();

        /// <summary>
        /// max is exclusive.
        /// </summary>
        public static int Range (int min, int max) {
            return generator.Next (min, max);
        }
    }
}
