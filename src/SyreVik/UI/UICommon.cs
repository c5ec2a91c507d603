/*
 * Gathers static helpers for tk2d and Unity UI objects: setters for active state, text, color,
 * sprite, position and scale, bounds gathering, stacking items in a scrollable area, tinting and
 * enabling buttons, a parent search and layer changes. The helpers from SetActive to SetScale
 * return quietly on a null target, so callers can pass optional references. GetAllBounds, the two
 * button helpers and ChangeLayersRecursively expect a non-null object. The grid sorters use
 * GetParentComponent to find the scrollable area, and the first sorter uses GetAllBounds to size
 * each item.
 */
using UnityEngine;

namespace SyreVik.UI
{
    /// <summary>
    /// UI的一些常用方法
    /// </summary>
    public class UICommon
    {
        public static void SetActive (GameObject obj, bool active)
        {
            if (obj == null)
                return;
            obj.SetActive (active);
        }

        public static void SetEnable (tk2dUIItem obj, bool enable)
        {
            if (obj == null)
                return;
            obj.enabled = enable;
        }

        public static void SetLabel (TextMesh label, string text)
        {
            if (label == null)
                return;
            label.text = text;
        }

        public static void SetLabel (tk2dTextMesh label, string text)
        {
            if (label == null)
                return;
            label.text = text;
            // Commit is called so the mesh reflects the new text straight away.
            label.Commit ();
        }

        public static void SetColor (tk2dTextMesh label, Color color)
        {
            if (label == null)
                return;
            label.color = color;
        }

        public static void SetColor (tk2dBaseSprite sprite, Color color)
        {
            if (sprite == null)
                return;
            sprite.color = color;
        }

        public static void SetSprite (tk2dBaseSprite sprite, string spriteName)
        {
            if (sprite == null)
                return;
            sprite.SetSprite (spriteName);
        }

        public static void SetSpriteFromTexture (tk2dSpriteFromTexture sprite, string spritePath)
        {
            if (sprite == null)
                return;
            // The path is relative to a Resources folder; if nothing loads there, or the asset is
            // not a Texture2D, the texture becomes null before ForceBuild.
            sprite.texture = Resources.Load (spritePath) as Texture2D;
            sprite.ForceBuild ();
        }

        /// <summary>
        /// 设置GameObject的X位置
        /// </summary>
        /// <param name="target">GameObject</param>
        /// <param name="posX">X位置</param>
        public static void SetPosX (GameObject target, float posX)
        {
            if (target == null)
                return;
            Vector3 p = target.transform.localPosition;
            p.x = posX;
            target.transform.localPosition = p;
        }

        /// <summary>
        /// 设置GameObject的Y位置
        /// </summary>
        /// <param name="target">GameObject</param>
        /// <param name="posY">Y位置</param>
        public static void SetPosY (GameObject target, float posY)
        {
            if (target == null)
                return;
            Vector3 p = target.transform.localPosition;
            p.y = posY;
            target.transform.localPosition = p;
        }

        /// <summary>
        /// 设置GameObject的大小
        /// </summary>
        /// <param name="target">GameObject</param>
        /// <param name="scaleX">X尺寸</param>
        /// <param name="scaleY">Y尺寸</param>
        public static void SetScale (GameObject target, float scaleX, float scaleY)
        {
            if (target == null)
                return;
            // Starting from Vector3.one resets the z scale to 1, whatever it was before.
            Vector3 p = Vector3.one;
            p.x = scaleX;
            p.y = scaleY;
            target.transform.localScale = p;
        }

        public static Bounds GetAllBounds (GameObject inObject)
        {
            // The object's own renderer is included, and because GetComponentsInChildren is called
            // without true, inactive children are skipped.
            Renderer[] rs = inObject.GetComponentsInChildren<Renderer> ();
            
            if (rs.Length <= 0) {
                // No renderers gives a zero-size box at the origin.
                return new Bounds ();
            }
            Bounds b = rs [0].bounds;
            for (int i = 1; i < rs.Length; i++) {
                // Bounds are in world space, and the result grows to cover every renderer.
                b.Encapsulate (rs [i].bounds);
            }

            return b;
        }
        
