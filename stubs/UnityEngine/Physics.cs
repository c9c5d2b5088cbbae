// A stand-in for the Unity engine, written from this game's calls and not from Unity's code:
// bodies, box colliders and a plain 2D step that moves bodies and finds contacts from the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;
        internal bool sleeping;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force / mass * Time.fixedDeltaTime;
        }

        /// <summary>
        /// A sleeping body stays put until WakeUp here; in Unity, AddForce or a contact also wakes
        /// it.
        /// </summary>
        public void Sleep()
        {
            sleeping = true;
        }

        public void WakeUp()
        {
            sleeping = false;
        }
    }

    /// <summary>A box: the object's position +- |localScale| / 2.</summary>
    public class Collider2D : Component
    {
        public bool isTrigger;

        // How far the two boxes overlap on each axis; both at least 0 when they overlap or touch.
        internal Vector2 Overlap(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.localScale, sb = other.transform.localScale;
            return new Vector2((Math.Abs(sa.x) + Math.Abs(sb.x)) / 2f - Math.Abs(a.x - b.x), (Math.Abs(sa.y) + Math.Abs(sb.y)) / 2f - Math.Abs(a.y - b.y));
        }
    }

    public class Collider : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal static void Step()
        {
            // Bodies move by the frame time here; Unity's physics steps by the fixed time step.
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Active<Rigidbody2D>().Where(b => !b.sleeping))
            {
                bool freezeX = (body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0;
                bool freezeY = (body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0;
                if (!freezeY)
                {
                    body.velocity.y += gravity.y * body.gravityScale * dt;
                }
                body.transform.position += new Vector3(freezeX ? 0f : body.velocity.x * dt, freezeY ? 0f : body.velocity.y * dt, 0f);
            }

            List<Collider2D> colliders = Active<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector2 overlap = a.Overlap(b);
                    // Any two overlapping colliders count here, even with no Rigidbody2D on either
                    // side; Unity sends no contact messages between two colliders that both lack a
                    // body.
                    if (a.gameObject != b.gameObject && overlap.x >= 0f && overlap.y >= 0f && !ignored.Contains((a, b)))
                    {
                        now.Add((a, b));
                    }
                }
            }

            foreach ((Collider2D a, Collider2D b) in now)
            {
                // A message before this one may have destroyed or hidden either side.
                if (!Live(a) || !Live(b))
                {
                    continue;
                }
                bool entered = !touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    string message = entered ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                    Tell(a, b, message, b);
                    Tell(b, a, message, a);
                }
                else
                {
                    if (entered)
                    {
                        Tell(a, b, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Tell(b, a, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                    // Only the position is corrected, with no bounce or friction. Two bodies that
                    // meet each other are not separated here, unlike in Unity.
                    PushOut(a, b);
                    PushOut(b, a);
                }
            }

            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)))
            {
                if (Live(a) && Live(b) && (a.isTrigger || b.isTrigger))
                {
                    Tell(a, b, "OnTriggerExit2D", b);
                    Tell(b, a, "OnTriggerExit2D", a);
                }
            }
            touching = now;
        }

        static List<T> Active<T>() => Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static bool Live(Collider2D c) => c != null && c.gameObject.activeInHierarchy;

        // Sends the message to the scripts of one side while both sides are still in play.
        static void Tell(Collider2D to, Collider2D other, string message, object argument)
        {
            foreach (MonoBehaviour script in to.GetComponents<MonoBehaviour>())
            {
                if (Live(to) && Live(other))
                {
                    Engine.Send(script, message, argument);
                }
            }
        }

        // A body meeting a solid collider without a body is pushed out along the shorter overlap.
        static void PushOut(Collider2D a, Collider2D b)
        {
            Rigidbody2D body = a.GetComponent<Rigidbody2D>();
            if (body == null || body.sleeping || b.GetComponent<Rigidbody2D>() != null)
            {
                return;
            }
            Vector2 overlap = a.Overlap(b);
            if (overlap.x < 0f || overlap.y < 0f)
            {
                return;
            }
            bool left = a.transform.position.x < b.transform.position.x, below = a.transform.position.y < b.transform.position.y;
            if (overlap.x < overlap.y)
            {
                a.transform.position += new Vector3(left ? -overlap.x : overlap.x, 0f, 0f);
                body.velocity.x = 0f;
            }
            else
            {
                a.transform.position += new Vector3(0f, below ? -overlap.y : overlap.y, 0f);
                body.velocity.y = 0f;
            }
        }
    }
}
