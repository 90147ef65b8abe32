// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// A blank sound.
/// </summary>
public class AudioClip : Object
{
}
