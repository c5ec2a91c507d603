// Stand-in for Unity's Behaviour: a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        private bool mEnabled = true;
        internal bool mAwoken;
        internal bool mOnEnableCalled;
        internal bool mStarted;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                {
                    return;
                }
                mEnabled = value;
                if (mGameObject != null)
                {
                    Lifecycle.Refresh(mGameObject);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return mEnabled && mGameObject.Live; }
        }
    }
}
