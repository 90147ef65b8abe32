// Stand-in for Unity.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// A script: the engine calls its Awake, Start, FixedUpdate and Update by name, and runs its
/// coroutines and invokes.
/// </summary>
public class MonoBehaviour : Behaviour
{
    internal bool mAwoken;
    internal bool mStarted;

    // Runs the routine to its first yield now, and on from there once a frame.
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.Coroutines.Add((this, routine));
        }
    }

    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        Engine.Invokes.Add((this, methodName, Time.time + time, repeatRate));
    }

    public void CancelInvoke() => Engine.Invokes.RemoveAll(invoke => invoke.Owner == this);

    internal void Call(string methodName)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