        /// <summary>
        /// 给ScrollArea的子项排序(inXOffset > 0，横排，否则竖排)
        /// </summary>
        /// <param name="inParent">ScrollArea下的Container</param>
        /// <param name="inXOffset">子项间的水平间距</param>
        /// <param name="inYOffset">子项间的垂直间距</param>
        public static void SortScrollableAreaGridItem (Transform inParent, float inXOffset, float inYOffset)
        {
            // The search starts at inParent itself and walks up, so the container may sit anywhere
            // below the area.
            tk2dUIScrollableArea tmpParent = GetParentComponent<tk2dUIScrollableArea> (inParent);
            if (tmpParent == null)
                return;

            Vector3 tmpCurrentPos = Vector3.zero;
            for (int i=0; i<inParent.childCount; i++) {
                tk2dUILayout tmpChild = inParent.GetChild (i).GetComponent<tk2dUILayout> ();
                // Children without a tk2dUILayout are left in place and do not advance the cursor.
                if (tmpChild == null)
                    continue;
                
                // y is negated so rows run downward from the first item.
                tmpChild.transform.localPosition = new Vector3 (tmpCurrentPos.x, -tmpCurrentPos.y, tmpChild.transform.localPosition.z);
                
                // Sizes come from world-space renderer bounds while positions are local, so parent
                // scale changes the spacing.
                Bounds tmpBound = GetAllBounds (tmpChild.gameObject);
                Vector3 tmpSize = tmpBound.size;
                // Each item moves the cursor by its size plus the gap: three items 10 wide with
                // inXOffset 2 land at x 0, 12 and 24 and end at 36, so ContentLength becomes 39.
                if (inXOffset > 0) {
                    tmpCurrentPos.x += tmpSize.x + inXOffset;
                }
                if (inYOffset > 0) {
                    tmpCurrentPos.y += tmpSize.y + inYOffset;
                }
            }
            
            // 實際的內容長度稍微比長格數*每格寛度還寛
            if (inXOffset > 0)
                tmpParent.ContentLength = tmpCurrentPos.x + 3f;
            // With both offsets positive, items step diagonally and this vertical length replaces
            // the horizontal one. With neither offset positive, every item lands at the origin and
            // ContentLength is left unchanged.
            if (inYOffset > 0)
                tmpParent.ContentLength = tmpCurrentPos.y + 3f;
        }
        
        /// <summary>
        /// 给ScrollArea的子项排序(inXOffset > 0，横排，否则竖排)
        /// </summary>
        /// <param name="inParent">ScrollArea下的Container</param>
        /// <param name="inXOffset">子项间的水平间距</param>
        /// <param name="inYOffset">子项间的垂直间距</param>
        public static void SortScrollableAreaGridItemByCollider (Transform inParent, float inXOffset, float inYOffset)
        {
            tk2dUIScrollableArea tmpParent = GetParentComponent<tk2dUIScrollableArea> (inParent);
            if (tmpParent == null)
                return;

            Vector3 tmpCurrentPos = Vector3.zero;
            for (int i=0; i<inParent.childCount; i++) {
                // Only children with a BoxCollider on their own root are placed.
                BoxCollider tmpChild = inParent.GetChild (i).GetComponent<BoxCollider> ();
                if (tmpChild == null)
                    continue;
                
                tmpChild.transform.localPosition = new Vector3 (tmpCurrentPos.x, -tmpCurrentPos.y, tmpChild.transform.localPosition.z);
                
                // BoxCollider.size is in the collider's own units and ignores its center and the
                // object's scale.
                Vector3 tmpSize = tmpChild.size;
                if (inXOffset > 0) {
                    tmpCurrentPos.x += tmpSize.x + inXOffset;
                }
                if (inYOffset > 0) {
                    tmpCurrentPos.y += tmpSize.y + inYOffset;
                }
            }
            if (inXOffset > 0)
                tmpParent.ContentLength = tmpCurrentPos.x + 3f;
            if (inYOffset > 0)
                tmpParent.ContentLength = tmpCurrentPos.y + 3f;
        }
        
        public static void SetEnableRadioButton (GameObject inGameObject, bool IsEnable)
        {
            Color tmpC = Color.gray;
            // The tint is the reverse of SetEnableButton: enabled sprites turn gray and disabled
            // ones white.
            if (!IsEnable) tmpC = Color.white;
            
            tk2dBaseSprite[] bss = inGameObject.GetComponentsInChildren<tk2dBaseSprite> ();
            foreach (tk2dBaseSprite bs in bss) {
                bs.color = tmpC;
            }
            // Colliders are switched with the flag, so a disabled item no longer takes
            // collider-based input.
            BoxCollider[] tmpBCs = inGameObject.GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider bc in tmpBCs) {
                bc.enabled = IsEnable;
            }
        }
        
        public static void SetEnableButton (GameObject inGameObject, bool IsEnable)
        {
            Color tmpC = Color.white;
            if (!IsEnable)
                tmpC = Color.gray;
            
            tk2dBaseSprite[] bss = inGameObject.GetComponentsInChildren<tk2dBaseSprite> ();
            foreach (tk2dBaseSprite bs in bss) {
                bs.color = tmpC;
            }
            BoxCollider[] tmpBCs = inGameObject.GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider bc in tmpBCs) {
                bc.enabled = IsEnable;
            }
        }
        
        public static T GetParentComponent<T> (Transform inNode) where T : Component
        {
            if (inNode == null)
                return null;
            
            // The node's own component wins over any on its parents; going past the root returns
            // null.
            T tmpRet = inNode.GetComponent<T> ();
            if (tmpRet != null)
                return tmpRet;
            
            return GetParentComponent<T> (inNode.parent);
        }

        public static void ChangeLayersRecursively (Transform trans, int inLayer)
        {
            trans.gameObject.layer = inLayer;
            // Iterating a Transform visits its direct children, inactive ones included, so the
            // whole subtree changes layer depth first.
            foreach (Transform child in trans) {
                UICommon.ChangeLayersRecursively (child, inLayer);
            }
        }
    }
}
