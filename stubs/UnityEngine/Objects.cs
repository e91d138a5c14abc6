// A stand-in for the Unity engine: objects, components, behaviours and transforms of the loaded scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Gives true for any non-null reference. Unity's operator also gives false for a destroyed
        /// object.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<T> GetComponents<T>() => components.OfType<T>();

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
            return component;
        }

        /// <summary>Active objects of the loaded scene only, as in Unity.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        /// <summary>
        /// Any tag string is accepted here, and an unknown one gives an empty array. Unity throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>This object's components and those of its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>() =>
            gameObject.GetComponents<T>().Concat(transform.children.Where(c => c.gameObject.activeInHierarchy).SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Its messages (Start, Update, OnMouseDown, ...) are called by name, as Unity does.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>Positions are world positions; children move with their parent, which neither turns nor scales them.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 worldPosition;

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                foreach (Transform child in children) child.position += value - worldPosition;
                worldPosition = value;
            }
        }

        public Vector3 localPosition => parentTransform == null ? worldPosition : worldPosition - parentTransform.worldPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Matches direct children by name only. Unity's Find also takes a path such as a/b.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);

        /// <summary>Turns the position by degrees about the axis through point (Rodrigues' rotation).</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float degrees)
        {
            // Only the position turns. Unity's RotateAround also turns the object's rotation.
            double a = degrees * Math.PI / 180, length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            double kx = axis.x / length, ky = axis.y / length, kz = axis.z / length;
            Vector3 v = position - point;
            double cos = Math.Cos(a), sin = Math.Sin(a), dot = (kx * v.x + ky * v.y + kz * v.z) * (1 - cos);
            position = point + new Vector3(
                (float)(v.x * cos + (ky * v.z - kz * v.y) * sin + kx * dot),
                (float)(v.y * cos + (kz * v.x - kx * v.z) * sin + ky * dot),
                (float)(v.z * cos + (kx * v.y - ky * v.x) * sin + kz * dot));
        }
    }
}
