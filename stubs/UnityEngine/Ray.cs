// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// A half line from an origin along a unit direction.
/// </summary>
public struct Ray
{
    public Vector3 origin;
    public Vector3 direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}
