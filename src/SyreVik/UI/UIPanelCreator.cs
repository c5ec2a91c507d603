using UnityEngine;

namespace SyreVik.UI
{
    /// <summary>
    /// UIPanelを作成するクラス
    /// （名前からリソースを指定する）
    /// </summary>
    public class UIPanelCreator
    {
        // コンストラクタ
        public UIPanelCreator()
        {

        }

        /// <summary>
        /// UIPanelを作成する
        /// </summary>
        /// <param name="panelName">作成するUIPanel名</param>
        /// <returns>作成したUIPanel</returns>
        public static UIBasePanel Create(string panelName)
        {
            // Panel names are paths under Resources/UIPrefabs, so a slash picks a subfolder.
            string path = "UIPrefabs/" + panelName;
            //リソースフォルダに入ってpath指定されたリソースを作成
            GameObject prefab = Object.Instantiate( Resources.Load(path) ) as GameObject;
            //最初はDisableの状態
            prefab.SetActive(false);
            //UIbasepanelのコンポーネントを保持
            UIBasePanel panel = prefab.GetComponent<UIBasePanel>();

            // Null if the prefab has no UIBasePanel; the inactive instance is still left in the
            // scene.
            return panel;
        }

    }//----- end of class

}//----- end of namespace
