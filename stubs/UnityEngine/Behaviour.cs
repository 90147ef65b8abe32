// Stand-in for Unity: only what this game calls.
namespace UnityEngine;

/// <summary>
/// A component that can be switched off.
/// </summary>
public class Behaviour : Component
{
    public bool enabled = true;
}
