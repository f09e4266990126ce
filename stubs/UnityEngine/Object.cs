// Stands in for the Unity engine: Object, GameObject and the component base classes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            // Only GameObjects can be passed here; a component throws InvalidCastException, unlike
            // Unity, which destroys just that component.
            Engine.doomed.Add((GameObject)obj);
        }

        public static void Destroy(Object obj, float t)
        {
            // A later call does not put off the time an earlier one set.
            Engine.timed.TryAdd((GameObject)obj, Engine.frame + (int)Math.Ceiling(t / Time.deltaTime - 0.001f));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            copy.components.Clear();
            foreach (var component in source.components)
            {
                // Only the original's own components are copied, and the copied Transform starts
                // with no children, unlike Unity, which clones the whole hierarchy. The original
                // must also be a GameObject.
                copy.Attach(component.Copy());
            }
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            copy.Wake();
            return copy as T;
        }

        static bool Gone(Object obj) => obj is null || obj.destroyed;

        public static bool operator ==(Object a, Object b) => Gone(a) && Gone(b) || ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            return (T)(object)components.FirstOrDefault(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            Wake();
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform replacement && components.Count > 0)
            {
                replacement.Take(transform);
                components[0] = replacement;
            }
            else
            {
                components.Add(component);
            }
        }

        // Awake runs once a component's object is active in the hierarchy, for its children too.
        internal void Wake()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Engine.Call(behaviour, "Awake");
            }
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.Wake();
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
