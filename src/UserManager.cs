/*
 * Holds the player's profile and scores, mostly stored in PlayerPrefs, and performs the Facebook
 * login. Most setters fire an ObjectEventControl data-update event so listeners can refresh.
 * Setting HighScore also saves it, posts it to the server (keeping the returned _id) and, when
 * logged in, posts it to Facebook. Awake loads the stored high score and, if Facebook is already
 * logged in after FB.Init, runs LoginFB to fetch the name and picture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using SyreVik.Framework;

public class UserManager : GameFramework
{
    #region UnityMethod
    void Awake()
    {
        // Writes the backing field directly, so startup neither saves nor uploads.
        m_HighScore = PlayerPrefs.GetInt("Score", 0);

        FB.Init(() => {
            if (FB.IsLoggedIn)
            {
                LoginFB(() => {});
			}
        }, null);
    }

    #endregion

    #region Propertys
    //local
    public string ServerID
    {
        get
        {
            return PlayerPrefs.GetString("_id", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("_id", value);
        }
    }

    /// <summary>
    /// Stored URL-escaped and unescaped on read, so any text round-trips through PlayerPrefs.
    /// </summary>
    public string Name
    {
        get
        {
            return WWW.UnEscapeURL(PlayerPrefs.GetString("Name", string.Empty));
        }
        set
        {
            PlayerPrefs.SetString("Name", WWW.EscapeURL(value));
        }
    }

    public int Point
    {
        get
        {
            return (PlayerPrefs.GetInt("POINT", 0));
        }
        set
        {
            PlayerPrefs.SetInt("POINT", value);
            ObjectEventControl.Instance.FireDataUpdateEvent(this, this);
        }
    }
    
    /// <summary>
    /// Kept only in memory, so it starts at 1 in each session.
    /// </summary>
    private int m_LastLevel = 1;
    public int LastLevel
    {
        get
        {
            return m_LastLevel;
        }
        set
        {
			m_LastLevel = value;
            ObjectEventControl.Instance.FireDataUpdateEvent(this, this);
        }
    }
    

    private int m_LastScore = 0;
    public int LastScore
    {
        get
        {
            return m_LastScore;
        }
        // A higher value goes through the HighScore setter. Otherwise HighScore is reassigned to
        // itself, which still saves and uploads the unchanged score. Example: with a high score of
        // 120 and a last score of 90, 120 is uploaded again and two update events fire.
        set
        {
            m_LastScore = value;
            if (m_LastScore > HighScore)
            {
                HighScore = m_LastScore;
            }
            else
            {
                HighScore = HighScore;
                ObjectEventControl.Instance.FireDataUpdateEvent(this, this);
            }
        }
    }

    private Texture2D m_FBPicture = null;
    public Texture2D FBPicture
    {
        get
        {
            return m_FBPicture;
        }
        set
        {
            m_FBPicture = value;
            ObjectEventControl.Instance.FireDataUpdateEvent(this, this);
        }
    }

    public bool IsFBLogin
    {
        get
        {
            return FB.IsLoggedIn;
        }
    }

    /// <summary>
    /// Login, then /me, then /me/picture run strictly in order. inCallback runs once the chain
    /// ends, also when an error ends it early.
    /// </summary>
    public void LoginFB(Action inCallback)
    {
        // Requests these permissions. Each later step starts only after the previous one succeeds.
        FB.Login("publish_actions,user_friends", inResult => 
        {
            if (String.IsNullOrEmpty(inResult.Error) == false)
            {
                inCallback.Invoke();
                return;
            }

            FB.API("/me", HttpMethod.GET, inUserInfoResult =>
            {
                if (String.IsNullOrEmpty(inUserInfoResult.Error) == false)
                {
                    inCallback.Invoke();
                    return;
                }

                JsonObject userInfo = SimpleJson.SimpleJson.DeserializeObject(inUserInfoResult.Text) as JsonObject;
                // Goes through the Name setter, so it is stored escaped.
                Name = userInfo["name"].ToString();

                FB.API("/me/picture", HttpMethod.GET, inPictureResult =>
                {
                    if (String.IsNullOrEmpty(inPictureResult.Error) == false)
                    {
                        inCallback.Invoke();
                        return;
                    }

                    FBPicture = inPictureResult.Texture;
                    ObjectEventControl.Instance.FireDataUpdateEvent(this, this);
                    inCallback.Invoke();
                });
            });
        });
    }
    
    /// <summary>
    /// A plain in-memory value, separate from LastScore and HighScore.
    /// </summary>
    public int LastGameScore { get; set; }

    private int m_HighScore = 0;
    public int HighScore
    {
        get
        {
            return m_HighScore;
        }
        set
        {
            // No comparison is made here, so any assignment, even a lower value, is saved and
            // uploaded.
            m_HighScore = value;
            
            PlayerPrefs.SetInt("Score", m_HighScore);
            ObjectEventControl.Instance.FireDataUpdateEvent(this, this);

            JsonObject parameter = new JsonObject();
            // The first save has no _id. The server's reply supplies one, which is stored below so
            // later saves and the ranking query send it as ServerID.
            if (PlayerPrefs.HasKey("_id"))
            {
                parameter["_id"] = PlayerPrefs.GetString("_id");
            }

            if (FB.IsLoggedIn)
            {
                parameter["FB"] = FB.UserId;
            }

            Debug.Log("Save Score " + m_HighScore + ", Name " + Name);
            parameter["Name"] = Name;
            parameter["Score"] = m_HighScore;

            GameManager.GetFramework<WWWManager>().Request("OneballHandler.SaveScore", parameter, (inError, inResult) => 
            {
                // A failed upload is dropped; the score was already saved in PlayerPrefs above.
                if (inError != null)
                {
                    return;
                }

                if (inResult.ContainsKey("_id"))
                {
                    PlayerPrefs.SetString("_id", inResult["_id"].ToString()); 
                }
            });

            if (FB.IsLoggedIn)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic["score"] = m_HighScore.ToString();
                // The Facebook result is ignored.
                FB.API("/me/Scores", HttpMethod.POST, inFBResult => {}, dic);
            }

        }
    }
    #endregion
}
