// Stand-in for the Unity engine: box colliders and the trigger messages, with no other physics.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An axis-aligned box: centre offset from the transform, and size.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
    }

    /// <summary>Marks the moving body: the colliders under it are tested against all others.</summary>
    public class Rigidbody : Component { }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        /// <summary>Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit for each pair of which one is a trigger.</summary>
        internal static void Step()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in Engine.objects)
                foreach (Component c in go.components)
                    if (c is Collider && !c.destroyed) all.Add((Collider)c);
            List<Rigidbody> bodies = all.ConvertAll(Body);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (bodies[i] == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (bodies[j] == bodies[i] || (bodies[j] != null && j < i)) continue;
                    if ((all[i].isTrigger || all[j].isTrigger) && Overlap(all[i], all[j])) now.Add((all[i], all[j]));
                }
            }
            foreach ((Collider, Collider) pair in now)
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((Collider, Collider) pair in touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2 && pair.Item1.gameObject && pair.Item2.gameObject)
                    Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                if (body != null) return body;
            }
            return null;
        }

        /// <summary>
        /// Boxes here ignore the transform's rotation and scale, unlike Unity's BoxCollider, which
        /// follows both.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = (a.transform.position + a.center) - (b.transform.position + b.center);
            Vector3 reach = (a.size + b.size) * 0.5f;
            const float skin = 1e-4f;
            return System.Math.Abs(d.x) < reach.x - skin && System.Math.Abs(d.y) < reach.y - skin && System.Math.Abs(d.z) < reach.z - skin;
        }

        static void Tell((Collider, Collider) pair, string message)
        {
            Send(pair.Item1.gameObject, message, pair.Item2);
            Send(pair.Item2.gameObject, message, pair.Item1);
        }

        static void Send(GameObject go, string message, Collider other)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && c && go) Engine.Send((MonoBehaviour)c, message, other);
        }
    }
}
