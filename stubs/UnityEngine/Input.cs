// Stand-in for Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// The input devices' state, which the host sets: a button is an axis held at a value other
/// than 0.
/// </summary>
public static class Input
{
    private static readonly Dictionary<string, float> mAxes = new();
    private static HashSet<string> mHeld = new();
    private static HashSet<string> mPressed = new();

    public static Vector3 mousePosition { get; set; }

    public static float GetAxis(string axisName) => mAxes.GetValueOrDefault(axisName);

    public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;

    // True only on the first frame the button is held.
    public static bool GetButtonDown(string buttonName) => mPressed.Contains(buttonName);

    public static void Set(string name, float value) => mAxes[name] = value;

    public static void Release() => mAxes.Clear();

    internal static void NextFrame()
    {
        var held = mAxes.Where(axis => axis.Value != 0).Select(axis => axis.Key).ToHashSet();
        mPressed = held.Except(mHeld).ToHashSet();
        mHeld = held;
    }
}
