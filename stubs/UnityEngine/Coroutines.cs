// Stand-in for the Unity engine's coroutines and Invoke scheduling (own code, written from the game's calls).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int lastFrame;
        internal double waitUntil = double.NegativeInfinity;
        internal Coroutine waitFor;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Reset() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            running.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.waitUntil = double.NegativeInfinity;
            c.waitFor = null;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); Finish(c); return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) Finish(c);
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds) c.waitUntil = Time.clock + ((WaitForSeconds)y).seconds;
                else if (y is Coroutine) c.waitFor = (Coroutine)y;
                else if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
        }

        internal static void Run()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { Finish(c); continue; }
                // A coroutine whose GameObject is inactive is only skipped here and resumes when
                // the object is active again, unlike Unity, which stops a MonoBehaviour's
                // coroutines when its GameObject is deactivated.
                if (!c.owner.gameObject.activeInHierarchy || c.lastFrame == Time.frameCount) continue;
                if (c.waitUntil > Time.clock + Time.Epsilon) continue;
                if (c.waitFor != null && !c.waitFor.done) continue;
                Step(c);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            if (ReferenceEquals(owner, null)) return;
            foreach (Coroutine c in running.ToArray())
                if (ReferenceEquals(c.owner, owner)) Finish(c);
        }
    }

    internal static class Invokes
    {
        class Entry
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public long order;
        }

        static readonly List<Entry> pending = new List<Entry>();
        static long counter;

        internal static void Reset() { pending.Clear(); }

        internal static void Add(MonoBehaviour target, string method, float time)
        {
            pending.Add(new Entry { target = target, method = method, due = Time.clock + time, order = counter++ });
        }

        internal static void Cancel(MonoBehaviour target)
        {
            pending.RemoveAll(e => ReferenceEquals(e.target, target));
        }

        internal static void Run()
        {
            List<Entry> due = pending.FindAll(e => e.due <= Time.clock + Time.Epsilon);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (Entry e in due)
            {
                if (!pending.Contains(e)) continue;
                if (e.target.destroyed) { pending.Remove(e); continue; }
                pending.Remove(e);
                if (Scene.FindMethod(e.target.GetType(), e.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                else Scene.Invoke(e.target, e.method, null, false);
            }
        }
    }
}
