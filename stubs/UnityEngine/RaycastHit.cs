// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// Where a ray met a collider.
/// </summary>
public struct RaycastHit
{
    public Vector3 point;
    public float distance;
    public Collider collider;
}
