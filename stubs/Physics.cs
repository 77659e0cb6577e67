// Stand-in for Unity's physics (UnityEngine): a plain replacement written from the scripts' calls,
// not the Unity engine. Boxes, rays down to the ground, a character that stands on it, triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    // A box centred on its object, turned with it.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Local(Vector3 point) => Quaternion.Inverse(transform.rotation) * (point - transform.position);

        internal bool Contains(Vector3 point)
        {
            Vector3 local = Local(point);
            return MathF.Abs(local.x) <= size.x / 2 && MathF.Abs(local.y) <= size.y / 2 && MathF.Abs(local.z) <= size.z / 2;
        }
    }

    // Its position is at its feet. There are no walls: only the ground below is looked for.
    public class CharacterController : Collider
    {
        const float Step = 0.3f, Reach = 2f;

        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 feet = transform.position + motion;
            transform.position = feet;
            isGrounded = false;
            if (Physics.Raycast(feet + Vector3.up * Reach, Vector3.down, out RaycastHit hit, Reach + Step))
            {
                float above = feet.y - hit.point.y;
                if (above <= 0f || (motion.y <= 0f && above <= Step))
                {
                    transform.position = new Vector3(feet.x, hit.point.y, feet.z);
                    isGrounded = true;
                }
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider trigger, Collider body)> inside = new HashSet<(Collider, Collider)>();

        // The nearest solid box, not part of a character, that the ray enters from outside.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            bool found = false;
            foreach (BoxCollider box in Engine.Active<BoxCollider>())
            {
                if (box.isTrigger || box.GetComponentInParent<CharacterController>() != null)
                    continue;
                Vector3 start = box.Local(origin), way = Quaternion.Inverse(box.transform.rotation) * direction.normalized;
                float[] o = { start.x, start.y, start.z }, d = { way.x, way.y, way.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector3 normal = new Vector3();
                bool missed = false;
                for (int axis = 0; axis < 3 && !missed; axis++)
                {
                    if (MathF.Abs(d[axis]) < 1e-8f)
                    {
                        missed = MathF.Abs(o[axis]) > half[axis];
                        continue;
                    }
                    float t1 = (-half[axis] - o[axis]) / d[axis], t2 = (half[axis] - o[axis]) / d[axis];
                    if (MathF.Min(t1, t2) > enter)
                    {
                        enter = MathF.Min(t1, t2);
                        float[] face = new float[3];
                        face[axis] = d[axis] > 0 ? -1f : 1f;
                        normal = new Vector3(face[0], face[1], face[2]);
                    }
                    exit = MathF.Min(exit, MathF.Max(t1, t2));
                }
                if (missed || enter < 0f || enter > exit || enter > nearest)
                    continue;
                nearest = enter;
                found = true;
                hitInfo = new RaycastHit { point = origin + direction.normalized * enter, normal = box.transform.rotation * normal };
            }
            return found;
        }

        // A collider of a character's object or of its children that comes inside an active trigger
        // box sends OnTriggerEnter to the trigger's object, once for each entry.
        internal static void CheckTriggers()
        {
            Collider[] bodies = Engine.Active<CharacterController>()
                .SelectMany(c => Enumerable.Range(0, c.transform.childCount).Select(c.transform.GetChild).Prepend(c.transform))
                .Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<Collider>()).ToArray();
            foreach (BoxCollider trigger in Engine.Active<BoxCollider>().Where(b => b.isTrigger))
            {
                foreach (Collider body in bodies)
                {
                    if (!trigger.Contains(body.transform.position))
                        inside.Remove((trigger, body));
                    else if (inside.Add((trigger, body)))
                        trigger.gameObject.SendMessage("OnTriggerEnter", body);
                }
            }
        }
    }
}
