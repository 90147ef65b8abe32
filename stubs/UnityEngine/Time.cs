// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// The clock of the frames the host runs.
/// </summary>
public static class Time
{
    public static float time { get; internal set; }

    public static float deltaTime { get; internal set; }
}
