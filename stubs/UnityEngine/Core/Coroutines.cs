// Stand-in for Unity's coroutines and yield instructions (UnityEngine): run by Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Runs coroutines as stacks of enumerators: Start steps a routine at once, and Resume(phase)
    /// steps each coroutine whose wait matches that phase and is over. A step records what was
    /// yielded, such as seconds, end of frame, fixed update, another coroutine, an async operation
    /// or one frame, nests yielded enumerators, logs exceptions and marks the coroutine finished
    /// when its stack empties.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>Waits real time, so it also runs while Time.timeScale is 0.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float waitUntil = -1f;

        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0f)
                {
                    waitUntil = Time.realtimeSinceStartup + waitTime;
                }
                if (Time.realtimeSinceStartup < waitUntil)
                {
                    return true;
                }
                waitUntil = -1f;
                return false;
            }
        }

        public override void Reset() { waitUntil = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        bool activation = true;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;

        /// <summary>
        /// Only stored in this stub and read by nothing in this class; Unity keeps a scene load
        /// from finishing while it is false.
        /// </summary>
        public bool allowSceneActivation
        {
            get => activation;
            set => activation = value;
        }

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
            completed?.Invoke(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, FixedUpdate, Routine, Operation }

        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Wait wait;
        internal float resumeTime;
        internal int stepFrame;
        internal object waitObject;
        internal bool finished;
        internal bool stopped;
    }

    internal sealed class CoroutineRunner
    {
        readonly List<Coroutine> running = new List<Coroutine>();
        readonly List<Coroutine> resuming = new List<Coroutine>();

        internal Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        internal void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (ReferenceEquals(co.owner, owner) && match(co))
                {
                    co.stopped = true;
                    running.Remove(co);
                }
            }
        }

        internal void StopAll(MonoBehaviour owner) => Stop(owner, c => true);

        internal void Clear() => running.Clear();

        /// <summary>Resumes every coroutine whose wait of this kind is over.</summary>
        internal void Resume(Coroutine.Wait phase)
        {
            resuming.Clear();
            resuming.AddRange(running);
            foreach (Coroutine co in resuming)
            {
                if (!co.stopped && !co.finished && IsReady(co, phase))
                {
                    Step(co);
                }
            }
        }

        static bool IsReady(Coroutine co, Coroutine.Wait phase)
        {
            switch (co.wait)
            {
                case Coroutine.Wait.EndOfFrame:
                case Coroutine.Wait.FixedUpdate:
                    return phase == co.wait;
                case Coroutine.Wait.Seconds:
                    return phase == Coroutine.Wait.Frame && co.stepFrame < Time.frameCount && Time.time >= co.resumeTime;
                case Coroutine.Wait.Routine:
                    return phase == Coroutine.Wait.Frame && ((Coroutine)co.waitObject).finished;
                case Coroutine.Wait.Operation:
                    return phase == Coroutine.Wait.Frame && ((AsyncOperation)co.waitObject).isDone;
                default:
                    return phase == Coroutine.Wait.Frame && co.stepFrame < Time.frameCount;
            }
        }

        void Step(Coroutine co)
        {
            co.stepFrame = Time.frameCount;
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.stopped)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                switch (yielded)
                {
                    case WaitForSeconds w:
                        co.wait = Coroutine.Wait.Seconds;
                        co.resumeTime = Time.time + w.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        co.wait = Coroutine.Wait.EndOfFrame;
                        return;
                    case WaitForFixedUpdate _:
                        co.wait = Coroutine.Wait.FixedUpdate;
                        return;
                    case Coroutine other:
                        co.wait = Coroutine.Wait.Routine;
                        co.waitObject = other;
                        return;
                    case AsyncOperation operation:
                        co.wait = Coroutine.Wait.Operation;
                        co.waitObject = operation;
                        return;
                    case CustomYieldInstruction custom:
                        if (custom.keepWaiting)
                        {
                            co.stack.Push(custom);
                            co.wait = Coroutine.Wait.Frame;
                            return;
                        }
                        continue;
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    default:
                        co.wait = Coroutine.Wait.Frame;
                        return;
                }
            }
        }

        void Finish(Coroutine co)
        {
            co.finished = true;
            running.Remove(co);
        }
    }
}
