// Stand-in for the Unity engine's object model: scene objects, components and behaviours.
// No scenes, no hierarchy: every GameObject stands alone in one static scene (see Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Instantiate: a new active scene object with copies of the original's components, each woken as Unity wakes them.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here: a component throws on this cast, where Unity
            // clones its object and returns the copy's component.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.SetActive(false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components.Skip(1))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            copy.SetActive(true);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            activeSelf = true;
            Engine.objects.Add(this);
        }

        /// <summary>
        /// No OnEnable or OnDisable is ever called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                foreach (Component component in components.ToArray())
                {
                    component.Wake();
                }
            }
            else
            {
                Engine.coroutines.RemoveAll(c => c.owner.gameObject == this);
            }
        }

        // Adding a Transform such as RectTransform replaces the object's transform, as on UI objects.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform replacement)
            {
                replacement.position = transform.position;
                replacement.rotation = transform.rotation;
                components[0] = transform = replacement;
                return component;
            }
            components.Add(component);
            if (activeSelf)
            {
                component.Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        // Calls the named method, private too, on this active object's enabled behaviours.
        public void SendMessage(string methodName, object value)
        {
            foreach (Behaviour behaviour in components.OfType<Behaviour>().ToArray())
            {
                if (activeSelf && behaviour.enabled)
                {
                    behaviour.Call(methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal virtual void Wake()
        {
        }

        // As Unity's serialization: a new component of the same type with this one's public fields.
        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)Activator.CreateInstance(GetType());
            copy.gameObject = owner;
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsInitOnly))
            {
                // Values are copied as they are, so an array stays shared with the original, where
                // Unity's serialization gives the clone its own.
                field.SetValue(copy, field.GetValue(this));
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;

        internal override void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
        }

        // Lifecycle and message methods are found by name, private too, as Unity does.
        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                // A Start that returns IEnumerator is invoked but its result is dropped, so unlike
                // Unity it never runs as a coroutine.
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // The first step runs at once; the rest run from Engine.Step.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Coroutine coroutine = new Engine.Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
