// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// A shape that rays can hit while it is enabled.
/// </summary>
public class Collider : Component
{
    public bool enabled = true;
}
