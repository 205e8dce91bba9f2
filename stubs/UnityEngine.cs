// Plain stand-in for the Unity engine, which is not to be had here: only the members that the package,
// its tests and its example call, enough to instantiate, order, hide and destroy objects under a parent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";

        /// <summary>
        /// Copies each component of the original onto a new object, placed under the parent as its last
        /// child. As the engine does, only serialized fields (public or [SerializeField]) are copied, and a
        /// reference to the original or one of its components is pointed at its copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var clone = new GameObject(original.name + "(Clone)");
            var copies = new Dictionary<object, object> { [original] = clone };
            foreach (var component in original.Components.Where(component => !(component is Transform)))
                copies[component] = clone.Add((Component)Activator.CreateInstance(component.GetType()));

            foreach (var (component, copy) in copies.Where(pair => pair.Key is Component).ToList())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                        var value = field.GetValue(component);
                        field.SetValue(copy, value != null && copies.TryGetValue(value, out var mapped) ? mapped : value);
                    }

            clone.SetActive(original.activeSelf);
            clone.transform.SetParent(parent);
            return clone;
        }

        /// <summary>
        /// A destroyed GameObject leaves its parent.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) gameObject.transform.SetParent(null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => Add(Activator.CreateInstance<T>());
        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            Components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        private Transform? _parent;
        private readonly List<Transform> _children = new List<Transform>();

        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Insert(Math.Min(Math.Max(index, 0), _parent._children.Count), this);
        }

        internal void SetParent(Transform? parent)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            _parent?._children.Add(this);
        }
    }

    public class MonoBehaviour : Component { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
