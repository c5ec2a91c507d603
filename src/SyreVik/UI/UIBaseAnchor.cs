/*
 * Factory contract for building a named anchor object for a camera, as used by UIAnchorCreator.
 */
using UnityEngine;

namespace SyreVik.UI
{
    public abstract class UIBaseAnchor
    {
        public abstract Transform CreateAnchor(string anchorName, Camera targetCamera);
    }
}
