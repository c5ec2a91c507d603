/*
 * Finds or makes the named anchor object under a camera that is looked up by name. The
 * UIBaseAnchor given at construction builds any missing anchor, and this class then parents it to
 * the camera and sets its local scale and position.
 */
using UnityEngine;

namespace SyreVik.UI
{
    /// <summary>
    /// UIAnchorの作成を行うクラス
    /// UIAnchorとは、カメラとUIとの位置関係を保持するGameObjectのこと。
    /// Camera にAnchorが紐付き、UIはAnchorから作られるObjectの下に生成される。
    /// 例
    /// tk2dCamera
    /// └AnchorBottom
    ///   └PauseMenu (UIPanel)
    /// </summary>
    public class UIAnchorCreator
    {
        // UIPanelを表示するデフォルトのカメラ名
        private const string DEFAULT_UI_CAMERA = "Camera";

        /// <summary>
        /// AnchorCreator のコンストラクタ
        /// </summary>
        /// <param name="defaultCameraName"> デフォルトのカメラ名 </param>
        /// <param name="baseAnchor"> 作られるBaseAnchor </param>
        public UIAnchorCreator(string defaultCameraName, UIBaseAnchor baseAnchor)
        {
            // A null base anchor is swapped for UIAnchorNull, so later GetAnchor calls still get
            // an object back, though it is a bare one.
            if (baseAnchor == null)
            {
                Debug.LogError("UIAnchorCreator initialization error! base anchor is null");
                mAnchor = new UIAnchorNull();
            }
            else
            {
                mAnchor = baseAnchor;
            }
            mDefaultCameraName = defaultCameraName;
        }

        /// <summary>
        /// 指定されれたAnchorをデフォルトのカメラにアタッチして取得する
        /// </summary>
        /// <param name="anchorName">Anchor名</param>
        /// <returns>AnchorのTransform。なかったらnull</returns>
        public Transform GetAnchor(string anchorName)
        {
            return GetAnchor(anchorName, mDefaultCameraName);
        }

        /// <summary>
        /// 指定されれたAnchorを指定のカメラにアタッチして取得する
        /// </summary>
        /// <param name="anchorName">Anchor名</param>
        /// <param name="cameraName">カメラ名</param>
        /// <returns>AnchorのTransform。なかったらnull</returns>
        public Transform GetAnchor(string anchorName, string cameraName)
        {
            Camera targetCamera = null;
            // Every camera is checked with no early exit, so if several cameras share the name,
            // the last one in the list is used.
            foreach (Camera camera in Camera.allCameras)
            {
                if (camera.name.Equals(cameraName))
                    targetCamera = camera;
            }

            Transform anchorObject = null;
            if (targetCamera != null)
            {
                // FindChild looks only at direct children of the camera, so an anchor nested
                // deeper is not found and a second one is made.
                anchorObject = targetCamera.transform.FindChild(anchorName);

                if (anchorObject == null)//まだ作られてない
                {
                    // The creator must name the new object after anchorName, or the lookup above
                    // misses it on the next call and a duplicate anchor is built.
                    anchorObject = mAnchor.CreateAnchor(anchorName, targetCamera);
                    // Setting the parent keeps the world position. The z read below is therefore
                    // the world z from creation. For a UIAnchorTk2d anchor that is 10, so its
                    // local z ends at 10.
                    anchorObject.parent = targetCamera.transform;
                    anchorObject.localScale = Vector3.one;
                    Vector3 pos = Vector3.zero;
                    pos.z = anchorObject.transform.position.z;
                    anchorObject.localPosition = pos;
                }
            }

            // Null when no camera has the given name.
            return anchorObject;
        }

        //Default Camera by anchor
        private string mDefaultCameraName = DEFAULT_UI_CAMERA;
        //Anchor creator
        private UIBaseAnchor mAnchor;

    }
}
