// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// Float maths.
/// </summary>
public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
}
