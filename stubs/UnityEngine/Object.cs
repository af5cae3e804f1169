// Stand-in for the Unity engine (UnityEngine): objects, components and the scene hierarchy.
// Only the members that the game's scripts call; there is no renderer here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Unity objects read as false once null or destroyed.
        public static implicit operator bool(Object o)
        {
            return o is not null && !o.destroyed;
        }

        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.parent = null;
                go.destroyAll();
            }
            else if (o is not null)
            {
                o.destroyed = true;
            }
        }

        // A copy of a GameObject with copies of its components and children, as Unity instantiates a prefab.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            foreach (Component c in source.components)
            {
                if (c is Transform t)
                {
                    copy.transform.localPosition = t.localPosition;
                    copy.transform.localScale = t.localScale;
                    continue;
                }
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.addComponent(clone);
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                Instantiate(source.transform.GetChild(i).gameObject).transform.parent = copy.transform;
            }
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            addComponent(new Transform { gameObject = this });
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            addComponent(c);
            return c;
        }

        // Calls the named message method on every script of this object, as NGUI delivers OnClick.
        public void SendMessage(string method)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b && b)
                {
                    EngineLoop.call(b, method);
                }
            }
        }

        internal void addComponent(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                EngineLoop.register(b);
            }
        }

        internal void destroyAll()
        {
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in new List<Transform>(transform.children))
            {
                child.gameObject.destroyAll();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
