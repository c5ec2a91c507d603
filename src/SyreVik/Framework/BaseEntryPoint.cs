using UnityEngine;

namespace SyreVik.Framework
{
    /// <summary>
    /// Base of a scene's entry point: receives the entry events while it lives and changes scene
    /// on UI_GO_NEXT_SCENE.
    /// </summary>
    public abstract class BaseEntryPoint : MonoBehaviour
    {
        // The scene that GoNextScene loads, given by the last UI_GO_NEXT_SCENE.
        private string mNextSceneName;

        /// <summary>
        /// Starts receiving UI_GO_NEXT_SCENE, then calls OnAwake.
        /// </summary>
        private void Awake()
        {
            GameManager.Instance.RegisterEvent(EntryEvent.UI_GO_NEXT_SCENE.ToString(), this, OnGoNextSceneEvent);
            OnAwake();
        }

        /// <summary>
        /// Stops receiving UI_GO_NEXT_SCENE, then calls OnAfterDestroy.
        /// </summary>
        private void OnDestroy()
        {
            GameManager.Instance.UnRegisterEvent(EntryEvent.UI_GO_NEXT_SCENE.ToString(), this);
            OnAfterDestroy();
        }

        /// <summary>
        /// Keeps the scene name that UI_GO_NEXT_SCENE carries and hands it to OnGoToNextScene.
        /// </summary>
        private void OnGoNextSceneEvent(object inData)
        {
            mNextSceneName = (string)inData;
            OnGoToNextScene(mNextSceneName);
        }

        /// <summary>
        /// Called from Awake.
        /// </summary>
        protected virtual void OnAwake()
        {
        }

        /// <summary>
        /// Called from OnDestroy.
        /// </summary>
        protected virtual void OnAfterDestroy()
        {
        }

        /// <summary>
        /// Called when a scene change is asked for; by default loads it at once. Overrides run
        /// their exit work first and then call GoNextScene.
        /// </summary>
        protected virtual void OnGoToNextScene(string inNextScene)
        {
            GoNextScene();
        }

        /// <summary>
        /// Loads the scene named by the last UI_GO_NEXT_SCENE.
        /// </summary>
        protected void GoNextScene()
        {
            Application.LoadLevel(mNextSceneName);
        }
    }
}
