// A plain stand-in for the Unity engine (UnityEngine), not Unity itself: objects, components and
// the scene that the game's scripts use, written from what they call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only a GameObject can be passed in this stub, and a component fails the cast and throws.
    /// Unity instead removes just that component.
    /// </summary>
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Clones a GameObject, or a component's GameObject with copies of all its components, and
        /// returns the clone's counterpart of the original.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            if (component == null)
            {
                return (original as GameObject).Clone() as T;
            }

            GameObject clone = component.gameObject.Clone();
            return clone.components[component.gameObject.components.IndexOf(component)] as T;
        }

        /// <summary>
        /// Removes a GameObject at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            UnityHost.toDestroy.Add((GameObject)obj);
        }

        /// <summary>
        /// Like Destroy, this takes only a GameObject, while Unity also accepts a component and
        /// removes only it.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            ((GameObject)obj).Remove();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in UnityHost.scene)
            {
                if (go.activeSelf)
                {
                    // Only components are searched, so typeof(GameObject) finds nothing here.
                    // Unity returns the active GameObjects for it.
                    found.AddRange(go.components.FindAll(type.IsInstanceOfType));
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform());
            components[0].gameObject = this;
            UnityHost.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (active)
            {
                component.Awake();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.Find(c => c is T) as T;
        }

        public void SetActive(bool value)
        {
            active = value;
            if (active)
            {
                foreach (Component component in components.ToArray())
                {
                    component.Awake();
                }
            }
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name + "(Clone)");
            clone.components.Clear();
            foreach (Component component in components)
            {
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.SetActive(active);
            return clone;
        }

        internal void Remove()
        {
            active = false;
            UnityHost.scene.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool isAwoken;
        internal bool isStarted;

        public GameObject gameObject
        {
            get;
            internal set;
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.isAwoken = false;
            copy.isStarted = false;
            return copy;
        }

        internal void Awake()
        {
            if (!isAwoken)
            {
                isAwoken = true;
                Send("Awake");
            }
        }

        /// <summary>
        /// Calls an instance method with no parameters of that name, as Unity calls its messages.
        /// </summary>
        internal void Send(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Position and rotation in the world. There is no parenting, so local and world angles are one.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position
        {
            get;
            set;
        }

        public Vector3 eulerAngles
        {
            get;
            set;
        }

        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = value; }
        }
    }
}
