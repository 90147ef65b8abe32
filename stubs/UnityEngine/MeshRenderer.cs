// Stand-in for Unity: only what this game calls.
namespace UnityEngine;

/// <summary>
/// The renderer of a mesh.
/// </summary>
public class MeshRenderer : Renderer
{
}
