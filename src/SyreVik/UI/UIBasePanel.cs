using UnityEngine;
using System.Collections;
using SyreVik.Util.Animation;
using SyreVik.Framework;
using SyreVik.UI;

namespace SyreVik.UI
{
	/// <summary>
	/// Base for every panel. A panel is visible while active under an anchor, and stored inactive
	/// under the manager's DisableZone while hidden.
	/// </summary>
	public abstract class UIBasePanel : MonoBehaviour
	{
		//アニメーションをかけるGameObject
		//このGameObject以下のTransformが移動される
		public GameObject AnimationTarget;
		
		//アニメーション要項
		public UIShowAnimationType ShowAnimationType;
		/// <summary>
		/// NONE on either type skips the tween, so the panel appears or vanishes at once.
		/// </summary>
		public UIHideAnimationType HideAnimationType;

		public float ShowAnimationDuration = 0.5f;
		public float HideAnimationDuration = 0.5f;

		//AnimationTargetの初期Transform
		protected Vector3 mOriginalPosition;
		/// <summary>
		/// Captured once in Awake and restored after each show and hide, so an interrupted tween
		/// can't leave the layout shifted.
		/// </summary>
		protected Vector3 mOriginalScale; 

		/// <summary>
		/// Set by the first Show with a parent; Show(data) needs it, so a panel must first be shown
		/// through UIManager.
		/// </summary>
		private Transform mParent = null;
		
		protected UIBasePanel()
		{
		}
		
		//When attacked to scene. this is called first.
		private void Awake()
		{
			//Set Original transform
			if(AnimationTarget != null)
			{
				// Taken from the prefab's authored state before any animation runs; later edits to
				// AnimationTarget are lost on reset.
				mOriginalPosition = AnimationTarget.gameObject.transform.localPosition;
				mOriginalScale = AnimationTarget.gameObject.transform.localScale;
			}
			
			// Subclass setup runs after the original transform is recorded.
			OnAwake();
		}

		//Is Show return true when this panel is shown.
		public bool IsShow()
		{
			// Uses activeSelf, so a panel under an inactive parent still counts as shown.
			return this.gameObject.activeSelf;
		}		

        //Show Panel
        public void Show(object data)
        {
            if (mParent == null)
            {
                Debug.LogWarning("Can't Show panel since parent is null. please show Panel through UIManager.");
                return;
            }

            // A second Show while active is ignored, so OnShow and the auto hide timer are not
            // started twice.
            if (gameObject.activeSelf == true)
            {
                return;
            }
            Show(mParent, data);
        }

		//Show Panel.
		//When called this, set Transform to target.
		//And run show animation 
        [SerializeField]
        public bool UseAutoHide;
        /// <summary>
        /// Auto hide fires AutoHideSec after the show plus both animation durations.
        /// </summary>
        [SerializeField]
        public float AutoHideSec;
        
		/// <summary>
		/// Reparents to the given anchor and keeps the local transform, so the panel sits at the
		/// same offset under any anchor.
		/// </summary>
		public void Show(Transform parent, object data)
		{
			//Keep last postion
			Vector3 lastPos = gameObject.transform.localPosition;
			// Saved before reparenting because setting parent keeps world values and would alter
			// the local ones.
			Vector3 lastRote = gameObject.transform.localEulerAngles;
			Vector3 lastScale = gameObject.transform.localScale;

			//Connect parent
			this.gameObject.transform.parent = parent;

			//Set transform. CAUTION: This should be called after setting parent.
			this.gameObject.transform.localPosition = lastPos;
			this.gameObject.transform.localEulerAngles = lastRote;
			this.gameObject.transform.localScale = lastScale;
			
			// Remembered so Show(data) can reopen the panel under the same anchor.
			mParent = parent;

			//Enable object
			this.gameObject.SetActive(true);
			// OnShow runs after activation so the subclass works on active objects, before the
			// animation starts.
			OnShow(data);
			OnShowAnimationStart();

			//Run show animation
			if(AnimationTarget != null && ShowAnimationType != UIShowAnimationType.NONE)
			{
				BaseUIAnimation animation = UIAnimationCreator.Create( ShowAnimationType, AnimationTarget );
				if( animation != null )
				{
					animation.SetEventListener( this.gameObject, "ShowAnimationEnd" );
					animation.Play( ShowAnimationDuration );
				}
			}	
               
            if ( UseAutoHide )
            {
                // Example: AutoHideSec 3 with 0.5 s show and hide gives Hide() after 4 s. The
                // coroutine stops if the object goes inactive first.
                StartCoroutine(AutoHide(AutoHideSec + ShowAnimationDuration + HideAnimationDuration));
            }

		}

		//this is called when show animation end
		private void ShowAnimationEnd()
		{
			// Puts the target back exactly on its authored position and scale in case the tween
			// stopped short.
			ResetTransform();

			this.OnShowAnimationEnd();
  		}

        protected System.Collections.IEnumerator AutoHide(float inSec)
        {
            yield return new WaitForSeconds(inSec);

            Hide();
            
            
        }


