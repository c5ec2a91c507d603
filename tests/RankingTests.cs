/*
 * Tests the ranking and score features against the server at WWWManager.ServerAddress. Tests load
 * scenes, drive them with Play commands, and check the printed screen, PlayerPrefs, the log and
 * the server's replies. Post sends JSON straight to an OneballHandler endpoint; SeedWorld fills
 * the server with five fixed players and Players reads one player back. Rows turns printed screen
 * text into "star-or-rank name score" strings for comparison. SignOut runs before and after every
 * test, so FB login state and posted scores never carry over from one test to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using SyreVik.Framework;
using SyreVik.UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RankingTests : GameTestBase
    {
        /// <summary>
        /// One client shared by all tests; every request blocks on Result, so it completes before
        /// the test goes on.
        /// </summary>
        private static readonly HttpClient sHttp = new HttpClient();

        public RankingTests()
        {
            SignOut();
        }

        /// <summary>
        /// Clears the FB state again before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            SignOut();
            base.Dispose();
        }

        [Fact]
        public void SaveKeepsTheBestScoreAndUpdatesTheSamePlayer()
        {
            UserManager user = GameManager.GetFramework<UserManager>();
            user.LastGameScore = 321;
            EngineHost.LoadScene("ResultScene");
            // The first result screen asks for a name; confirming saves the score to the server
            // and stores the player's id under _id.
            Play("wait 2", "type Saver One", "click OKButton", "wait 1");
            string id = PlayerPrefs.GetString("_id");
            Assert.Equal(321, PlayerPrefs.GetInt("Score"));
            Assert.Equal(new[] { "Saver One 321" }, Players(id).Select(p => p.Name + " " + p.Score));

            // The second game loads the result scene without typing a name; it must reuse the
            // stored id, so the server still has one row for this player, now with 654.
            user.LastGameScore = 654;
            EngineHost.LoadScene("ResultScene");
            Play("wait 2");
            Assert.Equal(id, PlayerPrefs.GetString("_id"));
            Assert.Equal(654, PlayerPrefs.GetInt("Score"));
            Assert.Equal(new[] { "Saver One 654" }, Players(id).Select(p => p.Name + " " + p.Score));
        }

        [Theory]
        [InlineData("TitleScene")]
        [InlineData("MainScene")]
        [InlineData("ResultScene")]
        public void RankingListsTheServerPlayersBestFirstAndClosesOnTheSecondPress(string scene)
        {
            SeedWorld();
            // The local player takes the seeded id rt-me, so the server row for Me is the user's
            // own.
            PlayerPrefs.SetString("_id", "rt-me");
            PlayerPrefs.SetString("Name", "Me");
            PlayerPrefs.SetInt("Score", 9000015);
            EngineHost.LoadScene(scene);
            // The FriendsTab click is expected to put "error: cannot touch" in Play's output while
            // no one is signed in to FB.
            string open = Play("wait 2", "click RankingButton", "wait 1", "screen", "click FriendsTab");
            string[] expected =
            {
                "ranking_star01 Ada 9000040", "ranking_star02 Ben 9000030", "ranking_star03 Cy 9000020",
                "4 Me 9000015", "5 Dee 9000010",
            };
            // Only the top five rows are compared because other players may sit below them on the
            // server; the first three ranks show star sprites and later ranks show numbers.
            Assert.Equal(expected, Rows(open, "RankItem(Clone)").Take(5));
            Assert.Equal(new[] { "4 Me 9000015" }, Rows(open, "UserRankItem"));
            Assert.Contains("error: cannot touch", open);
            // A second press on RankingButton closes the panel.
            Assert.DoesNotContain("RankingUI(Clone)", Play("click RankingButton", "wait 1", "screen"));
        }

        [Fact]
        public void FacebookSignsInInvitesPostsTheScoreAndRanksFriends()
        {
            SeedWorld();
            int loggedIn = 0;
            UserManager user = GameManager.GetFramework<UserManager>();
            user.LoginFB(() => loggedIn++);
            // The stub login runs its callback at once.
            Assert.Equal(1, loggedIn);
            // The FB account is switched in turn: Bob posts 500 as a friend, and then the player
            // becomes Tess.
            FB.AccountId = "fb-bob";
            FB.AccountName = "Bob Friend";
            FB.API("/me/scores", global::HttpMethod.POST, r => { }, new Dictionary<string, string> { ["score"] = "500" });
            FB.AccountId = "fb-tess";
            FB.AccountName = "Tess Ter";
            EngineHost.LoadScene("TitleScene");
            string title = Play("wait 2", "click FBButton", "wait 1", "screen", "click FBButton");
            Assert.Contains("NameLabel: \"Tess Ter\"", title);
            // The FBButton entry must list a textured Picture two lines below it, once signed in.
            Assert.Matches(@"FBButton: .*\n.*\n\s+Picture: texture\n", title);
            Assert.Contains("FB.AppRequest", mLog.ToString());
            user.LoginFB(() => loggedIn++);
            Assert.Equal(2, loggedIn);

            user.LastGameScore = 300;
            EngineHost.LoadScene("ResultScene");
            // Signed in, the ranking opens on friends, showing only Bob and Tess in score order;
            // Tess's own row repeats her place.
            string friends = Play("wait 2", "click RankingButton", "wait 1", "screen");
            Assert.Equal(new[] { "ranking_star01 Bob Friend 500", "ranking_star02 Tess Ter 300" }, Rows(friends, "RankItem(Clone)"));
            Assert.Equal(new[] { "ranking_star02 Tess Ter 300" }, Rows(friends, "UserRankItem"));
            string world = Play("click WorldTab", "screen");
            Assert.Equal("ranking_star01 Ada 9000040", Rows(world, "RankItem(Clone)").First());
            Assert.Contains(Rows(world, "RankItem(Clone)"), row => row.EndsWith(" Tess Ter 300"));

            Play("click RankingButton", "wait 1", "click ShareButton");
            Assert.Contains("FB.Feed: would post", mLog.ToString());
            // The last FB.Feed line in the log must carry the shared score of 300.
            Assert.Contains("300", mLog.ToString().Split('\n').Last(l => l.Contains("FB.Feed")));
        }

        [Fact]
        public void WithoutServerTheBestScoreStaysInPrefsAndTheGameGoesOn()
        {
            SeedWorld();
            EngineHost.LoadScene("TitleScene");
            // The ranking is loaded once while the server is up; after the address changes, the
            // same list, with Ada first, is still expected to show.
            Play("wait 2", "click RankingButton", "wait 1", "click RankingButton");
            // Binding port 0 picks a free loopback port; stopping the listener leaves nothing
            // there, so requests to that address fail to connect.
            TcpListener probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            WWWManager.ServerAddress = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            PlayerPrefs.SetString("Name", "Offline");
            GameManager.GetFramework<UserManager>().LastGameScore = 77;
            EngineHost.LoadScene("ResultScene");
            string ranking = Play("wait 2", "click RankingButton", "wait 1", "screen");
            Assert.Equal("ranking_star01 Ada 9000040", Rows(ranking, "RankItem(Clone)").First());
            string screen = Play("click RankingButton", "click BackButton", "wait 3", "screen");
            // The failed save leaves the best score in prefs and no _id, logs a warning with no
            // error, and the back button still returns to the title showing Best: 77.
            Assert.Equal(77, PlayerPrefs.GetInt("Score"));
            Assert.False(PlayerPrefs.HasKey("_id"));
            Assert.Contains("[Warning] Request OneballHandler.SaveScore failed", mLog.ToString());
            Assert.DoesNotContain("[Error]", mLog.ToString());
            Assert.Contains("PanelTitleMenu(Clone)", screen);
            Assert.Contains("Best: 77", screen);
        }

        [Fact]
        public void SortRankOrdersByScoreAndNumbersFromOne()
        {
            // RankingManager and its private SortRank are reached by reflection from RankData's
            // assembly.
            Type type = typeof(RankData).Assembly.GetType("RankingManager");
            Component manager = new GameObject("m").AddComponent(type);
            RankData[] data = new[] { 30, 50, 10 }.Select(s => new RankData { Score = s }).ToArray();
            List<RankData> list = data.ToList();
            // SortRank reorders the list in place by descending score and writes ranks from 1 into
            // the same objects; data keeps the original order, so scores 30, 50, 10 get ranks 2,
            // 1, 3.
            type.GetMethod("SortRank", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { list });
            Assert.Equal(new[] { 2, 1, 3 }, data.Select(d => d.Rank));
            Assert.Equal(new[] { 50, 30, 10 }, list.Select(d => d.Score));
        }

        [Theory]
        [InlineData(0, "Nia 7")]
        [InlineData(3, "ranking_star03 Nia 7")]
        [InlineData(4, "4 Nia 7")]
        public void RankItemShowsStarForTopThreeNumberBelowAndNothingForZero(int rank, string row)
        {
            EngineHost.LoadScene("TitleScene");
            GameManager.GetFramework<UIManager>().ShowPanel(RankingUI.NAME, "AnchorCenter", null);
            EngineHost.Run(1);
            RankingUI ui = (RankingUI)GameManager.GetFramework<UIManager>().GetPanel(RankingUI.NAME);
            // Setting RankData on the user row redraws it; with rank 0 the row reads only "Nia 7".
            ui.UserRankItem.RankData = new RankData { Rank = rank, Name = "Nia", Score = 7 };
            Assert.Equal(new[] { row }, Rows(Play("screen"), "UserRankItem"));
        }

        [Fact]
        public void NameIsStoredUrlEscapedAndReadBackUnchanged()
        {
            UserManager user = GameManager.GetFramework<UserManager>();
            const string name = "Li Lei & 韓梅梅";
            // Spaces become +, & becomes %26, and non-ASCII characters become percent-encoded
            // UTF-8 bytes in prefs, while the getter returns the original text.
            user.Name = name;
            string stored = PlayerPrefs.GetString("Name");
            Assert.Equal("Li+Lei+%26+%E9%9F%93%E6%A2%85%E6%A2%85", stored);
            Assert.Equal(name, user.Name);
        }

        [Fact]
        public void LastScoreRaisesTheHighScoreOnlyWhenAbove()
        {
            UserManager user = GameManager.GetFramework<UserManager>();
            user.HighScore = 100;
            user.LastScore = 150;
            Assert.Equal(150, user.HighScore);
            Assert.Equal(150, PlayerPrefs.GetInt("Score"));
            // A lower last score changes neither the high score nor the stored Score.
            user.LastScore = 120;
            Assert.Equal(150, user.HighScore);
            Assert.Equal(150, PlayerPrefs.GetInt("Score"));
        }

        /// <summary>Rows of the ranking panel as `screen` printed them: "star-or-rank name score".</summary>
        private static List<string> Rows(string screen, string item)
        {
            List<string> rows = new List<string>();
            List<string> row = null;
            int depth = -1;
            foreach (string line in screen.Split('\n'))
            {
                int indent = line.Length - line.TrimStart().Length;
                string text = line.Trim();
                // A line naming item, as a bare key or at the end of a path, opens a new row and
                // records its indent.
                if (text.StartsWith(item + ":") || text.Contains("/" + item + ":"))
                {
                    row = new List<string>();
                    // The row is added empty at once and rewritten as fields arrive, so an item
                    // without matching fields still yields an empty string.
                    rows.Add("");
                    depth = indent;
                }
                else if (row != null && indent > depth && text.Contains(": "))
                {
                    string key = text.Substring(0, text.IndexOf(':'));
                    string value = text.Substring(key.Length + 2).Replace("sprite ", "").Trim('"');
                    if (key == "Star" || key == "Rank" || key == "Name" || key == "Score")
                    {
                        row.Add(value);
                        rows[rows.Count - 1] = string.Join(" ", row);
                    }
                }
                else
                {
                    // Any other line, whether at the same or a shallower indent or without ": ",
                    // ends the row so later fields are not attached to it.
                    row = null;
                }
            }
            return rows;
        }

        /// <summary>Other players on the server, under fixed ids so that a second seeding updates them.</summary>
        private static void SeedWorld()
        {
            Post("SaveScore", new { _id = "rt-ada", Name = "Ada", Score = 9000040 });
            Post("SaveScore", new { _id = "rt-ben", Name = "Ben", Score = 9000030 });
            Post("SaveScore", new { _id = "rt-cy", Name = "Cy", Score = 9000020 });
            Post("SaveScore", new { _id = "rt-me", Name = "Me", Score = 9000015 });
            Post("SaveScore", new { _id = "rt-dee", Name = "Dee", Score = 9000010 });
        }

        /// <summary>
        /// Matches the JSON reply of LoadRanking; property names keep the server's casing because
        /// System.Text.Json matches names case-sensitively by default.
        /// </summary>
        private class Player
        {
            public string _id { get; set; }
            public string Name { get; set; }
            public int Score { get; set; }
        }

        private class Ranking
        {
            public List<Player> Rankings { get; set; }
        }

        /// <summary>
        /// Posts id to LoadRanking and keeps only the entries carrying that id, so a second save
        /// that duplicated the player would show up as two entries.
        /// </summary>
        private static List<Player> Players(string id)
        {
            return JsonSerializer.Deserialize<Ranking>(Post("LoadRanking", new { _id = id })).Rankings.FindAll(p => p._id == id);
        }

        /// <summary>
        /// Sends body as UTF-8 JSON to OneballHandler plus the method name under the server address
        /// and returns the raw reply text.
        /// </summary>
        private static string Post(string method, object body)
        {
            StringContent content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
            return sHttp.PostAsync(WWWManager.ServerAddress + "OneballHandler." + method, content).Result.Content.ReadAsStringAsync().Result;
        }

        private static void SignOut()
        {
            // Sets IsLoggedIn through reflection and empties the private static sScores
            // dictionary, leaving the FB stub with no session and no posted scores.
            typeof(FB).GetProperty("IsLoggedIn").SetValue(null, false);
            ((IDictionary)typeof(FB).GetField("sScores", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            FB.AccountId = null;
            FB.AccountName = null;
        }
    }
}
