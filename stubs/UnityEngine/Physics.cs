// Stand-in for the Unity engine's 2D physics (UnityEngine): a body falls straight down until its
// collider meets a solid one, then rests on it, asleep. No turning, friction or toppling.
using System;

namespace UnityEngine {
    public static class Physics2D {
        public static float velocityThreshold = 1, baumgarteScale = 0.2f, baumgarteTOIScale = 0.75f;

        internal static void Step() {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) {
                if (body.IsSleeping()) continue;
                var box = body.GetComponentInChildren<Collider2D>().bounds;
                body.velocity.y -= 9.81f * Time.deltaTime;
                float fall = body.velocity.y * Time.deltaTime, floor = float.NegativeInfinity;
                foreach (var c in Object.FindObjectsOfType<Collider2D>()) {
                    var b = c.bounds;
                    if (c.isTrigger || c.transform.IsChildOf(body.transform)) continue;
                    if (b.max.x > box.min.x && b.min.x < box.max.x && b.max.y <= box.min.y + 0.001f && b.max.y >= box.min.y + fall) {
                        floor = Math.Max(floor, b.max.y);
                    }
                }
                var p = body.transform.position;
                if (floor > float.NegativeInfinity) {
                    p.y += floor - box.min.y;
                    body.velocity = Vector2.zero;
                    body.asleep = true;
                }
                else {
                    p.y += fall;
                }
                body.transform.position = p;
            }
        }
    }

    public class Rigidbody2D : Component {
        public bool isKinematic;
        public Vector2 velocity;
        internal bool asleep;
        // A kinematic body counts as asleep.
        public bool IsSleeping() => isKinematic || asleep;
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
        public virtual Bounds bounds => default;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size;
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    // Takes the bounds of the sprite on its object.
    public class PolygonCollider2D : Collider2D {
        public override Bounds bounds => GetComponent<SpriteRenderer>().bounds;
    }

    public class Collision2D { }
}
