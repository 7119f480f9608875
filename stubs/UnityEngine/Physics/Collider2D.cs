// Stand-in for Unity's Collider2D and BoxCollider2D (UnityEngine): shapes held as values; no contacts are computed.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 center = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
                // The size takes scale but not rotation, so OverlapPoint tests an unrotated box,
                // unlike Unity.
                return new Bounds(center, new Vector3(size.x * System.Math.Abs(scale.x), size.y * System.Math.Abs(scale.y), 0f));
            }
        }
    }
}
