// Stand-in for UnityEngine's objects, components and transforms: a plain scene list in memory. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Removes the object at once, unlike Unity, which destroys objects at the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
            GameObject.scene.Remove(obj);
            foreach (Transform child in obj.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Clones components shallowly and copies no children, unlike Unity, which copies the whole
        /// hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject { tag = original.tag };
            foreach (Component c in original.components.Skip(1))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return GameObject.scene.Where(g => g.active).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly HashSet<Component> awake = new HashSet<Component>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        /// <summary>
        /// Any string is accepted here, whereas Unity throws when a tag is not defined in its tag
        /// manager.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;

        public GameObject()
        {
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        internal bool active => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.active);

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (Component c in components.ToArray())
            {
                if (active && awake.Add(c))
                {
                    Invoke(c, "Awake", null);
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            SetActive(activeSelf);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        }

        /// <summary>
        /// A method name that no component has is silently ignored here, whereas Unity by default
        /// logs an error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                Invoke(c, methodName, value);
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.Where(g => g.active && g.tag == tag).ToArray();
        }

        internal static void Invoke(Component c, string methodName, object value)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && !c.gameObject.destroyed)
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public enum Space
    {
        Self
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
