// Stand-in for Unity's Coroutine: runs an IEnumerator over frames for a MonoBehaviour. Yielding
// null waits a frame, WaitForSeconds scaled time, an IEnumerator runs nested first, a WWW waits
// until done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        private readonly MonoBehaviour mOwner;
        internal bool mDone;
        private readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        private int mResumeFrame;
        private double mResumeTime;
        private WWW mWaitWww;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mStack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                return Time.frameCount >= mResumeFrame && Time.mTime + 1e-6 >= mResumeTime
                    && (mWaitWww == null || mWaitWww.WaitDone());
            }
        }

        internal void Resume()
        {
            mWaitWww = null;
            while (!mDone)
            {
                IEnumerator top = mStack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    Stop();
                    return;
                }
                if (!moved)
                {
                    mStack.Pop();
                    if (mStack.Count == 0)
                    {
                        Stop();
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    mStack.Push(nested);
                    continue;
                }
                // Any other yielded value, including a Coroutine, waits just one frame here,
                // whereas Unity waits for a yielded Coroutine to finish.
                mResumeFrame = Time.frameCount + 1;
                mResumeTime = current is WaitForSeconds wait ? Time.mTime + wait.mSeconds : 0;
                mWaitWww = current as WWW;
                return;
            }
        }

        internal void Stop()
        {
            mDone = true;
            mOwner.mCoroutines.Remove(this);
        }
    }
}
