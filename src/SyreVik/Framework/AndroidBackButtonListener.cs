using System;
using UnityEngine;

namespace SyreVik.Framework
{
    /// <summary>
    /// One wait for the back button: OnBackClicked runs on the next press that reaches it, while
    /// Self's object is alive and active.
    /// </summary>
    public class AndroidBackButtonListener
    {
        /// <summary>
        /// The component whose object owns this listener.
        /// </summary>
        public Component Self;

        /// <summary>
        /// Called on the press.
        /// </summary>
        public Action OnBackClicked;
    }
}
