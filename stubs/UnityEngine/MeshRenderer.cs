// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// The renderer of a mesh.
/// </summary>
public class MeshRenderer : Renderer
{
}
