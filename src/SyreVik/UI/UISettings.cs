using UnityEngine;

namespace SyreVik.UI
{
    /// <summary>
    /// UIPanel 作成設定クラス
    /// </summary>
    public class UISettings
    {
        /// <summary>
        /// デフォルトカメラ名
        /// 各Anchorの親に指定する際に利用
        /// </summary>
        public string DefaultCameraName { get; set; }

        /// <summary>
        /// デフォルトアンカー
        /// 各UIPanelはこのAnchor配下に作られる
        /// </summary>
        public UIBaseAnchor DefaultBaseAnchor;
    }//----- end of class

}//----- end of class
