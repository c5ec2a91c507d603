using System;
using UnityEngine;

namespace SyreVik.Transition
{
    /// <summary>
    /// A scene transition: Enter plays the way in and Exit the way out; the subclass reports the
    /// end with SendEnterEndEvent or SendExitEndEvent, which runs the callback given.
    /// </summary>
    public abstract class BaseTransition : MonoBehaviour
    {
        // Enter's callback, until it runs.
        private Action mEnterCallback;
        // Exit's callback, until it runs.
        private Action mExitCallback;

        /// <summary>
        /// Plays the way in; inCallback runs at its end.
        /// </summary>
        public void Enter(Action inCallback)
        {
            mEnterCallback = inCallback;
            OnEnterStart();
        }

        /// <summary>
        /// Plays the way out; inCallback runs at its end.
        /// </summary>
        public void Exit(Action inCallback)
        {
            mExitCallback = inCallback;
            OnExitStart();
        }

        /// <summary>
        /// Starts the way in.
        /// </summary>
        protected abstract void OnEnterStart();

        /// <summary>
        /// Starts the way out.
        /// </summary>
        protected abstract void OnExitStart();

        /// <summary>
        /// Runs Enter's callback, once.
        /// </summary>
        protected void SendEnterEndEvent()
        {
            RunOnce(ref mEnterCallback);
        }

        /// <summary>
        /// Runs Exit's callback, once.
        /// </summary>
        protected void SendExitEndEvent()
        {
            RunOnce(ref mExitCallback);
        }

        /// <summary>
        /// Clears ioCallback, then runs what it held, if anything.
        /// </summary>
        private static void RunOnce(ref Action ioCallback)
        {
            Action callback = ioCallback;
            ioCallback = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
