// A plain stand-in for the Unity engine, written for this game's scripts: boxes, rays and overlaps in 2D.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        // The nearest box that the ray reaches within the distance; boxes that hold the origin are left out.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // Unity, with queriesStartInColliders on by default, does hit a collider that holds
            // the origin.
            var hit = new RaycastHit2D();
            foreach (var box in PlayerLoop.Components<BoxCollider2D>())
            {
                var entry = Entry(box, origin, direction);
                if (entry > 0 && entry <= distance)
                {
                    distance = entry;
                    hit.collider = box;
                }
            }
            return hit;
        }

        // How far along the ray it enters the box; not above 0 where it starts inside or misses.
        static float Entry(BoxCollider2D box, Vector2 origin, Vector2 direction)
        {
            Vector2 center = box.transform.position;
            float[] start = { origin.x, origin.y }, step = { direction.x, direction.y };
            float[] low = { center.x - box.size.x / 2, center.y - box.size.y / 2 }, high = { center.x + box.size.x / 2, center.y + box.size.y / 2 };
            float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                if (step[axis] == 0)
                {
                    if (start[axis] <= low[axis] || start[axis] >= high[axis])
                    {
                        return -1;
                    }
                }
                else
                {
                    var near = (low[axis] - start[axis]) / step[axis];
                    var far = (high[axis] - start[axis]) / step[axis];
                    enter = Math.Max(enter, Math.Min(near, far));
                    leave = Math.Min(leave, Math.Max(near, far));
                }
            }
            return enter <= leave ? enter : -1;
        }

        internal static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 first = a.transform.position, second = b.transform.position;
            return Math.Abs(first.x - second.x) < (a.size.x + b.size.x) / 2 && Math.Abs(first.y - second.y) < (a.size.y + b.size.y) / 2;
        }
    }
}
