// Stand-in for the Unity engine's GameObject (own code, written from the game's calls).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool placeholder;   // missing art or a scene object: carries any component asked of it but a Camera
        internal const int PlaceholderParts = 9;
        internal bool asset;         // a prefab from Resources: not in the scene
        readonly Transform transformValue;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transformValue = new Transform();
            transformValue.gameObject = this;
            components.Add(transformValue);
            if (!asset) Scene.Register(this);
        }

        public Transform transform { get { return transformValue; } }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || asset || !activeSelfValue) return false;
                Transform p = transformValue.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            List<GameObject> subtree = new List<GameObject>();
            Scene.Collect(this, subtree);
            List<bool> before = subtree.ConvertAll(g => g.activeInHierarchy);
            activeSelfValue = value;
            for (int i = 0; i < subtree.Count; i++)
            {
                bool now = subtree[i].activeInHierarchy;
                if (now && !before[i]) Scene.Activated(subtree[i]);
                else if (!now && before[i]) Scene.Deactivated(subtree[i]);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Scene.Add(this, type); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // Any component but a Camera: a Camera is only where the scene has one (its main camera, a tk2dCamera).
            if (placeholder && !destroyed && CanAdd(type) && !typeof(Camera).IsAssignableFrom(type)) return AddComponent(type);
            return null;
        }

        internal static bool CanAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component GetComponentInChildren(Type type)
        {
            List<GameObject> all = new List<GameObject>();
            Scene.Collect(this, all);
            foreach (GameObject g in all)
            {
                if (g != this && !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            // With no match on a placeholder, this falls back to GetComponent, which adds the
            // component, while Unity returns null when no component of the type is found.
            return placeholder ? GetComponent(type) : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<GameObject> all = new List<GameObject>();
            Scene.Collect(this, all);
            List<T> list = new List<T>();
            foreach (GameObject g in all)
            {
                if (!includeInactive && !g.activeInHierarchy && !g.asset) continue;
                foreach (Component c in g.components)
                    if (!c.destroyed && c is T) list.Add((T)(object)c);
            }
            // Missing art stands for a prefab made of parts: a placeholder has at least PlaceholderParts
            // of them (the most that the game's callers index, e.g. a dice tile's nine sprites).
            if (placeholder && !destroyed && CanAdd(typeof(T)))
                while (list.Count < PlaceholderParts) list.Add((T)(object)AddComponent(typeof(T)));
            return list.ToArray();
        }

        public void SendMessage(string methodName) { Scene.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Scene.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Scene.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Scene.Send(this, methodName, value, true, options); }

        /// <summary>
        /// A name containing '/' is compared whole here, unlike Unity, which walks such a name as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Scene.Live())
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject g in Scene.Live())
                if (g.tag == tag && g.activeInHierarchy) list.Add(g);
            return list.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
