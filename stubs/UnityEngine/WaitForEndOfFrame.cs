// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// Yielded by a coroutine to go on in the next frame.
/// </summary>
public class WaitForEndOfFrame
{
}
