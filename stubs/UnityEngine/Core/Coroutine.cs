// Stands in for UnityEngine's coroutine types: Coroutine, the yield instructions and AsyncOperation.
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

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal int frame;
        Func<bool> ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        // resumes when its wait is over (endPhase: the end-of-frame pass); false once finished
        internal bool Tick(bool endPhase)
        {
            if (!done && (owner == null || !owner.gameObject.activeInHierarchy)) done = true;
            if (done) return false;
            if (frame != Time.frameCount && endOfFrame == endPhase && (ready == null || ready())) Step();
            return !done;
        }

        internal void Step()
        {
            frame = Time.frameCount;
            ready = null;
            endOfFrame = false;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Host.Report(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: { var until = Time.time + w.seconds; ready = () => Time.time >= until; break; }
                    case WaitForSecondsRealtime w: { var until = Time.realtimeSinceStartup + w.seconds; ready = () => Time.realtimeSinceStartup >= until; break; }
                    case WaitForEndOfFrame: endOfFrame = true; frame = -1; break;
                    case AsyncOperation op: ready = () => op.isDone; break;
                    case Coroutine other: ready = () => other.done; break;
                }
                return;
            }
        }
    }
}
