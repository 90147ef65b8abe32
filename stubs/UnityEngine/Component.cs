// Stand-in for Unity.
namespace UnityEngine;

/// <summary>
/// A part added to a game object.
/// </summary>
public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}
