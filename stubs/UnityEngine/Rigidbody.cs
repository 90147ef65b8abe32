// Stand-in for Unity.
using System;

namespace UnityEngine;

/// <summary>
/// Moves its object by the forces added to it, slowed by drag; no gravity, no collisions.
/// </summary>
public class Rigidbody : Component
{
    public float mass = 1;
    public float drag;
    public bool isKinematic;
    public Vector3 velocity;

    private Vector3 mForce;

    public void AddForce(Vector3 force) => mForce += force;

    internal void Step(float deltaTime)
    {
        if (!isKinematic)
        {
            velocity = (velocity + mForce / mass * deltaTime) * Math.Max(0, 1 - drag * deltaTime);
            transform.position += velocity * deltaTime;
        }

        mForce = Vector3.zero;
    }
}
