/*
 * Remembers a cell's local position on Awake so an entry tween can slide it back there.
 */
using UnityEngine;
using SyreVik.Util.Animation;

namespace SyreVik.UI
{
    public class UIItemCell : MonoBehaviour
    {
        private Vector3 mOriginPos;

        public int Index { get; set; }
        
        void Awake ()
        {
            mOriginPos = transform.localPosition;
        }

        protected virtual void OnEnable ()
        {
        }

        private void PlayEnterAnimation ()
        {
            Vector3 p = mOriginPos;
            // Cells with a higher Index start further right and take longer: Index 0 starts at x
            // 550 over 0.22 s, and Index 2 at 650 over 0.26 s.
            p.x = 500 + 50 * (Index + 1);
            transform.localPosition = p;
            
            TweenPosition.Begin (gameObject, 0.2f + 0.02f * (Index + 1), mOriginPos);
        }
    }
}
