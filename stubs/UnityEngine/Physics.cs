// A stand-in for Unity's physics: axis-aligned boxes, raycasts and collision messages; no
// rigid-body motion is simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Rigidbody : Component { }

    /// <summary>A box of this size around the object's position, never turned.</summary>
    public class BoxCollider : Component
    {
        public Vector3 size = new(1, 1, 1);
    }

    /// <summary>
    /// Carries only the other object; Unity's Collision also gives contact points, the relative
    /// velocity and more.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = N.Vector3.Normalize(direction); }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new(0, -9.81f, 0);
        internal static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new();

        static BoxCollider[] Boxes() => Host.objects.SelectMany(o => o.components.OfType<BoxCollider>()).ToArray();

        static (N.Vector3 low, N.Vector3 high) Bounds(BoxCollider box)
        {
            N.Vector3 centre = box.transform.position, half = box.size * 0.5f;
            return (centre - half, centre + half);
        }

        /// <summary>The nearest box within maxDistance; a box that the ray starts inside is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            N.Vector3 origin = ray.origin, direction = ray.direction;
            foreach (var box in Boxes())
            {
                var (low, high) = Bounds(box);
                if (Enumerable.Range(0, 3).All(i => low[i] < origin[i] && origin[i] < high[i])) continue;
                float near = 0, far = hitInfo.transform == null ? maxDistance : hitInfo.distance;
                for (var i = 0; i < 3 && near <= far; i++)
                {
                    if (direction[i] == 0)
                    {
                        if (origin[i] < low[i] || origin[i] > high[i]) near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (low[i] - origin[i]) / direction[i], t2 = (high[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                    hitInfo = new RaycastHit { point = origin + direction * near, transform = box.transform, distance = near };
            }
            return hitInfo.transform != null;
        }

        /// <summary>Sends OnCollisionEnter to both sides when two boxes begin to touch, one of them with a Rigidbody.</summary>
        internal static void Step()
        {
            var boxes = Boxes();
            var bounds = boxes.Select(Bounds).ToArray();
            for (var a = 0; a < boxes.Length; a++)
                for (var b = a + 1; b < boxes.Length; b++)
                {
                    var ((lowA, highA), (lowB, highB)) = (bounds[a], bounds[b]);
                    // Overlapping boxes stay overlapping here, since no solver pushes a
                    // Rigidbody's box out as Unity's would.
                    var touching = Enumerable.Range(0, 3).All(i => lowA[i] < highB[i] && lowB[i] < highA[i])
                        && (boxes[a].GetComponent<Rigidbody>() != null || boxes[b].GetComponent<Rigidbody>() != null);
                    if (!touching) contacts.Remove((boxes[a], boxes[b]));
                    else if (contacts.Add((boxes[a], boxes[b])))
                    {
                        Send(boxes[a], boxes[b]);
                        Send(boxes[b], boxes[a]);
                    }
                }
        }

        static void Send(BoxCollider to, BoxCollider other)
        {
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                script.Call("OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }
    }
}
