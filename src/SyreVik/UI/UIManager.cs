using UnityEngine;
using System.Collections.Generic;
using SyreVik.Framework;
using SyreVik.UI;

namespace SyreVik.UI
{
    /// <summary>
    /// UI Manager
    /// Panelの管理（作成、表示、非表示etc..）
    /// </summary>
    public class UIManager : GameFramework
    {
        // 無効エリアのGameObject名
        private const string UI_DISABLE_ZONE = "UIDisableZone";
        // UIPanelを生成するクラスのインスタンス
        private UIAnchorCreator mAnchorCreator;
        // 生成するUIPanelのデフォルト設定を保持するインスタンス
        private UISettings mSetting;
        // 無効エリアのTransform
        private Transform mDisableZone;
        // 生成したUIPanel一覧
        private Dictionary<string, UIBasePanel> mPanels;

        /// <summary>
        /// The DisableZone and the anchor creator exist only after Awake, so panels can't be shown
        /// before it.
        /// </summary>
        public UIManager()
        {
        }

        // 無効エリアのGetter
        public Transform DisableZone
        {
            get { return mDisableZone; }
        }

        // このスクリプトのGameObjectがWakeUp Stateに遷移した時に実行
        private void Awake()
        {
            // 生成するUIパネルのデフォルト設定
            UISettings setting = new UISettings();
            // This name overrides the creator's own default; anchors attach only to a camera with
            // this exact name.
            setting.DefaultCameraName = "tk2dCamera";
            setting.DefaultBaseAnchor = new UIAnchorTk2d();

            // カメラの中にパネルを設定する場合の、UIAnchorCreatorのインスタンスを生成
            mAnchorCreator = new UIAnchorCreator(setting.DefaultCameraName, setting.DefaultBaseAnchor);

            // UIの無効エリアを作成
            mDisableZone = new GameObject(UI_DISABLE_ZONE).transform;
            // The zone is parented to the manager, so parked panels follow the manager's lifetime.
            mDisableZone.parent = gameObject.transform;

            if(mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>();
            }
        }

        /// <summary>
        /// アクティブなシーンが読み込まれた直後に実行
        /// </summary>
        /// <param name="level">Level.</param>
        private void OnLevelWasLoaded(int level)
        {
            // Only when Awake has not run does this return early without clearing.
            if(mPanels == null)
            {
                return;
            }

            // シーン移動時は、UIDisableZone内のパネルを削除する
            foreach(Transform panel in DisableZone)
            {
                // Only parked (hidden) panels are destroyed; Clear below forgets all of them, so a
                // shown panel that survived is rebuilt on the next request.
                Destroy(panel.gameObject);
            }
            mPanels.Clear();
        }

        /// <summary>
        /// Add Panel to container
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        /// <param name="targetPanel">Target panel.</param> 
        private void AddPanelToContainer(string panelName, UIBasePanel targetPanel)
        {
            if(mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>();                
            }

            // A panel rebuilt after the first was destroyed replaces it under the same name.
            mPanels[panelName] = targetPanel;
        }
        
        /// <summary>
		/// Shows the panel. UIManagerで管理する分
        /// </summary>
        /// <returns>The panel.</returns>
        /// <param name="panelName">Panel name.</param>
        public UIBasePanel GetPanel(string panelName)
		{
			// Created lazily so lookups work even if called before Awake.
			if(mPanels == null)
			{
				mPanels = new Dictionary<string, UIBasePanel>();
			}

            UIBasePanel targetPanel = null;

            // 管理クラスが保持しているかどうか
            if (mPanels.ContainsKey(panelName) && mPanels[panelName] != null)
			{
				// Entries whose object was destroyed compare equal to null in Unity and are
				// rebuilt below.
				targetPanel = mPanels[panelName];
			}
			else
			{
                // 指定された名前のパネルを生成する
                targetPanel = UIPanelCreator.Create(panelName);
                // パネルを生成するので、管理クラスへ登録する
                AddPanelToContainer(panelName, targetPanel);			
			}

			return targetPanel;
		}	

        /// <summary>
        /// Shows the panel.
        /// </summary>
        /// <returns>The panel.</returns>
        /// <param name="panelName">Panel name.</param>
        /// <param name="anchorName">Anchor Name. Ex, "anchorTopLeft"</param>
        public UIBasePanel ShowPanel( string panelName, string anchorName )
        {
            return ShowPanel(panelName, anchorName, null);
        }       

