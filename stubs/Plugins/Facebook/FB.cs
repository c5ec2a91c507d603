// Stand-in for the Facebook SDK (FB, FBResult, HttpMethod, FacebookDelegate): one local account
// whose id and name the host sets; scores posted to it are kept in memory for this process.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum HttpMethod
{
    GET,
    POST,
}

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public string Error { get; private set; }
    public string Text { get; private set; }
    public Texture2D Texture { get; private set; }

    public FBResult(string text, string error = null, Texture2D texture = null)
    {
        Text = text;
        Error = error;
        Texture = texture;
    }
}

public static class FB
{
    /// <summary>The local account's id and name, set by the host.</summary>
    public static string AccountId;
    public static string AccountName;

    private static readonly Dictionary<string, (string Name, int Score)> sScores = new Dictionary<string, (string, int)>();

    public static bool IsLoggedIn { get; private set; }

    public static string UserId
    {
        get { return IsLoggedIn ? AccountId : string.Empty; }
    }

    public static void Init(Action onInitComplete, Action<bool> onHideUnity)
    {
        Debug.Log("FB.Init");
        onInitComplete();
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        if (string.IsNullOrEmpty(AccountId))
        {
            Debug.Log("FB.Login: no account set");
            callback(new FBResult(string.Empty, "No account"));
            return;
        }
        // Login succeeds with no dialog or consent step, whereas the Facebook SDK shows a login
        // dialog.
        IsLoggedIn = true;
        Debug.Log("FB.Login as " + AccountName + " (" + AccountId + "), scope " + scope);
        callback(new FBResult(string.Empty));
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
    {
        Debug.Log("FB.API " + method + " " + query);
        string q = query.ToLowerInvariant();
        if (q == "/me" && method == HttpMethod.GET)
        {
            callback(new FBResult(System.Text.Json.JsonSerializer.Serialize(new { id = AccountId, name = AccountName })));
        }
        else if (q.EndsWith("/picture"))
        {
            // Any picture query gets a blank 50x50 texture here instead of the user's actual
            // picture.
            callback(new FBResult(string.Empty, null, new Texture2D(50, 50)));
        }
        else if (q == "/me/scores" && method == HttpMethod.POST)
        {
            sScores[AccountId] = (AccountName, int.Parse(formData["score"]));
            callback(new FBResult("true"));
        }
        else if (q == "/app/scores" && method == HttpMethod.GET)
        {
            var data = sScores.OrderByDescending(s => s.Value.Score)
                .Select(s => new { score = s.Value.Score, user = new { id = s.Key, name = s.Value.Name } });
            callback(new FBResult(System.Text.Json.JsonSerializer.Serialize(new { data })));
        }
        else
        {
            callback(new FBResult(string.Empty, "Unsupported query: " + method + " " + query));
        }
    }

    public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
        int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        Debug.Log("FB.AppRequest: would ask friends \"" + title + "\": " + message);
        callback?.Invoke(new FBResult("{\"request\":\"0\",\"to\":[]}"));
    }

    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
        string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
        FacebookDelegate callback = null)
    {
        Debug.Log("FB.Feed: would post \"" + linkName + "\" " + link + ": " + linkDescription);
        callback?.Invoke(new FBResult(string.Empty));
    }
}
