// Stand-in for the Unity engine: coroutine and yield types (YieldInstruction, Coroutine,
// WaitForSeconds, WaitForEndOfFrame, AsyncOperation and its request kinds).
// A Coroutine runs a stack of enumerators (nested IEnumerators run inside it) on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Coroutine, Until }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_YieldFrame;
        internal float m_ResumeTime;
        internal Coroutine m_WaitFor;
        internal Func<bool> m_Until;

        internal Coroutine() { }

        internal bool Ready()
        {
            if (m_Done) return false;
            switch (m_Wait)
            {
                case Wait.Frame: return Time.frameCount > m_YieldFrame;
                case Wait.Seconds: return Time.frameCount > m_YieldFrame && Time.time >= m_ResumeTime;
                case Wait.Coroutine: return m_WaitFor.m_Done;
                case Wait.Until: return Time.frameCount > m_YieldFrame && m_Until();
                default: return false;
            }
        }

        // Runs until the next yield (or the end).
        internal void Step()
        {
            while (!m_Done && m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (m_Done) return;
                if (!moved) { m_Stack.Pop(); continue; }
                object y = top.Current;
                m_YieldFrame = Time.frameCount;
                switch (y)
                {
                    case null:
                        m_Wait = Wait.Frame;
                        return;
                    case WaitForSeconds s:
                        m_Wait = Wait.Seconds;
                        m_ResumeTime = Time.time + s.m_Seconds;
                        return;
                    case WaitForEndOfFrame _:
                        m_Wait = Wait.EndOfFrame;
                        return;
                    case Coroutine c:
                        m_Wait = Wait.Coroutine;
                        m_WaitFor = c;
                        return;
                    case WWW w:
                        m_Wait = Wait.Until;
                        m_Until = () => w.isDone;
                        return;
                    case AsyncOperation op:
                        m_Wait = Wait.Until;
                        m_Until = () => op.isDone;
                        return;
                    case IEnumerator nested:
                        m_Stack.Push(nested);
                        continue;
                    default:
                        m_Wait = Wait.Frame;
                        return;
                }
            }
            m_Done = true;
        }
    }

    /// <summary>
    /// Unity's AsyncOperation also has allowSceneActivation and a completed event, which this stub
    /// lacks; here isDone and progress change only through m_IsDone and m_Progress.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        public bool isDone => m_IsDone;
        public float progress => m_IsDone ? 1f : m_Progress;
        public int priority { get; set; }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;
        public AssetBundle assetBundle => m_Bundle;
    }
}
