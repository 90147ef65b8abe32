// Stand-in for Unity.
using System;

namespace UnityEngine;

/// <summary>
/// A perspective camera; it renders nothing, but turns screen points into rays.
/// </summary>
public class Camera : Behaviour
{
    public float fieldOfView = 60;
    public int pixelWidth = 1920;
    public int pixelHeight = 1080;

    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    public Ray ScreenPointToRay(Vector3 position)
    {
        float height = MathF.Tan(fieldOfView * MathF.PI / 360);
        float width = height * pixelWidth / pixelHeight;
        var direction = new Vector3((2 * position.x / pixelWidth - 1) * width, (2 * position.y / pixelHeight - 1) * height, 1);
        return new Ray(transform.position, transform.rotation * direction);
    }
}
