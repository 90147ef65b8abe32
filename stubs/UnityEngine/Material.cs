// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// A blank material with a colour.
/// </summary>
public class Material : Object
{
    public Color color;
}
