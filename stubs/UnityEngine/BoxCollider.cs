// Stand-in for Unity.
using System;

namespace UnityEngine;

/// <summary>
/// A box of the given size around center, in its transform's space.
/// </summary>
public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    // Slab test in the box's space; an axis the ray runs along gives infinite bounds.
    internal bool Raycast(Ray ray, out float distance)
    {
        Vector3 origin = transform.InverseTransformPoint(ray.origin) - center;
        Vector3 direction = transform.InverseTransformPoint(ray.origin + ray.direction) - center - origin;
        float near = 0;
        float far = float.PositiveInfinity;

        for (int axis = 0; axis < 3; axis++)
        {
            float first = (-size[axis] / 2 - origin[axis]) / direction[axis];
            float second = (size[axis] / 2 - origin[axis]) / direction[axis];
            near = Math.Max(near, Math.Min(first, second));
            far = Math.Min(far, Math.Max(first, second));
        }

        distance = near;
        return near <= far;
    }
}
