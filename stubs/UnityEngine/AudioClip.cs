// Stand-in for Unity: only what this game calls.
namespace UnityEngine;

/// <summary>
/// A blank sound.
/// </summary>
public class AudioClip : Object
{
}
