// A plain stand-in for the Unity engine (not on these machines): the built-in components and
// attributes that src/ and the example scene use, with just the members they call.
using System;

namespace UnityEngine
{
    /// <summary>Moved by its velocity each fixed step unless kinematic; no forces, no collisions.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Cloth : Component
    {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>Path finding on open ground: the path is the straight line to the destination. It
    /// does not move its object itself; the character it steers does.</summary>
    public class NavMeshAgent : Behaviour
    {
        private Vector3 m_Destination;
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool updatePosition = true;
        public bool updateRotation = true;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            return true;
        }

        private Vector3 ToDestination { get { Vector3 v = m_Destination - transform.position; v.y = 0; return v; } }

        public float remainingDistance { get { return ToDestination.magnitude; } }

        /// <summary>Straight towards the destination at speed.</summary>
        public Vector3 desiredVelocity { get { return ToDestination.normalized * speed; } }
    }

    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
