// Stand-in for Unity.
using System;

namespace UnityEngine;

/// <summary>
/// The console.
/// </summary>
public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
