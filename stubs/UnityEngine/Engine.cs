// Stand-in for Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// The engine's loop, for the host: it holds the scene and runs its frames.
/// </summary>
public static class Engine
{
    internal static readonly List<GameObject> Objects = new();
    internal static readonly List<(MonoBehaviour Owner, IEnumerator Routine)> Coroutines = new();
    internal static readonly List<(MonoBehaviour Owner, string Method, float Time, float Repeat)> Invokes = new();
    internal static readonly List<GameObject> Destroys = new();

    // Empties the scene and starts the clock again, as loading a new scene does.
    public static void Reset()
    {
        Objects.Clear();
        Coroutines.Clear();
        Invokes.Clear();
        Destroys.Clear();
        Time.time = 0;
        Input.Release();
    }

    // One frame: Start where due, FixedUpdate, the physics step, Update, due invokes, coroutines,
    // then the frame's destroys.
    public static void RunFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Input.NextFrame();

        foreach (MonoBehaviour behaviour in Running().Where(behaviour => !behaviour.mStarted))
        {
            behaviour.mStarted = true;
            behaviour.Call("Start");
        }

        List<MonoBehaviour> running = Running();
        // FixedUpdate runs exactly once a frame with the frame's deltaTime here, unlike Unity,
        // which runs it on its own fixed timestep, zero or several times a frame.
        running.ForEach(behaviour => behaviour.Call("FixedUpdate"));
        Live<Rigidbody>().ForEach(body => body.Step(deltaTime));
        running.ForEach(behaviour => behaviour.Call("Update"));

        foreach (var invoke in Invokes.ToArray())
        {
            if (invoke.Time <= Time.time && Invokes.Remove(invoke))
            {
                if (invoke.Repeat > 0)
                {
                    Invokes.Add((invoke.Owner, invoke.Method, invoke.Time + invoke.Repeat, invoke.Repeat));
                }

                invoke.Owner.Call(invoke.Method);
            }
        }

        foreach (var coroutine in Coroutines.ToArray())
        {
            if (!coroutine.Owner.gameObject.activeInHierarchy || !coroutine.Routine.MoveNext())
            {
                Coroutines.Remove(coroutine);
            }
        }

        Destroys.ForEach(Remove);
        Destroys.Clear();
    }

    internal static List<T> Live<T>()
    {
        return Objects.Where(found => found.activeInHierarchy).SelectMany(found => found.mComponents).OfType<T>().ToList();
    }

    private static List<MonoBehaviour> Running() => Live<MonoBehaviour>().FindAll(behaviour => behaviour.enabled && behaviour.mAwoken);

    private static void Remove(GameObject gameObject)
    {
        gameObject.mDestroyed = true;
        Objects.Remove(gameObject);
        gameObject.transform.parent?.mChildren.Remove(gameObject.transform);
        gameObject.mComponents.ForEach(component => component.mDestroyed = true);
        gameObject.transform.mChildren.ToList().ForEach(child => Remove(child.gameObject));
    }
}
