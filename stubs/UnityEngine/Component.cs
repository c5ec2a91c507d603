// Stand-in for Unity's Component: something attached to a GameObject, with shortcuts to it.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        /// <summary>
        /// Only the name-only overload; Unity's SendMessage also takes a value and
        /// SendMessageOptions.
        /// </summary>
        public void SendMessage(string methodName)
        {
            mGameObject.SendMessage(methodName);
        }
    }
}
