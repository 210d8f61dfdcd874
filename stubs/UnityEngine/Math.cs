// A plain stand-in for the Unity engine's vector and rotation types, with real arithmetic.
// It is not the engine.
using static System.MathF;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 up => new Vector3(0, 1, 0);

    public float magnitude => Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => this * (1 / magnitude);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    // Equal within a hundred-thousandth of a unit, so an easing that only nears its target ends.
    public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object other) => other is Vector3 v && this == v;
    public override int GetHashCode() => (x, y, z).GetHashCode();
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * System.Math.Clamp(t, 0, 1);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

    public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 1 - 1e-6f;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
    public override bool Equals(object other) => other is Quaternion q && this == q;
    public override int GetHashCode() => (x, y, z, w).GetHashCode();

    // Rotates v: v + 2w(q × v) + 2 q × (q × v), with q the vector part.
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }

    // Takes the shorter way round, then normalises.
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        t = System.Math.Clamp(t, 0, 1);
        float s = Dot(a, b) < 0 ? -t : t;
        var q = new Quaternion(a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
        float n = Sqrt(Dot(q, q));
        return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
    }

    // The rotation whose z axis is forward and whose y axis lies in the plane of forward and up.
    public static Quaternion LookRotation(Vector3 forward, Vector3 up)
    {
        var z = forward.normalized;
        var x = Vector3.Cross(up, z).normalized;
        var y = Vector3.Cross(z, x);
        float trace = x.x + y.y + z.z, s;
        if (trace > 0)
        {
            s = Sqrt(trace + 1) * 2;
            return new Quaternion((y.z - z.y) / s, (z.x - x.z) / s, (x.y - y.x) / s, s / 4);
        }
        if (x.x > y.y && x.x > z.z)
        {
            s = Sqrt(1 + x.x - y.y - z.z) * 2;
            return new Quaternion(s / 4, (x.y + y.x) / s, (z.x + x.z) / s, (y.z - z.y) / s);
        }
        if (y.y > z.z)
        {
            s = Sqrt(1 + y.y - x.x - z.z) * 2;
            return new Quaternion((x.y + y.x) / s, s / 4, (z.y + y.z) / s, (z.x - x.z) / s);
        }
        s = Sqrt(1 + z.z - x.x - y.y) * 2;
        return new Quaternion((z.x + x.z) / s, (z.y + y.z) / s, s / 4, (x.y - y.x) / s);
    }
}

public struct Ray { }
