// A plain stand-in for the Unity engine, written for this game's scripts: objects, components and the scene they stand in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // A clone of the whole GameObject (of a component's GameObject) with copies of its components; it joins the scene.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.components.Clear();
            clone.components.AddRange(source.components.Select(component => component.Clone(clone)));
            // Unlike Unity, which makes the clone a child of parent, the clone stays at top level
            // and only takes the parent's position plus the source's.
            clone.transform.position = parent.position + source.transform.position;
            if (original is Component)
            {
                return (T)(Object)clone.components[source.components.IndexOf(original as Component)];
            }
            return (T)(Object)clone;
        }

        public static void Destroy(Object obj)
        {
            // Unlike Unity, where Destroy takes effect at the end of the frame, the component or
            // object leaves the scene here at once.
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else
            {
                PlayerLoop.objects.Remove((GameObject)obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return PlayerLoop.Components<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        // Calls the method of that name on every MonoBehaviour of the object.
        public void SendMessage(string methodName, params object[] value)
        {
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                behaviour.Call(methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(game_object => game_object.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.objects.FirstOrDefault(game_object => game_object.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, params object[] value)
        {
            gameObject.SendMessage(methodName, value);
        }

        internal Component Clone(GameObject owner)
        {
            // MemberwiseClone is shallow: unlike Unity's instantiation, a field holding a list or
            // other reference type is shared by the original and the clone.
            var clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }

        // Still on its GameObject, and that one in the scene.
        internal bool In_Scene()
        {
            return PlayerLoop.objects.Contains(gameObject) && gameObject.components.Contains(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        // Calls the method of that name, private ones and those that a base class declares included, as Unity sends a message.
        internal void Call(string methodName, params object[] value)
        {
            var key = (GetType(), methodName, value.Length);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == value.Length);
                }
                methods[key] = method;
            }
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, value, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }
}
