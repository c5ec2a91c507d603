/*
 * One row of the ranking list; assigning RankData redraws the rank, name, score and picture, so
 * reassigning the same value refreshes the row.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;


public class RankItem : MonoBehaviour 
{
	public tk2dSpriteFromTexture m_Image;
	public Dynamic3DText m_RankLabel;
	public Dynamic3DText m_NameLabel;
	public Dynamic3DText m_ScoreLabel;
	public tk2dSprite m_RankStart;

	public RankData m_RankData;

	public RankData RankData
	{
		get{return m_RankData;}
		set
		{
			m_RankData = value;

			// Rank 0 hides both markers, ranks 1 to 3 show a star sprite and higher ranks show the
			// number; for example Rank 2 selects "ranking_star02".
			if(m_RankData.Rank == 0)
			{
				m_RankLabel.gameObject.SetActive(false);
				m_RankStart.gameObject.SetActive(false);
			}
			else if(m_RankData.Rank > 3)
			{
				m_RankStart.gameObject.SetActive(false);
				m_RankLabel.gameObject.SetActive(true);

				m_RankLabel.Text = m_RankData.Rank.ToString();
			}
			else
			{
				m_RankStart.gameObject.SetActive(true);
				
				m_RankStart.SetSprite("ranking_star0"+m_RankData.Rank.ToString());
				m_RankLabel.gameObject.SetActive(false);
				m_RankLabel.Text = m_RankData.Rank.ToString();
			}

			m_NameLabel.Text = m_RankData.Name;
			m_ScoreLabel.Text = m_RankData.Score.ToString();

			Texture2D picture = GetRankDataTexture();
			// Without a picture the previous texture and scale are kept.
			if(picture!=null)
			{
				m_Image.texture = picture;
				m_Image.ForceBuild();
				
				m_Image.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
			}
		}
	}

	Texture2D GetRankDataTexture()
	{
		
		// An explicit image wins; otherwise the picture is looked up by the FB id in
		// RankingManager's map, giving null when absent.
		if(m_RankData.Image!=null)
			return m_RankData.Image;

		Texture2D returnTexture = null;
		GameManager.GetFramework<RankingManager>().m_FBPictureMap.TryGetValue(m_RankData.FB,out returnTexture);
		return returnTexture;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RefleshAllImage()
	{
		RankData = RankData;
	}
}
