using UnityEngine;
using System.Collections.Generic;
using SyreVik.UI;
using SyreVik.Localization;
using SyreVik.Framework;

namespace SyreVik.Ranking
{
	public class TutorialPanel : UIBasePanel
	{
		/// <summary>
		/// Resource path under UIPrefabs, also used as this panel's key in UIManager.
		/// </summary>
		public static string Name = "Tutorial/TutorialPanel";

		public List<Texture> SpriteList = new List<Texture>();
		public tk2dSpriteFromTexture Sprite;

		public List<string> TutorialTextList = new List<string>();
		public Dynamic3DText TutorialText;

        System.Action Callback;

		public static void ShowTutorial(System.Action inCallback)
		{
			TutorialPanel tutorialPanel = GameManager.GetFramework<UIManager>().ShowPanel(
				TutorialPanel.Name, UIAnchorName.CENTER) as TutorialPanel;

            // The cast gives null if the prefab's panel is not a TutorialPanel.
            tutorialPanel.Callback = inCallback;
		}

		/// <summary>
		/// Page index shared by SpriteList and TutorialTextList; both lists need an entry for every
		/// index used.
		/// </summary>
		private int m_NowIndex = 0;

		void Start()
		{
			if (SpriteList.Count > 0)
			{
				DisplayInfoByNowIndex();
			}
		}

        override protected void OnHide()
		{
			// Runs on every hide; ending by click calls Callback just before hiding and clears it,
			// so it fires once.
			if (Callback != null){ Callback(); }
		}

		override protected void OnShow(object data)
		{
			RegisterBackButton ();
			// The page index is not reset here, so a reopened panel resumes on the page where it
			// was.
			DisplayInfoByNowIndex ();
		}
		
		void OnClick()
		{
			// Each click or back press moves one page; past the last page it wraps to 0 and hides.
			m_NowIndex ++;

			if( m_NowIndex >= SpriteList.Count) 
			{
				if (Callback != null){ Callback(); }
				Callback = null;

				// Page 0 is drawn before hiding so the next show opens on the first page.
				m_NowIndex = 0;
				DisplayInfoByNowIndex();
				Hide();
			}

			// With an empty SpriteList this is false after wrapping, so nothing is drawn.
			if (m_NowIndex < SpriteList.Count)
			{
				DisplayInfoByNowIndex();
			}
		}

		void DisplayInfoByNowIndex()
		{
			if(Sprite != null)
			{
				Sprite.texture = SpriteList[m_NowIndex];
				Sprite.ForceBuild();
			}

			if(TutorialText != null)
			{
				TutorialText.Text = WelviraLocalization.Localize(TutorialTextList[m_NowIndex]);
			}
		}

		private void RegisterBackButton()
		{
			// The back button goes to the next page, the same as a tap. A listener takes one press,
			// so it is added again while the panel stays open.
			AndroidBackButtonManager.Instance.AddListener( this.gameObject, () => {
				
				OnClick();
				if (IsShow()) { RegisterBackButton(); }
			});
		}
	}//----- end of class

}//-- end of namespace
