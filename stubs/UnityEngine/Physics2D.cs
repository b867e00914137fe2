// Stand-in for Unity's 2D physics. Nothing is simulated: a Rigidbody2D keeps the state it is given,
// and the host reports contacts and movements. Colliders answer point tests for ray queries.
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float angularVelocity;
        public bool freezeRotation;

        /// <summary>
        /// The forces added so far.
        /// </summary>
        public Vector2 totalForce;

        public void AddForce(Vector2 force)
        {
            totalForce += force;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public abstract bool OverlapPoint(Vector2 point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 local = (Vector2)transform.InverseTransformPoint(point) - offset;
            return System.Math.Abs(local.x) <= size.x / 2 && System.Math.Abs(local.y) <= size.y / 2;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        private Vector2[] path = new Vector2[0];

        public void SetPath(int index, Vector2[] points)
        {
            path = points;
        }

        /// <summary>
        /// Even-odd rule on the path, in local space.
        /// </summary>
        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 p = (Vector2)transform.InverseTransformPoint(point) - offset;
            bool inside = false;
            for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
            {
                if ((path[i].y > p.y) != (path[j].y > p.y)
                    && p.x < (path[j].x - path[i].x) * (p.y - path[i].y) / (path[j].y - path[i].y) + path[i].x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }

    public class Collision2D
    {
        /// <summary>
        /// The other object of the contact.
        /// </summary>
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The colliders on the masked layers that contain the ray's point, up to the size of results.
        /// </summary>
        public static int GetRayIntersectionNonAlloc(Ray ray, RaycastHit2D[] results, float distance, int layerMask)
        {
            Collider2D[] hits = Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(ray.origin))
                .Take(results.Length).ToArray();
            for (int i = 0; i < hits.Length; i++)
            {
                results[i].collider = hits[i];
            }
            return hits.Length;
        }
    }
}
