// Plain stand-in for the Unity engine (UnityEngine): 2D bodies and colliders. No collision detection and
// no gravity: a body moves by the forces put on it, and Engine.Enter/Stay/Exit deliver the contacts.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 centerOfMass;
        public float angularVelocity;
        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
        public bool fixedAngle;
        Vector2 force;
        float torque;

        public void AddForce(Vector2 f) => force += f;
        /// <summary>A force in the body's own axes, turned by its rotation.</summary>
        public void AddRelativeForce(Vector2 f) => force += (Vector2)(transform.rotation * (Vector3)f);
        public void AddTorque(float t) => torque += t;

        internal void Simulate(float dt)
        {
            if (!isKinematic)
            {
                velocity += force * (dt / mass);
                if (!fixedAngle) angularVelocity += torque * dt / mass;
                transform.position += (Vector3)(velocity * dt);
            }
            force = Vector2.zero;
            torque = 0;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public class SpringJoint2D : Behaviour { }

    public static class Physics2D
    {
        /// <summary>The pair is remembered: it gets no more contacts.</summary>
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) Engine.ignored.Add((collider1, collider2));
            else { Engine.ignored.Remove((collider1, collider2)); Engine.ignored.Remove((collider2, collider1)); }
        }
    }
}
