// Stand-in for Unity.
using System;

namespace UnityEngine;

/// <summary>
/// Random numbers from System.Random.
/// </summary>
public static class Random
{
    private static readonly System.Random mRandom = new System.Random();

    // From min up to, but not including, max.
    public static int Range(int min, int max) => mRandom.Next(min, max);

    // From min to max, both included.
    public static float Range(float min, float max) => min + (float)mRandom.NextDouble() * (max - min);

    public static Vector2 insideUnitCircle
    {
        get
        {
            float angle = Range(0f, 2 * MathF.PI);
            float radius = MathF.Sqrt(Range(0f, 1f));
            return new Vector2(MathF.Cos(angle) * radius, MathF.Sin(angle) * radius);
        }
    }
}
