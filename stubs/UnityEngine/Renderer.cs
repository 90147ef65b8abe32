// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// Draws its object with a material; here it only holds the material.
/// </summary>
public class Renderer : Component
{
    public Material material;
}
