// Stand-in for Unity.
using System;
using Numeric = System.Numerics.Quaternion;

namespace UnityEngine;

/// <summary>
/// A rotation, computed by System.Numerics. Euler angles are in degrees and turn about z,
/// then x, then y, as Unity's do.
/// </summary>
public struct Quaternion
{
    private Numeric mValue;

    private Quaternion(Numeric value)
    {
        mValue = Numeric.Normalize(value);
    }

    public static Quaternion identity => new Quaternion(Numeric.Identity);

    public static Quaternion Euler(float x, float y, float z)
    {
        const float toRadians = MathF.PI / 180;
        return new Quaternion(Numeric.CreateFromYawPitchRoll(y * toRadians, x * toRadians, z * toRadians));
    }

    // Turns forward (z) onto the given direction, keeping y up.
    public static Quaternion LookRotation(Vector3 forward)
    {
        float yaw = MathF.Atan2(forward.x, forward.z);
        float pitch = -MathF.Asin(Math.Clamp(forward.normalized.y, -1, 1));
        return Euler(pitch * 180 / MathF.PI, yaw * 180 / MathF.PI, 0);
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        return new Quaternion(Numeric.Lerp(a.mValue, b.mValue, Math.Clamp(t, 0, 1)));
    }

    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(Numeric.Inverse(rotation.mValue));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.mValue * b.mValue);

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        var v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.mValue);
        return new Vector3(v.X, v.Y, v.Z);
    }
}
