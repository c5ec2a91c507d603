/*
 * Saves the player's name, ID and score in PlayerPrefs. There is one set of default keys, plus a
 * second set whose keys are prefixed with a type string.
 */
using UnityEngine;
namespace UserData
{
    public class UserManager : SyreVik.Framework.GameFramework
    {
        static string IDKey = "ID";
        static string ScoreKey = "Score";
        static string NameKey = "Name";

        public string GetName()
        {
            // The name is URL-escaped when stored and unescaped here, so any text survives the
            // round trip. An unset name comes back empty.
            return WWW.UnEscapeURL(PlayerPrefs.GetString(NameKey, string.Empty));
        }
        public void SetName( string inName )
        {
            PlayerPrefs.SetString(NameKey, WWW.EscapeURL(inName));
        }

        public float GetScore()
        {
            return PlayerPrefs.GetFloat(ScoreKey, 0);
        }
        public void SetScore( float inScore )
        {
            PlayerPrefs.SetFloat(ScoreKey, inScore);
        }
        public string GetID()
        {
            // Returns null when no ID has been stored, unlike the name, which gives an empty
            // string.
            return PlayerPrefs.GetString(IDKey, null);
        }
        public void SetID( string inID )
        {
            PlayerPrefs.SetString( IDKey, inID );
        }
        public float GetScore( string inType )
        {
            // For type X the key is "X_Score", kept apart from the untyped "Score". An unset key
            // gives 0.
            return PlayerPrefs.GetFloat(inType + "_" + ScoreKey, 0);
        }
        public void SetScore( string inType, float inScore )
        {
            PlayerPrefs.SetFloat(inType + "_" + ScoreKey, inScore);
        }
        public string GetID( string inType )
        {
            return PlayerPrefs.GetString(inType + "_" + IDKey, null);
        }
        public void SetID( string inType, string inID )
        {
            PlayerPrefs.SetString(inType + "_" + IDKey, inID);
        }
    }
}
