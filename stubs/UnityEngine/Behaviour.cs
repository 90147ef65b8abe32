// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// A component that can be switched off.
/// </summary>
public class Behaviour : Component
{
    public bool enabled = true;
}
