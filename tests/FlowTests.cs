/*
 * Drives the example game end to end through EngineHost and scripted input, then checks the screen
 * text, the log, the sounds played and the saved prefs. Each test loads a scene and feeds commands
 * to Play; the string Play returns after a "screen" command is searched with substrings and
 * regular expressions. The helpers build on one another: FirstStage passes the tutorial and waits
 * for the timer bar, Strike and Miss read the target from the screen and aim the joystick at it or
 * away from it, and NextStage waits from a stage's board to its timer. Tests that need prefs to
 * outlive a reload point the host at a temp file and start over with NewRun.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SyreVik.Framework;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FlowTests : GameTestBase
    {
        public FlowTests()
        {
            // xUnit builds a new instance for every test, so each test starts from this same seed
            // and draws the same random sequence on every run.
            UnityEngine.Random.InitState(3);
        }

        /// <summary>The game scene after the tutorial, with the first stage's timer running.</summary>
        private static string FirstStage()
        {
            EngineHost.LoadScene("GameScene");
            // The click on Background closes the tutorial panel that a run with no saved prefs
            // opens first (see StartShowsTheTutorialOnlyOnTheFirstRun); Until then waits out the
            // name board until the timer bar shows.
            Play("wait 1", "click Background");
            return Until("PanelTimerBar");
        }

        /// <summary>Runs the game a tenth of a second at a time until the screen shows the text.</summary>
        private static string Until(string text)
        {
            string screen = "";
            // The screen starts empty, so at least one 0.1 s step always runs; the cap of 150
            // steps is 15 s of game time, after which the last screen is returned without the text
            // and the caller's assertion fails on it.
            for (int i = 0; i < 150 && !screen.Contains(text); i++)
            {
                screen = Play("wait 0.1", "screen");
            }
            return screen;
        }

        private static int[] Target(string screen)
        {
            // With no "target (x,y)" on the screen, the groups are empty and int.Parse throws
            // FormatException, so a screen without a target fails the test here.
            Match m = Regex.Match(screen, @"target \((\d+),(\d+)\)");
            return new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) };
        }

        /// <summary>Aims at the moving target and pitches.</summary>
        private static void Strike()
        {
            int[] t = Target(Play("screen"));
            Play($"press JoystickBackground {t[0]} {t[1]}");
            // The target keeps moving, so it is read again after the press and the drag goes to
            // where it is now; the release then pitches.
            t = Target(Play("screen"));
            Play($"drag {t[0]} {t[1]}", "release");
        }

        /// <summary>Pitches at the zone's corner farthest from the target.</summary>
        private static void Miss()
        {
            int[] t = Target(Play("screen"));
            // The centred aim is (320,400); the press goes 40 px in x and 50 px in y past it, on
            // the side away from the target, e.g. a target at (300,420) gives a press at
            // (360,350). With no drag, the release pitches where the press landed.
            Play($"press JoystickBackground {(t[0] < 320 ? 360 : 280)} {(t[1] < 400 ? 450 : 350)}", "release");
        }

        /// <summary>Runs to the next stage's timer after a strike; returns its name board.</summary>
        private static string NextStage()
        {
            // The board is taken from the first wait, because the screen that later shows the
            // timer bar no longer shows the board, as the stage test checks.
            string board = Until("PanelNameBoard");
            Until("PanelTimerBar");
            return board;
        }

        private static string NewRun(string prefs, string scene)
        {
            // Starts the game over: the host is reset, the example scenes are registered again and
            // the prefs file is set before the scene loads, so the new run sees only what an
            // earlier run saved to the file; the screen is taken after 2 s of play.
            EngineHost.Reset();
            Example.Scenes.Register();
            EngineHost.UsePrefsFile(prefs);
            EngineHost.LoadScene(scene);
            return Play("wait 2", "screen");
        }

        [Fact]
        public void TitlePlaysLogoThenMainAndBackAsksToQuit()
        {
            List<string> sounds = new List<string>();
            Action<string> onSound = sounds.Add;
            // Listening only from the load to the end of the first 2 s keeps sounds from the later
            // button steps out of the list, and removing the handler leaves this test's delegate
            // off the static event.
            EngineHost.SoundPlayed += onSound;
            EngineHost.LoadScene("TitleScene");
            Play("wait 2");
            EngineHost.SoundPlayed -= onSound;
            Assert.Equal(new[] { "logo", "main" }, sounds);

            Assert.Contains("\"Quit the game?\"", Play("back", "screen"));
            // Cancel must close the confirm window and leave QuitRequested false; back then opens
            // the window again, and only OK sets the flag.
            Assert.DoesNotContain("ScrollConfirmWindow", Play("click CancelButton", "wait 1", "screen"));
            Assert.False(EngineHost.QuitRequested);
            Assert.Contains("\"Quit the game?\"", Play("back", "screen"));
            Play("click OKButton");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void StartShowsTheTutorialOnlyOnTheFirstRun()
        {
            // GetTempFileName creates an empty file and returns its unique path; deleting the file
            // keeps the path, so the first run finds no saved prefs there.
            string prefs = Path.GetTempFileName();
            File.Delete(prefs);
            try
            {
                EngineHost.UsePrefsFile(prefs);
                EngineHost.LoadScene("TitleScene");
                string first = Play("wait 2", "click StartButton", "wait 2", "screen");
                Assert.Contains("PanelTutorial(Clone)", first);
                Assert.DoesNotContain("PanelNameBoard", first);
                Assert.Contains("\"Level 1\"", Play("click Background", "wait 1", "screen"));

                // A fresh run on the same file: the tutorial seen in the first run is not shown
                // again, and Start goes straight to the level 1 board.
                string later = NewRun(prefs, "TitleScene") + Play("click StartButton", "wait 2", "screen");
                Assert.DoesNotContain("PanelTutorial", later);
                Assert.Contains("\"Level 1\"", later);
            }
            finally
            {
                File.Delete(prefs);
            }
        }

        [Fact]
        public void StageBoardTimerStrikeResultScoreHudAndNextBoard()
        {
            EngineHost.LoadScene("GameScene");
            string board = Play("wait 1", "click Background", "wait 1", "screen");
            Assert.Contains("Board/Level: \"Level 1\"", board);
            Assert.Contains("Board/Name: \"Rookie Tom\"", board);
            Assert.Contains("Head: sprite batter01_head", board);

            string bar = Until("PanelTimerBar");
            Assert.DoesNotContain("PanelNameBoard", bar);
            // Widths come from the "timebar, size WxH" text: the first is read when the bar
            // appears, the second one second of game time later, and it must be 75% to 85% of the
            // first, e.g. a first width of 400 allows 300 to 340.
            int full = int.Parse(Regex.Match(bar, @"timebar, size (\d+)x").Groups[1].Value);
            int later = int.Parse(Regex.Match(Play("wait 1", "screen"), @"timebar, size (\d+)x").Groups[1].Value);
            Assert.InRange(later, full * 0.75, full * 0.85);

            Strike();
            // Steps 0.02 s at a time, up to 100 steps (2 s), until the log shows the swing has
            // begun, so the next check runs while the swing is still under way.
            for (int i = 0; i < 100 && !mLog.ToString().Contains("Batter.Swing"); i++)
            {
                Play("wait 0.02");
            }
            Assert.DoesNotContain("Batter swing end", mLog.ToString());
            string result = Until("PanelPitchResult");
            Assert.Matches("BallTypeName: \"\\w+\"", result);
            Assert.Matches("Speed: \"1\\d\\d Km/h\"", result);
            Assert.Contains("batter (250,400) Swing", result);
            Assert.Contains("ball (", result);
            string score = Until("PanelScore");
            // The points come from the score window's "Score: n"; the HUD label checked below
            // prints the same number as "Score:n" with no space, so the two checks can't match
            // each other's text.
            string points = Regex.Match(score, "Window/Score: \"Score: (\\d+)\"").Groups[1].Value;
            Assert.Contains("Expertise: ", score);
            Assert.Contains("Time bonus: +", score);
            Assert.Contains("Level: \"1\"", score);
            Assert.Contains("Score: \"Score:" + points + "\"", score);
            Assert.Contains("\"Level 2\"", Until("PanelNameBoard"));
            Assert.Contains("Batter swing end", mLog.ToString());
        }

        [Fact]
        public void TimeOutPitchesAtTheCurrentAim()
        {
            FirstStage();
            Assert.Contains("aim (329,438)", Play("press JoystickBackground 329 438", "screen"));
            // The press is held and never released, so the stage timer runs out: the bonus is 0%
            // and the ball goes to the held aim.
            Assert.Contains("Time bonus: +0%", Until("PanelScore"));
            Assert.Contains("ball (329,438)", Play("screen"));

            // The stick was hidden while held: the next stage starts centred, with no touch read.
            Play("release");
            NextStage();
            Assert.Contains("aim (320,400)", Play("screen"));
            Assert.DoesNotContain("Exception", mLog.ToString());
        }

        [Fact]
        public void MissOffersAVideoThatReplaysTheLevelOnceThenEndsTheGame()
        {
            FirstStage();
            Miss();
            Assert.Contains("\"Hit out!\"", Until("PanelHitout"));
            Assert.DoesNotContain("PanelPauseMenu", Play("back", "screen"));
            Assert.Contains("\"Watch a video for a reward?\"", Until("ScrollConfirmWindow"));
            Play("click OKButton");
            Assert.Contains("UnityAds: would play a video ad", mLog.ToString());
            Assert.Contains("\"Level 1\"", Until("PanelNameBoard"));

            Until("PanelTimerBar");
            Assert.Contains("PanelPauseMenu(Clone)", Play("back", "screen"));
            // The first back opens the pause menu in the replayed stage and the second closes it
            // again, so the miss that follows pitches in a running stage.
            Play("back");
            Miss();
            string end = Until("ResultPanel");
            // The second miss goes straight to the result, because the video is offered only once.
            Assert.DoesNotContain("Watch a video", end);
            Assert.Contains("ResultPanel(Clone)", end);
        }

        [Fact]
        public void ClearingTheLastStageShowsCongratulationsThenTheResult()
        {
            FirstStage();
            string board = "";
            // Strikes clear levels 1 to 4, each followed by the next board, so the board kept from
            // the last pass is level 5's boss stage; clearing it ends in congratulations instead
            // of another board.
            for (int level = 1; level < 5; level++)
            {
                Strike();
                board = NextStage();
            }
            Assert.Contains("\"Level 5\"", board);
            Assert.Contains("BgBoss", board);
            Strike();
            Assert.Contains("PanelCongratulations(Clone)", Until("PanelCongratulations"));
            Assert.Contains("LevelLabel: \"5\"", Until("ResultPanel"));
        }

        [Theory]
        [InlineData("click PauseButton", "click ResumeButton")]
        [InlineData("back", "back")]
        [InlineData("pause", "click ResumeButton")]
        public void PauseMenuStopsTimeUntilResumed(string open, string close)
        {
            FirstStage();
            string paused = Play(open, "screen");
            Assert.Contains("PanelPauseMenu(Clone)", paused);
            // The bar's "timebar, size N" text stands for the timer: it must be unchanged after a
            // second of pause and must differ half a second after the menu closes.
            string bar = Regex.Match(paused, @"timebar, size \d+").Value;
            Assert.Contains(bar, Play("wait 1", "screen"));
            string resumed = Play(close, "wait 0.5", "screen");
            Assert.DoesNotContain("PanelPauseMenu", resumed);
            Assert.DoesNotContain(bar, resumed);
        }

        [Fact]
        public void RestartDuringTheTimerStartsLevelOneWithScoreZeroAndNoPitch()
        {
            FirstStage();
            Strike();
            NextStage();
            // Level 1's strike has scored, so 3.8 s into level 2's timer the HUD must not show
            // "Score:0"; the restart then comes late in level 2's timer.
            Assert.DoesNotContain("Score:0", Play("wait 3.8", "screen"));
            Play("click PauseButton", "click RestartButton");
            // Within 2.5 s the game must be back at the level 1 board with no ball on the screen,
            // so level 2's timer did not end in a pitch after the restart.
            string board = Play("wait 2.5", "screen");
            Assert.Contains("\"Level 1\"", board);
            Assert.DoesNotContain("ball (", board);
            string stage = Play("wait 1", "screen");
            Assert.Contains("Level: \"1\"", stage);
            Assert.Contains("Score: \"Score:0\"", stage);
            Assert.Contains("JoystickStart", stage);
        }

        [Fact]
        public void PauseMenuButtonGoesToTheTitle()
        {
            FirstStage();
            Assert.Contains("PanelTitleMenu(Clone)", Play("click PauseButton", "click MenuButton", "wait 2", "screen"));
        }

        [Fact]
        public void ResultShowsTheGameAsksANameAndKeepsTheBestInThePrefsFile()
        {
            string prefs = Path.GetTempFileName();
            File.Delete(prefs);
            try
            {
                EngineHost.UsePrefsFile(prefs);
                FirstStage();
                Strike();
                // Keeps the points of the one cleared stage, to check them on the result and later
                // as the best score.
                string points = Regex.Match(Until("PanelScore"), "Window/Score: \"Score: (\\d+)\"").Groups[1].Value;
                NextStage();
                Miss();
                Until("ScrollConfirmWindow");
                string result = Play("click CancelButton", "wait 2", "screen");
                // LevelLabel shows 1 here, where the miss came in level 2, and 5 after clearing
                // all five stages in ClearingTheLastStageShowsCongratulationsThenTheResult, so it
                // counts cleared stages.
                Assert.Contains("LevelLabel: \"1\"", result);
                Assert.Contains("ScoreLabel: \"" + points + "\"", result);
                Assert.Contains("\"Please enter your name\"", result);
                Assert.DoesNotContain("InputMessageBox", Play("type Ann", "click OKButton", "screen"));
                Assert.Contains("PanelGameHud(Clone)", Play("click ReplayButton", "wait 2", "screen"));

                string title = NewRun(prefs, "TitleScene");
                Assert.Contains("NameLabel: \"Ann\"", title);
                Assert.Contains("\"Best: " + points + "\"", title);
            }
            finally
            {
                File.Delete(prefs);
            }
        }

        [Fact]
        public void NameBoxCancelKeepsNoName()
        {
            EngineHost.LoadScene("ResultScene");
            // Ann is typed and then cancelled, so loading the result scene again must still ask
            // for a name.
            Play("wait 1", "type Ann", "click CancelButton");
            EngineHost.LoadScene("ResultScene");
            Assert.Contains("\"Please enter your name\"", Play("wait 1", "screen"));
        }

        [Fact]
        public void ResultShowsTheInterstitialAfterThreeSecondsMoreGamesAndBack()
        {
            EngineHost.LoadScene("ResultScene");
            // Times count from the scene load: 1 s, then 1.5 s after Cancel makes 2.5 s with no
            // interstitial yet; 0.6 s more makes 3.1 s, past the three seconds, and the
            // interstitial must then be logged.
            Play("wait 1", "click CancelButton", "wait 1.5");
            Assert.DoesNotContain("interstitial at", mLog.ToString());
            Play("wait 0.6");
            Assert.Contains("Chartboost: would show an interstitial", mLog.ToString());
            Play("click MoreGamesButton");
            Assert.Contains("StartApp: would show a full-screen ad", mLog.ToString());
            Assert.Contains("PanelTitleMenu(Clone)", Play("click BackButton", "wait 2", "screen"));
        }

        [Fact]
        public void LanguageRewritesTheHudBestRecord()
        {
            EngineHost.LoadScene("TitleScene");
            Play("wait 2");
            // The button toggles the language: the first click turns the best-score label into
            // Traditional Chinese and the second turns it back to English, with the value 0 in
            // both.
            Assert.Contains("\"最佳紀錄：0\"", Play("click LanguageButton", "screen"));
            Assert.Contains("\"Best: 0\"", Play("click LanguageButton", "screen"));
        }

        [Theory]
        [InlineData("CreditButton", "PanelCredit(Clone)", "Window/Background")]
        [InlineData("HelpButton", "PanelTutorial(Clone)", "Background")]
        public void TitleButtonOpensItsPanelAndAClickCloses(string button, string panel, string closer)
        {
            EngineHost.LoadScene("TitleScene");
            Assert.Contains(panel, Play("wait 2", "click " + button, "wait 1", "screen"));
            Assert.DoesNotContain(panel, Play("click " + closer, "wait 1", "screen"));
        }

        [Fact]
        public void AddPointsPlaysTheVideoAndAddsTheRewardWhenItEnds()
        {
            EngineHost.LoadScene("TitleScene");
            Play("wait 2", "click AddPointsButton", "click OKButton");
            // Right after OK the video is still playing, so POINT is still 0; the reward is stored
            // only once the video ends, within the next 2 s.
            Assert.Equal(0, PlayerPrefs.GetInt("POINT", 0));
            Play("wait 2");
            Assert.Equal(GameDefine.AD_POINTS_REWARD, PlayerPrefs.GetInt("POINT", 0));
            Play("click AddPointsButton", "click OKButton", "wait 2");
            // A second video doubles the total, so each reward is added to the stored points
            // rather than written over them.
            Assert.Equal(2 * GameDefine.AD_POINTS_REWARD, PlayerPrefs.GetInt("POINT", 0));
        }

        [Theory]
        [InlineData("en-US", "StartApp: would show a full-screen ad")]
        [InlineData("ja-JP", "IMobile: would show a full-screen ad")]
        public void MoreGamesShowsTheAdOfTheLocale(string culture, string ad)
        {
            CultureInfo old = CultureInfo.CurrentCulture;
            // CurrentCulture belongs to the running thread and is restored in finally, so the
            // locale doesn't carry over into other tests on that thread; the Japanese culture
            // picks a different ad network from the US one.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try
            {
                EngineHost.LoadScene("TitleScene");
                Play("wait 2", "click MoreGamesButton");
                Assert.Contains(ad, mLog.ToString());
            }
            finally
            {
                CultureInfo.CurrentCulture = old;
            }
        }

        [Fact]
        public void StageSelectShowsOneCellPerStageAndRankingSwapsTheList()
        {
            EngineHost.LoadScene("MainScene");
            string main = Play("wait 1", "screen");
            Assert.Contains("PanelUserHud(Clone)", main);
            Assert.Contains("PanelMainMenu(Clone)", main);
            // The first line of the stage table is skipped and blank lines are dropped, leaving
            // one row per stage; there must be one stage cell per row, and each row's second
            // tab-separated column must end a quoted label on the screen.
            string[] rows = File.ReadAllLines(Path.Combine(EngineHost.ResourcesPath, "Tables", "StageList.txt"))
                .Skip(1).Where(line => line.Trim().Length > 0).ToArray();
            Assert.Equal(rows.Length, Regex.Matches(main, "StageItem\\(Clone\\)").Count);
            Assert.All(rows, row => Assert.Contains(row.Split('\t')[1] + "\"", main));

            // The ranking button toggles: the first click swaps the stage list for the ranking,
            // and the second swaps it back.
            string ranking = Play("click RankingButton", "wait 1", "screen");
            Assert.Contains("RankingUI(Clone)", ranking);
            Assert.DoesNotContain("PanelStageList", ranking);
            string back = Play("click RankingButton", "wait 1", "screen");
            Assert.Contains("PanelStageList(Clone)", back);
            Assert.DoesNotContain("RankingUI", back);

            Assert.Contains("PanelTutorial(Clone)", Play("click HelpButton", "wait 1", "screen"));
            Play("click Background", "wait 1", "click MoreGamesButton");
            Assert.Contains("ShowStartAppAds", mLog.ToString());
        }

        [Theory]
        [InlineData("StageItem(Clone)#2", "PanelGameHud(Clone)")]
        [InlineData("BackButton", "PanelTitleMenu(Clone)")]
        public void StageSelectButtonGoesToItsScene(string button, string panel)
        {
            EngineHost.LoadScene("MainScene");
            Assert.Contains(panel, Play("wait 1", "click " + button, "wait 2", "screen"));
        }

        [Fact]
        public void DebugMenuRunsTheStageManager()
        {
            EngineHost.LoadScene("TitleScene");
            object enemy = null;
            // The handler keeps the event's data, so after the "new game" button the test can see
            // which enemy the stage manager set: "Rookie", the word that opens level 1's board
            // name "Rookie Tom".
            GameManager.Instance.RegisterEvent("SetEnemy", this, data => enemy = data);
            Play("gui \"new game\"", "gui \"game over\"");
            Assert.Contains("[Log] new game", mLog.ToString());
            Assert.Equal("Rookie", enemy);
            Assert.Contains("[Log] game over", mLog.ToString());
        }
    }
}
