// Stand-in for Unity.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Where a game object is, relative to its parent.
/// </summary>
public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    internal readonly List<Transform> mChildren = new();

    public Transform parent { get; private set; }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.TransformPoint(localPosition);
        set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;

    // Scale is only held, so points turn and move with the transform.
    public Vector3 TransformPoint(Vector3 point) => position + rotation * point;

    public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

    /// <summary>
    /// With worldPositionStays this keeps world position and rotation but leaves localScale alone,
    /// unlike Unity, which also adjusts scale.
    /// </summary>
    public void SetParent(Transform newParent, bool worldPositionStays = true)
    {
        Vector3 oldPosition = position;
        Quaternion oldRotation = rotation;
        parent?.mChildren.Remove(this);
        parent = newParent;
        newParent?.mChildren.Add(this);

        if (worldPositionStays)
        {
            position = oldPosition;
            rotation = oldRotation;
        }
    }
}
