/*
 * Builds a tk2dCameraAnchor object for a named anchor. It binds the anchor to the given camera and
 * picks its screen point from the name.
 */
using UnityEngine;

namespace SyreVik.UI
{
    /// <summary>
    /// tk2d用のAnchorクラス
    /// </summary>
    public class UIAnchorTk2d : UIBaseAnchor
    {
        public override Transform CreateAnchor(string anchorName, Camera targetCamera)
        {
            // The object takes the anchor's name so that UIAnchorCreator's FindChild finds it on
            // later calls instead of building another.
            GameObject obj            = new GameObject( anchorName );
            tk2dCameraAnchor anchor   = obj.AddComponent<tk2dCameraAnchor>();

            //アンカーの情報を設定
            anchor.AnchorCamera = targetCamera;
            anchor.AnchorPoint  = GetSide( anchorName );
            Vector3 newPos = Vector3.zero;
            // The object has no parent yet, so this z of 10 is also its world z. UIAnchorCreator
            // keeps it as the local z after parenting.
            newPos.z = 10;
            anchor.transform.localPosition = newPos;

            return obj.transform;
        }

        /// <summary>
        /// Anchorの名前から該当するAnchorPointを取得する
        /// </summary>
        /// <param name="anchorName">Anchor名</param>
        /// <returns>Anchorの画面位置値</returns>
        public tk2dBaseSprite.Anchor GetSide( string anchorName )
        {
            // Any name that is not in the list below, including one with different letter case,
            // leaves the anchor at MiddleCenter.
            tk2dBaseSprite.Anchor side = tk2dBaseSprite.Anchor.MiddleCenter;

            if( anchorName == "AnchorBottom" )
            { side = tk2dBaseSprite.Anchor.LowerCenter; }
            else if( anchorName == "AnchorBottomLeft" )
            { side = tk2dBaseSprite.Anchor.LowerLeft; }
            else if( anchorName == "AnchorBottomRight" )
            { side = tk2dBaseSprite.Anchor.LowerRight; }
            else if( anchorName == "AnchorCenter" )
            { side = tk2dBaseSprite.Anchor.MiddleCenter; }
            else if( anchorName == "AnchorCenterLeft" )
            { side = tk2dBaseSprite.Anchor.MiddleLeft; }
            else if (anchorName == "AnchorCenterRight")
            { side = tk2dBaseSprite.Anchor.MiddleRight; }
            else if (anchorName == "AnchorTop")
            { side = tk2dBaseSprite.Anchor.UpperCenter; }
            else if (anchorName == "AnchorTopLeft")
            { side = tk2dBaseSprite.Anchor.UpperLeft; }
            else if (anchorName == "AnchorTopRight")
            { side = tk2dBaseSprite.Anchor.UpperRight; }

            return side;
        }
    }
}
