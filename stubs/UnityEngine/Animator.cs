// Stand-in for Unity.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Holds the animation parameters; it animates nothing.
/// </summary>
public class Animator : Behaviour
{
    private readonly Dictionary<string, bool> mBools = new();

    public void SetBool(string name, bool value) => mBools[name] = value;

    public bool GetBool(string name) => mBools.GetValueOrDefault(name);
}
