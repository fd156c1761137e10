// A plain stand-in for the Unity engine: its objects, components and behaviours, with only what
// the game's scripts call. Engine.cs runs them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as Unity's do.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = (object)a == null || a.destroyed;
            bool bGone = (object)b == null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are destroyed here, and a component passed alone is left as it is,
            // while Unity removes just that component.
            if (obj is GameObject gameObject && gameObject != null)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
                // The object leaves the scene and equals null at once, where Unity destroys it at
                // the end of the frame.
                Engine.scene.Remove(gameObject);
                Engine.Log(gameObject.name + " destroyed");
            }
        }

        /// <summary>
        /// A component passed here throws on the cast, while Unity takes a component and keeps its
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.transform.position = position;
            foreach (Component component in source.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.scene.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Engine.Log(name + (value ? " on" : " off"));
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            // The transform is not in the component list, so GetComponent<Transform>() gives null
            // here, unlike Unity.
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
