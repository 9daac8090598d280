// Stand-in for Unity's math and colour types (Vector3, Quaternion, Color); System.Numerics does
// the math.
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in space.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => ToNumerics().Length();
        /// <summary>
        /// A zero vector gives NaN components here, while Unity returns the zero vector for one too
        /// short to normalize.
        /// </summary>
        public Vector3 normalized => From(N.Vector3.Normalize(ToNumerics()));

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.ToNumerics() + b.ToNumerics());
        public static Vector3 operator *(Vector3 a, float d) => From(a.ToNumerics() * d);

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.ToNumerics(), b.ToNumerics());

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => From(N.Vector3.Lerp(a.ToNumerics(), b.ToNumerics(), System.Math.Clamp(t, 0f, 1f)));

        public override string ToString() => $"({x}, {y}, {z})";

        N.Vector3 ToNumerics() => new N.Vector3(x, y, z);
        static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    /// <summary>
    /// A rotation.
    /// </summary>
    public record struct Quaternion(float x, float y, float z, float w)
    {
        const float Radians = (float)System.Math.PI / 180f;
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Degrees about z, then x, then y, as Unity applies them.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => From(N.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Slerp(a.ToNumerics(), b.ToNumerics(), System.Math.Clamp(t, 0f, 1f)));

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.ToNumerics() * b.ToNumerics());

        N.Quaternion ToNumerics() => new N.Quaternion(x, y, z, w);
        static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    }

    /// <summary>
    /// An RGBA colour.
    /// </summary>
    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
    }
}
