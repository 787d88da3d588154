// A plain stand-in for the Unity engine, written for this game's scripts: the scene and the frames that the host runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // The scene's objects, in the order they were made.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void NewScene()
        {
            objects.Clear();
            touching.Clear();
            Input.Hold(0, 0);
            Application.isPlaying = true;
        }

        // An object outside the scene, to be cloned: not updated, found or collided until then.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        // The components of that type in the scene, in the order their objects were made.
        internal static List<T> Components<T>()
        {
            return objects.SelectMany(game_object => game_object.components).OfType<T>().ToList();
        }

        // One frame: Start on each new behaviour, Update on each enabled one, the triggers, then the animators.
        public static void Frame()
        {
            var behaviours = Components<MonoBehaviour>();
            // Start runs even on a disabled behaviour here, unlike Unity.
            foreach (var behaviour in behaviours.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours.Where(behaviour => behaviour.enabled && behaviour.In_Scene()))
            {
                behaviour.Call("Update");
            }

            // Any overlapping pair gets the trigger messages here; Unity needs a trigger collider
            // and a Rigidbody2D.
            var boxes = Components<BoxCollider2D>();
            var overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (Physics2D.Overlap(boxes[i], boxes[j]))
                    {
                        overlapping.Add((boxes[i], boxes[j]));
                    }
                }
            }
            var exits = touching.Where(pair => !overlapping.Contains(pair)).ToList();
            var enters = overlapping.Where(pair => !touching.Contains(pair)).ToList();
            touching = overlapping;
            Send(exits, "OnTriggerExit2D");
            Send(enters, "OnTriggerEnter2D");

            foreach (var animator in Components<Animator>())
            {
                animator.Move();
            }
            Input.End_Frame();
        }

        // To both boxes of each pair that are still in the scene.
        static void Send(List<(BoxCollider2D, BoxCollider2D)> pairs, string message)
        {
            foreach (var (a, b) in pairs.Where(pair => pair.Item1.In_Scene() && pair.Item2.In_Scene()))
            {
                a.gameObject.SendMessage(message, b);
                b.gameObject.SendMessage(message, a);
            }
        }
    }
}
