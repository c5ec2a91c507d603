using System;

namespace SyreVik.Framework
{
    /// <summary>
    /// Announces that an object's data changed (e.g. UserManager's user data) to whoever listens.
    /// </summary>
    public class ObjectEventControl
    {
        // The instance, once made.
        private static ObjectEventControl mInstance;

        /// <summary>
        /// Raised with the object whose data changed and the data.
        /// </summary>
        public event Action<object, object> OnUpdataEvent;

        /// <summary>
        /// The single instance.
        /// </summary>
        public static ObjectEventControl Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ObjectEventControl();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Raises OnUpdataEvent. Its listeners remove themselves when they are destroyed.
        /// </summary>
        public void FireDataUpdateEvent(object inSender, object inData)
        {
            if (OnUpdataEvent != null)
            {
                OnUpdataEvent(inSender, inData);
            }
        }
    }
}