        /// <summary>
        /// Shows the panel.
        /// </summary>
        /// <returns>The panel.</returns>
        /// <param name="panelName">Panel name.</param>
        /// <param name="anchorName">Anchor Name. Ex, "anchorTopLeft"</param>
        public UIBasePanel ShowPanel( string panelName, string anchorName, object data )
        {
            // アンカーを生成するクラスのインスタンスチェック
            if (mAnchorCreator == null)
            {
                Debug.LogError("mAnchorCreator is null");
                return null;
            }

            // デフォルトカメラにアンカーを作成、取得する
            Transform anchorObject = mAnchorCreator.GetAnchor(anchorName);
            // 生成するUIPanelのインスタンスを取得
            UIBasePanel targetPanel = GetPanel(panelName);
            // The panel may still be created and registered when the anchor is missing; it then
            // stays inactive.
            if (anchorObject != null && targetPanel != null)
            {
                // アンカーを設定して、パネルへパラメータを渡す
                targetPanel.Show(anchorObject, data);
            }
            else
            {
                Debug.LogError("UIManager ShowPanel Error! anchorObject or targetPanel is null!");
                Debug.LogError("anchorObject = " + anchorObject);
                Debug.LogError("targetPanel = " + targetPanel);
            }

            return targetPanel;
		}

        /// <summary>
        /// Shows the panel without anchor.
        /// </summary>
        /// <returns>The panel without anchor.</returns>
        /// <param name="panelName">Panel name.</param>
        /// <param name="cameraName">Camera name.</param>
        public UIBasePanel ShowPanelWithoutAnchor( string panelName,  string cameraName )
		{
            return ShowPanelWithoutAnchor(panelName, cameraName, null);
        }

		/// <summary>
		/// Shows the panel without anchor.
		/// </summary>
		/// <returns>The panel without anchor.</returns>
		/// <param name="panelName">Panel name.</param>
		/// <param name="cameraName">Camera name.</param>
		public UIBasePanel ShowPanelWithoutAnchor( string panelName,  string cameraName, object data )
		{
			// Searches by GameObject name over active objects only, and any matching object is
			// accepted as the camera.
			GameObject gameObjectCamera = GameObject.Find(cameraName);

            if (gameObjectCamera == null)
            {
                Debug.LogError("targetCamera is null");
                return null;
            }
             

			UIBasePanel targetPanel = GetPanel(panelName);
			if(targetPanel != null)
			{
                // Points any tk2d anchors among the panel's direct children at this camera, so
                // they track it instead of the prefab's.
                foreach(Transform child in targetPanel.transform)
                {
                    tk2dCameraAnchor anchor = child.GetComponent<tk2dCameraAnchor>();
                    if(anchor != null) anchor.AnchorCamera = gameObjectCamera.GetComponent<Camera>();
                }

                targetPanel.Show(gameObjectCamera.transform, data);
			}
				
			return targetPanel;
		}

        /// <summary>
        /// Hides the panel.
        /// </summary>
        /// <param name="panelName">Panel name.</param>
        public void HidePanel( string panelName )
		{
			if(mPanels == null)
			{
				Debug.LogWarning("HidePanel: mPanels is null.");
				return;
			}
			
			// Unknown names are ignored, so hiding a panel that was never shown is harmless.
			if(mPanels.ContainsKey(panelName) == false)
			{
				return;
			}

			UIBasePanel panel = mPanels[panelName];
			if(panel != null)
			{
				panel.Hide();
			}
		}

        /// <summary>
        /// Determines if is panel open the specified panelName.
        /// </summary>
        /// <returns><c>true</c> if is panel open the specified panelName; otherwise, <c>false</c>.</returns>
        /// <param name="panelName">Panel name.</param>
        public bool IsPanelOpen( string panelName )
		{
			if(mPanels == null)
			{
				return false;
			}
			
			if(mPanels.ContainsKey(panelName) == false)
			{
				return false;
			}
			
			UIBasePanel panel = mPanels[panelName];
			if(panel != null)
			{
                // Uses activeSelf, so a panel under an inactive parent still counts as open.
                return panel.gameObject.activeSelf;
			}
			
			return false;		
		}

        public Transform GetAnchor( string anchorName )
		{
			// Builds the anchor on the default camera if it does not exist yet; null before Awake.
			return mAnchorCreator.GetAnchor(anchorName);
		}
        
        
    }//----- end of class

};//-- end of namespace
