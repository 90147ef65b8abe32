// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// Ray casts against the scene's enabled box colliders.
/// </summary>
public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = new RaycastHit { distance = float.PositiveInfinity };
        foreach (BoxCollider box in Engine.Live<BoxCollider>())
        {
            if (box.enabled && box.Raycast(ray, out float distance) && distance < hitInfo.distance)
            {
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = box };
            }
        }

        return hitInfo.collider != null;
    }
}