        //Hide Panel.
		//When this is called, show close animaiton and set parent null after animation finished.
		public void Hide()
		{
			// OnHideAnimationStart runs even when no animation plays.
			this.OnHideAnimationStart();
	
			if(AnimationTarget != null && HideAnimationType != UIHideAnimationType.NONE)
			{
				// If the factory returns null here, nothing else runs and the panel stays active.
				BaseUIAnimation animation = UIAnimationCreator.Create( HideAnimationType, AnimationTarget );
				if( animation != null )
				{
					animation.SetEventListener( this.gameObject, "HideAnimationEnd" );
					animation.Play( HideAnimationDuration );
				}
			}
			else
			{
				Vector3 lastPos = gameObject.transform.localPosition;
				Vector3 lastRote = gameObject.transform.localEulerAngles;
				Vector3 lastScale = gameObject.transform.localScale;

                // Without an animation the panel is parked at once; the local transform is saved
                // and restored around the reparent.
                this.gameObject.transform.parent = GameManager.GetFramework<UIManager>().DisableZone;

				this.gameObject.transform.localPosition = lastPos;
				this.gameObject.transform.localEulerAngles = lastRote;
				this.gameObject.transform.localScale = lastScale;
				
				this.gameObject.SetActive(false);
				this.OnHide();
			}
		}

		//This is called when hide animation finished.
		private void HideAnimationEnd()
		{
			//Reset transform
			Vector3 lastPos = gameObject.transform.localPosition;
			Vector3 lastRote = gameObject.transform.localEulerAngles;
			Vector3 lastScale = gameObject.transform.localScale;

            // Parked under DisableZone so the panel outlives its anchor and is destroyed on a
            // scene change.
            this.gameObject.transform.parent = GameManager.GetFramework<UIManager>().DisableZone;

			this.gameObject.transform.localPosition = lastPos;
			this.gameObject.transform.localEulerAngles = lastRote;
			this.gameObject.transform.localScale = lastScale;
			
			// The target's transform is restored while still active, so the next show starts from
			// the authored layout.
			ResetTransform();
			
			this.gameObject.SetActive(false);
			this.OnHide();
			
			// OnHide runs before OnHideAnimationEnd, and only on this animated path is the end
			// hook called.
			this.OnHideAnimationEnd();
		}

		/// <summary>
		/// Does nothing when no AnimationTarget is set, matching the skipped animation.
		/// </summary>
		private void ResetTransform()
		{
			if(AnimationTarget == null)
			{
				return;
			}
			
			AnimationTarget.gameObject.transform.localPosition = mOriginalPosition;
			AnimationTarget.gameObject.transform.localScale = mOriginalScale;
		}
		
		/// <summary>
		/// オブジェクトにアタッチしないanchorにpanelを登録させる
		/// オブジェクト以下にUIアンカーを作成する.
		/// </summary>
		/// <param name="panelName">Panel name.</param>
		/// <param name="cameraName">Camera name.</param>
		protected UIBasePanel OpenPanelWithoutAnchor( string panelName, string cameraName )
		{
			// Opens another panel straight under the named camera instead of an edge anchor.
			return OpenPanelWithoutAnchor(panelName, cameraName, null);
		}

		/// <summary>
		/// オブジェクトにアタッチしないanchorにpanelを登録させる
		/// オブジェクト以下にUIアンカーを作成する.
		/// </summary>
		/// <param name="panelName">Panel name.</param>
		/// <param name="cameraName">Camera name.</param>
		protected UIBasePanel OpenPanelWithoutAnchor(string panelName, string cameraName, object data)
		{
			return GameManager.GetFramework<UIManager>().ShowPanelWithoutAnchor(panelName, cameraName, data);
		}
		
		/// <summary>
		/// オブジェクトにアタッチするanchorにpanelを登録させる
		/// オブジェクト以下にUIアンカーを作成する.
		/// </summary>
		/// <param name="panelName">Panel name.</param>
		/// <param name="anchorName">Anchor name.</param>
		protected UIBasePanel OpenPanel(string panelName, string anchorName)
		{
			// Opens another panel under a named anchor on the default camera.
			return OpenPanel( panelName, anchorName, null);
		}

		/// <summary>
		/// オブジェクトにアタッチするanchorにpanelを登録させる
		/// オブジェクト以下にUIアンカーを作成する.
		/// </summary>
		/// <param name="panelName">Panel name.</param>
		/// <param name="anchorName">Anchor name.</param>
		protected UIBasePanel OpenPanel(string panelName, string anchorName, object data)
		{
			return GameManager.GetFramework<UIManager>().ShowPanel(panelName, anchorName, data);
		}

		protected void HidePanel(string panelName)
		{
			GameManager.GetFramework<UIManager>().HidePanel( panelName );
		}

		/// <summary>
        /// 起動処理（Awake処理の後に毎回呼ばれる）
		/// </summary>
		protected virtual void OnAwake()
		{
		}

        /// <summary>
        /// 表示処理（Show処理に呼ばれる）
        /// </summary>
		/// <param name="data">Data.</param>
		protected virtual void OnShow(object data)
		{			
		}

        /// <summary>
        /// 表示アニメーションを再生した直後に呼ばれる
        /// </summary>
		protected virtual void OnShowAnimationStart()
		{

		}
		
        /// <summary>
        /// 表示アニメーションが終わった直後に呼ばれる
        /// </summary>
		protected virtual void OnShowAnimationEnd()
		{

		}

        /// <summary>
        /// 非表示処理
        /// </summary>
        protected virtual void OnHide()
		{			
		}
		

        /// <summary>
        /// 非表示アニメーションを再生した直後に呼ばれる
        /// </summary>
		protected virtual void OnHideAnimationStart()
		{

		}
		
        /// <summary>
        /// 非表示アニメーションが終わった直後に呼ばれる
        /// </summary>
		protected virtual void OnHideAnimationEnd()
		{

		}
	}//--- end of class

} // end of namespace
