// Stand-in for Unity: only what this game calls.
namespace UnityEngine;

/// <summary>
/// A blank material with a colour.
/// </summary>
public class Material : Object
{
    public Color color;
}
