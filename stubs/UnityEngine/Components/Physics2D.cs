// Stands in for UnityEngine's 2D physics components: data holders; contacts come from the host.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;
        /// <summary>
        /// Ignored here, so velocity is unchanged, whereas Unity applies the force to the body.
        /// </summary>
        public void AddForce(Vector2 force) { }
        public void WakeUp() { }
    }

    public class Collider2D : Behaviour
    {
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; }
    }
}
