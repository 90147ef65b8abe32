// Stand-in for Unity.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// A thing in the scene: a transform and the components added to it.
/// </summary>
public class GameObject : Object
{
    public string tag = "Untagged";

    internal readonly List<Component> mComponents = new();

    private bool mActive = true;

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        mComponents.Add(transform);
        Engine.Objects.Add(this);
    }

    public Transform transform { get; }

    public bool activeSelf => mActive;

    public bool activeInHierarchy => mActive && !mDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    // Wakes the behaviours that become active for the first time.
    public void SetActive(bool value)
    {
        // Only Awake is run here, unlike Unity, which also calls OnEnable and OnDisable as an
        // object turns on and off.
        mActive = value;
        Wake();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        mComponents.Add(component);
        Wake();
        return component;
    }

    public T GetComponent<T>() => (T)(object)mComponents.Find(component => component is T);

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        // An undefined tag gives an empty array here, unlike Unity, which throws a UnityException.
        return Engine.Objects.FindAll(found => found.tag == tag && found.activeInHierarchy).ToArray();
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return Engine.Objects.Find(found => found.tag == tag && found.activeInHierarchy);
    }

    internal void Wake()
    {
        if (!activeInHierarchy)
        {
            return;
        }

        foreach (Component component in mComponents.ToArray())
        {
            if (component is MonoBehaviour behaviour && !behaviour.mAwoken)
            {
                behaviour.mAwoken = true;
                behaviour.Call("Awake");
            }
        }

        foreach (Transform child in transform.mChildren.ToArray())
        {
            child.gameObject.Wake();
        }
    }

    internal GameObject CloneTree(Dictionary<Object, Object> copies)
    {
        var copy = new GameObject(name) { tag = tag, mActive = mActive };
        copies[this] = copy;
        copies[transform] = copy.transform;
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localRotation = transform.localRotation;
        copy.transform.localScale = transform.localScale;

        foreach (Component component in mComponents)
        {
            if (!(component is Transform))
            {
                var clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.mAwoken = false;
                    behaviour.mStarted = false;
                }

                copy.mComponents.Add(clone);
                copies[component] = clone;
            }
        }

        foreach (Transform child in transform.mChildren)
        {
            child.gameObject.CloneTree(copies).transform.SetParent(copy.transform, false);
        }

        return copy;
    }
}
