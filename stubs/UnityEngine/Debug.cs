// Stand-in for Unity: only what this game calls.
using System;

namespace UnityEngine;

/// <summary>
/// The console.
/// </summary>
public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
