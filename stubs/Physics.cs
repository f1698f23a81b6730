// Stand-in for Unity's physics (UnityEngine): plain boxes, gravity and forces, no more.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// How AddForce acts.
/// </summary>
public enum ForceMode
{
    Force, Impulse
}

/// <summary>
/// A body of mass 1 that gravity and forces move, unless it is kinematic.
/// </summary>
public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
    internal Vector3 force;
    internal HashSet<Collider> contacts = new HashSet<Collider>();

    // With a mass of 1 an impulse changes the velocity at once; a force acts over the next step.
    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
    {
        if (isKinematic)
        {
            return;
        }
        if (mode == ForceMode.Impulse)
        {
            velocity += force;
        }
        else this.force += force;
    }

    public void MovePosition(Vector3 position)
    {
        transform.position = position;
    }
}

/// <summary>
/// A shape that bodies touch; a trigger only reports them.
/// </summary>
public class Collider : Behaviour
{
    public bool isTrigger;
}

/// <summary>
/// A box around its object's position.
/// </summary>
public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);
}

/// <summary>
/// What a body ran into.
/// </summary>
public class Collision
{
    public GameObject gameObject;
}

/// <summary>
/// Moves each body one step and settles its contacts with the enabled boxes of active objects.
/// </summary>
public static class Physics
{
    static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

    internal static void Simulate(float step)
    {
        var boxes = Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled).ToList();
        foreach (var body in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
        {
            if (!body.isKinematic)
            {
                body.velocity += (gravity + body.force) * step;
                body.transform.position += body.velocity * step;
            }
            body.force = new Vector3();
            var box = body.GetComponent<BoxCollider>();
            // A kinematic body passes through solid boxes but still sets off triggers.
            foreach (var other in boxes.Where(c => c.gameObject != body.gameObject && (c.isTrigger || !body.isKinematic)))
            {
                Vector3 position = body.transform.position, overlap = (box.size + other.size) * 0.5f;
                int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    overlap[i] -= Math.Abs(position[i] - other.transform.position[i]);
                    if (overlap[i] < overlap[axis]) axis = i;
                }
                bool touching = overlap[axis] > 0;
                if (touching && !other.isTrigger)
                {
                    // Pushed back out along the axis of least overlap, which stops it on that axis.
                    position[axis] += position[axis] > other.transform.position[axis] ? overlap[axis] : -overlap[axis];
                    body.transform.position = position;
                    var velocity = body.velocity;
                    velocity[axis] = 0;
                    body.velocity = velocity;
                }
                object contact = other.isTrigger ? other : new Collision { gameObject = other.gameObject };
                if (touching && body.contacts.Add(other))
                {
                    Engine.Send(other.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", body.gameObject, contact);
                }
                else if (!touching && body.contacts.Remove(other) && !other.isTrigger)
                {
                    Engine.Send("OnCollisionExit", body.gameObject, contact);
                }
            }
        }
    }
}
