/*
 * Fallback anchor factory. It logs a warning and returns a new, unparented object with a fixed
 * name, ignoring both arguments.
 */
using UnityEngine;

namespace SyreVik.UI
{
    /// <summary>
    /// 何も作らないAnchorクラス
    /// </summary>
    public class UIAnchorNull : UIBaseAnchor
    {
        public override Transform CreateAnchor(string anchorName, Camera targetCamera)
        {
            Debug.LogWarning("Warning: UIAnchorNull CreateAnchor method is called");
            GameObject newAnchor = new GameObject("UIAnchorNullObject");
            return newAnchor.transform;
        }
    }
}
