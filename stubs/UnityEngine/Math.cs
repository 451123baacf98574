// Stand-in for Unity's engine: vectors, rotations and Mathf, with System.Numerics doing the arithmetic.
// Rotations follow Unity's: Euler turns about z, then x, then y; +y turns right and +x tilts down.
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine;

/// <summary>
/// Vector3 and Quaternion wrap System.Numerics values: every operation converts to them and back,
/// so each result is a fresh struct. Mathf.Clamp is the only Mathf member here, and it also bounds
/// the t of Vector3.Lerp. LookRotation builds its rotation from an orthonormal basis matrix.
/// </summary>
public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }

    internal Numerics.Vector3 Num => new(x, y, z);

    public static Vector3 up => new(0, 1, 0);

    public Vector3 normalized => Num.LengthSquared() < 1e-10f ? default : new(Numerics.Vector3.Normalize(Num));

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.Num + b.Num);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.Num - b.Num);

    public static Vector3 operator *(Vector3 a, float d) => new(a.Num * d);

    public static Vector3 operator /(Vector3 a, float d) => new(a.Num / d);

    public static float Distance(Vector3 a, Vector3 b) => Numerics.Vector3.Distance(a.Num, b.Num);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : current + (target - current) / distance * maxDistanceDelta;
    }

    /// <summary>t is clamped to 0..1.</summary>
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new(Numerics.Vector3.Lerp(a.Num, b.Num, Mathf.Clamp(t, 0, 1)));

    public override string ToString() => string.Create(CultureInfo.InvariantCulture, $"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion
{
    internal Numerics.Quaternion q;

    Quaternion(Numerics.Quaternion q) => this.q = q;

    public static Quaternion identity => new(Numerics.Quaternion.Identity);

    /// <summary>Degrees about z, then x, then y.</summary>
    public static Quaternion Euler(float x, float y, float z) => new(Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

    /// <summary>Turns (0, 0, 1) to forward, keeping the world's up above.</summary>
    public static Quaternion LookRotation(Vector3 forward)
    {
        var axisZ = Numerics.Vector3.Normalize(forward.Num);
        var axisX = Numerics.Vector3.Cross(Numerics.Vector3.UnitY, axisZ);
        // Straight up or down: any right-hand axis will do.
        axisX = axisX.LengthSquared() < 1e-10f ? Numerics.Vector3.UnitX : Numerics.Vector3.Normalize(axisX);
        var axisY = Numerics.Vector3.Cross(axisZ, axisX);
        return new(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(
            axisX.X, axisX.Y, axisX.Z, 0, axisY.X, axisY.Y, axisY.Z, 0, axisZ.X, axisZ.Y, axisZ.Z, 0, 0, 0, 0, 1)));
    }

    internal static Quaternion Inverse(Quaternion rotation) => new(Numerics.Quaternion.Inverse(rotation.q));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);

    public static Vector3 operator *(Quaternion rotation, Vector3 point) => new(Numerics.Vector3.Transform(point.Num, rotation.q));
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}
