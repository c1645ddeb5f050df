// Stand-in of the Unity engine, not the engine itself: its object model (Object, GameObject,
// Component, MonoBehaviour, Transform), written for running the scripts in src/ here. Only what
// src/ calls, plus what the host needs to build scenes and drive them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string own_name;
        internal bool destroyed;

        public virtual string name { get { return own_name; } set { own_name = value; } }

        internal virtual bool gone { get { return destroyed; } }

        public override string ToString()
        {
            return name + " (UnityEngine." + GetType().Name + ")";
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = a is null || a.gone;
            bool b_null = b is null || b.gone;
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Only a GameObject is destroyed here; any other object passed in is ignored, unlike
        /// Unity, which also destroys a lone component.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (target is GameObject game_object)
            {
                engine.destroy(game_object);
            }
        }

        /// <summary>
        /// A component passed here fails the cast, unlike Unity, which keeps that component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).root.place = engine.kept;
        }

        // Copies the whole hierarchy into the loaded scene; fields that point inside the original
        // point at the copy's own objects.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The original must be a GameObject here, while Unity also accepts a component and
            // returns the copy's matching component.
            GameObject source = (GameObject)(Object)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = engine.clone(source, map);
            engine.copy_fields(map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            engine.wake(copy);
            return (T)(Object)copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal int place = engine.in_scene;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal GameObject root { get { return transform.parent is null ? this : transform.parent.gameObject.root; } }

        internal bool in_play { get { return !destroyed && root.place != engine.prefab_place; } }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                engine.wake(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            attach(component);
            engine.wake(this);
            return component;
        }

        internal void attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        public static GameObject Find(string name)
        {
            return engine.find(name);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        internal override bool gone { get { return owner is null || owner.destroyed; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            engine.say("print: " + message);
        }
    }

    // A child keeps its offset from its parent; rotation and scale do not carry over to children.
    public class Transform : Component
    {
        internal Vector3 local;
        internal Transform up;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return up is null ? local : up.position + local; }
            set { local = up is null ? value : value - up.position; }
        }

        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 world = position;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
