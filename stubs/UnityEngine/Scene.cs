// Stand-in for the Unity engine's object registry and message dispatch (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        internal static void Reset()
        {
            // The old session's objects count as destroyed, so stand-ins holding them (tweens) let go.
            foreach (GameObject g in objects)
            {
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            objects.Clear();
            pendingDestroys.Clear();
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static List<GameObject> Live() { return objects.FindAll(g => !g.destroyed); }

        internal static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform c in g.transform.children) Collect(c.gameObject, into);
        }

        // ---- components and their messages ----

        internal static Component Add(GameObject g, Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!HasComponent(g, rc.m_Type0) && GameObject.CanAdd(rc.m_Type0)) Add(g, rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = g;
            g.components.Add(c);
            if (g.activeInHierarchy) Enable(c);
            return c;
        }

        static bool HasComponent(GameObject g, Type t)
        {
            foreach (Component c in g.components) if (!c.destroyed && t.IsInstanceOfType(c)) return true;
            return false;
        }

        static void Enable(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (!c.destroyed && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnEnable");
            }
            if (!c.destroyed) c.OnEngineEnable();
        }

        internal static void Activated(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (!c.destroyed && g.activeInHierarchy) Enable(c);
        }

        internal static void Deactivated(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || c.destroyed) continue;
                if (b.awoken && b.enabled) Call(b, "OnDisable");
                Coroutines.StopAll(b as MonoBehaviour);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
            methodCache[key] = found;
            return found;
        }

        // Calls an engine message (Awake, Start, Update ...) if the behaviour has it; errors are logged as the engine does.
        internal static void Call(Behaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message, 0);
            if (m == null) return;
            object r = Run(b, m, null);
            if (r is System.Collections.IEnumerator && b is MonoBehaviour)
                Coroutines.Start((MonoBehaviour)b, (System.Collections.IEnumerator)r);
        }

        static object Run(Component target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
            catch (ArgumentException e) { Engine.Report(e); }
            return null;
        }

        static object[] Args(MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return null;
            Type pt = ps[0].ParameterType;
            if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible)
            {
                try { value = Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { }
            }
            if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
            return new[] { value };
        }

        // Calls a method by name on one component (private methods too), with an optional argument.
        internal static object Invoke(Component target, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(target.GetType(), name, hasValue ? 1 : 0) ?? FindMethod(target.GetType(), name, hasValue ? 0 : 1);
            if (m == null) return null;
            return Run(target, m, Args(m, value));
        }

        internal static void Send(GameObject g, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool any = false;
            if (!g.destroyed)
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed) continue;
                    MethodInfo m = FindMethod(c.GetType(), name, hasValue ? 1 : 0) ?? FindMethod(c.GetType(), name, hasValue ? 0 : 1);
                    if (m == null) continue;
                    any = true;
                    Run(c, m, Args(m, value));
                }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).gameObject;
            if (source == null)
            {
                // Any other Object is copied with MemberwiseClone, a shallow copy whose
                // reference-type fields, such as lists, still point at the original's; Unity's
                // Instantiate copies the serialized state, so the clone gets its own copies.
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            List<GameObject> all = new List<GameObject>();
            Collect(root, all);
            foreach (GameObject g in all)
                if (g.activeInHierarchy) Activated(g);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name, false);
            g.tag = source.tag;
            g.layer = source.layer;
            g.placeholder = source.placeholder;
            g.activeSelfValue = source.activeSelfValue;
            Transform st = source.transform, t = g.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[source] = g;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.SetParent(t, false);
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            // Every instance field is copied, private and non-serialized ones included, with
            // references into the cloned tree swapped for their copies through map; Unity's
            // Instantiate copies only serialized fields and leaves the others at their initial
            // values.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    Object o = v as Object;
                    Object mapped;
                    if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) v = mapped;
                    f.SetValue(to, v);
                }
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, double due)
        {
            pendingDestroys.Add(new KeyValuePair<Object, double>(obj, due));
        }

        internal static void ProcessDestroys()
        {
            List<KeyValuePair<Object, double>> due = pendingDestroys.FindAll(p => p.Value <= Time.clock + Time.Epsilon);
            pendingDestroys.RemoveAll(p => p.Value <= Time.clock + Time.Epsilon);
            foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject g = obj as GameObject;
            Component c = obj as Component;
            if (g != null)
            {
                List<GameObject> all = new List<GameObject>();
                Collect(g, all);
                List<bool> active = all.ConvertAll(x => x.activeInHierarchy);
                for (int i = 0; i < all.Count; i++)
                    foreach (Component comp in all[i].components.ToArray())
                        Retire(comp, active[i]);
                foreach (GameObject x in all) x.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (c != null)
            {
                // Destroying a Transform here destroys its whole GameObject; Unity refuses to
                // destroy a Transform component, logs an error and leaves the object in place.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                Retire(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Retire(Component c, bool active)
        {
            if (c.destroyed) return;
            Behaviour b = c as Behaviour;
            if (b != null && b.awoken)
            {
                if (active && b.enabled) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            c.destroyed = true;
            if (c is MonoBehaviour)
            {
                Coroutines.StopAll((MonoBehaviour)c);
                Invokes.Cancel((MonoBehaviour)c);
            }
        }

        // ---- the frame's messages ----

        static List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Behaviour && !c.destroyed) list.Add((Behaviour)c);
            return list;
        }

        static bool Running(Behaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void StartPending()
        {
            while (true)
            {
                List<Behaviour> pending = Behaviours().FindAll(b => !b.started && Running(b));
                if (pending.Count == 0) return;
                foreach (Behaviour b in pending)
                {
                    if (b.started || !Running(b)) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (Behaviour b in Behaviours())
                if (b.started && Running(b)) Call(b, message);
        }

        internal static void Unload()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            pendingDestroys.RemoveAll(p => p.Key.destroyed);
        }
    }
}
