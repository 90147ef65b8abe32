// Stand-in for Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Base of all the engine holds. A destroyed object compares equal to null.
/// </summary>
public class Object
{
    public string name;

    internal bool mDestroyed;

    public static bool operator ==(Object a, Object b)
    {
        bool aIsNull = (object)a == null || a.mDestroyed;
        bool bIsNull = (object)b == null || b.mDestroyed;
        return aIsNull || bIsNull ? aIsNull == bIsNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);

    // Destroys the game object at the end of the frame (the game destroys no lone components).
    public static void Destroy(Object obj) => Engine.Destroys.Add((GameObject)obj);

    // Copies the original's game object with its components, their fields and its children;
    // references inside the copy point to the copy.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
    {
        GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
        var copies = new Dictionary<Object, Object>();
        GameObject copy = source.CloneTree(copies);

        foreach (Object copied in copies.Values)
        {
            CopyFields(copied, copies);
        }

        copy.transform.SetParent(parent);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.Wake();
        return (T)copies[original];
    }

    internal Object Copy() => (Object)MemberwiseClone();

    private static void CopyFields(Object target, Dictionary<Object, Object> copies)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.GetValue(target) is Object reference && copies.TryGetValue(reference, out Object copy))
                {
                    field.SetValue(target, copy);
                }
            }
        }
    }
}
