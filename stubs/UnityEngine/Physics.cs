// A stand-in for the Unity engine: rigidbodies, colliders and renderers. No physics is simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        internal Vector3? pendingPosition;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity, angularVelocity, centerOfMass;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>Lands at the frame's physics step.</summary>
        public void MovePosition(Vector3 target) => pendingPosition = target;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>The lock scene's parts are all 1x2x1.</summary>
        public Vector3 size = new Vector3(1, 2, 1);

        internal virtual Vector3 offset => Vector3.zero;

        /// <summary>
        /// Looks only at this object. Unity's attachedRigidbody also finds a Rigidbody on a parent.
        /// </summary>
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                return new Bounds(transform.position + offset, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        internal override Vector3 offset => center;
    }

    public class CapsuleCollider : Collider { }

    public class MeshCollider : Collider { }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        /// <summary>
        /// Carries only the other object. Unity's Collision also has contacts, impulse and relative
        /// velocity.
        /// </summary>
        public Collision(GameObject other) => gameObject = other;
    }

    public class Renderer : Component
    {
        Material own;
        /// <summary>This renderer's own copy of its material.</summary>
        public Material material => own ??= new Material();
    }

    public class Material
    {
        public Color color = Color.white;
    }
}
