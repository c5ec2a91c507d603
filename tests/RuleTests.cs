/*
 * Tests for the game's rules and plumbing: strike geometry, target movement, ball-run callbacks,
 * pitch scoring, table loading, UI panels and anchors, back-button routing and localization. Each
 * test loads a scene or builds objects, drives frames through EngineHost, then reads public state
 * or private fields by reflection. The table tests point EngineHost.ResourcesPath at temporary
 * folders made by Tables. They call ForgetTables to clear the static caches both before reading
 * and when restoring, so no other test sees the fake data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using SyreVik.Framework;
using SyreVik.Localization;
using SyreVik.UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RuleTests : GameTestBase
    {
        /// <summary>
        /// A fresh folder name per test-class instance, and xUnit builds one instance per test; the
        /// table tests delete it in their finally blocks.
        /// </summary>
        private readonly string mTemp = Path.Combine(Path.GetTempPath(), "ruletests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The cases require a radius of 24 units times the target's x-y scale, compared strictly:
        /// 23.9 hits and 24 misses at scale 1, while 30 misses at scale 1 but hits at 1.5, inside
        /// 36. The 50-unit z offset in the last case must be ignored, and the reported distance
        /// must equal dx.
        /// </summary>
        [Theory]
        [InlineData(23.9f, 0f, 1f, true)]
        [InlineData(24f, 0f, 1f, false)]
        [InlineData(30f, 0f, 1f, false)]
        [InlineData(30f, 0f, 1.5f, true)]
        [InlineData(10f, 50f, 1f, true)]
        public void StrikeIsStrictlyInsideTheScaledCircleInTheTargetsPlane(float dx, float dz, float scale, bool strike)
        {
            EngineHost.LoadScene("GameScene");
            MovingTarget target = UnityEngine.Object.FindObjectOfType<MovingTarget>();
            // Only x and y are scaled, so only the in-plane radius changes.
            target.transform.localScale = new Vector3(scale, scale, 1f);
            float dist;
            bool hit = target.IsHitTarget(target.transform.position + new Vector3(dx, 0f, dz), out dist);
            Assert.Equal(strike, hit);
            Assert.Equal(dx, dist, 3);
        }

        [Fact]
        public void MovingTargetTurnsIntoTheZoneAtEachEdgeAndEveryThreeSeconds()
        {
            StrikeZone zone = new GameObject("Zone").AddComponent<StrikeZone>();
            zone.Size = new Vector2(200, 200);
            MovingTarget target = new GameObject("Target").AddComponent<MovingTarget>();
            target.TheStrikeZone = zone;
            target.StartMove(1f, 5f);
            target.transform.position = Vector3.zero;
            List<float> turns = new List<float>();
            Vector3 last = Vector3.zero;
            Vector3 direction = Vector3.zero;
            for (int i = 0; i < 600; i++)
            {
                EngineHost.Step();
                Vector3 step = (target.transform.position - last).normalized;
                // A turn is counted when the in-plane direction of this frame's step differs from
                // the last one, with a dot product below 0.9999. The i > 0 guard skips the first
                // frame, where direction is still zero.
                if (i > 0 && step.x * direction.x + step.y * direction.y < 0.9999f)
                {
                    turns.Add(Time.time);
                }
                last = target.transform.position;
                direction = step;
            }
            // Over 600 frames the target must turn between two and four times, and any two turns
            // must be more than 2.97 seconds apart.
            Assert.InRange(turns.Count, 2, 4);
            for (int i = 1; i < turns.Count; i++)
            {
                Assert.True(turns[i] - turns[i - 1] > 2.97f);
            }

            // The zone is 200 by 200, so these points sit on its four edges, 100 units from the
            // centre.
            Vector3[] edges = { new Vector3(-100, 0, 0), new Vector3(100, 0, 0), new Vector3(0, -100, 0), new Vector3(0, 100, 0) };
            for (int i = 0; i < 40; i++)
            {
                Vector3 edge = edges[i % 4];
                target.transform.position = edge;
                EngineHost.Step();
                Vector3 moved = target.transform.position - edge;
                // A negative dot product between the movement and the edge vector means the target
                // headed back toward the centre after one frame.
                Assert.True(moved.x * edge.x + moved.y * edge.y < 0);
            }
        }

        [Fact]
        public void ABallRunStartedFromTheLastRunsCallbackReportsToo()
        {
            EngineHost.LoadScene("GameScene");
            Pitcher pitcher = UnityEngine.Object.FindObjectOfType<Pitcher>();
            BallTrack track = pitcher.BallTrackReference;
            track.gameObject.SetActive(true);
            BallTrackParam param = new BallTrackParam
            {
                StartPos = pitcher.ThePitchPoint.transform.position,
                TargetPos = pitcher.TheStrikeZone.transform.position,
                SpeedMs = 40,
            };
            int done = 0;
            // The second Run starts from inside the first run's completion callback, so done
            // reaches 2 only if that nested run also finishes and reports.
            track.Run(param, () =>
            {
                done++;
                track.Run(param, () => done++);
            });
            EngineHost.Run(2);
            Assert.Equal(2, done);
        }

        [Fact]
        public void PanelsOfASceneLeftBehindNoLongerListenToUserData()
        {
            // OnUpdataEvent is a private instance delegate on ObjectEventControl; the test reads
            // its invocation list to see which objects still subscribe.
            FieldInfo field = typeof(ObjectEventControl).GetField("OnUpdataEvent", BindingFlags.NonPublic | BindingFlags.Instance);
            EngineHost.LoadScene("TitleScene");
            // The ranking button is clicked so that a RankingUI also exists and subscribes before
            // the scene is left.
            Play("wait 2", "click RankingButton", "wait 1");
            object[] title = { UnityEngine.Object.FindObjectOfType<PanelTitleMenu>(), UnityEngine.Object.FindObjectOfType<PanelUserHud>(), UnityEngine.Object.FindObjectOfType<RankingUI>() };
            EngineHost.LoadScene("MainScene");
            Play("wait 2");
            object main = UnityEngine.Object.FindObjectOfType<PanelMainMenu>();
            Delegate handlers = (Delegate)field.GetValue(ObjectEventControl.Instance);
            Assert.DoesNotContain(handlers.GetInvocationList(), h => Array.IndexOf(title, h.Target) >= 0);
            // At least one handler must remain, because GetInvocationList is called on the value
            // read here.
            Assert.Contains(handlers.GetInvocationList(), h => h.Target == main);
            EngineHost.LoadScene("TitleScene");
            Play("wait 1");
            handlers = (Delegate)field.GetValue(ObjectEventControl.Instance);
            Assert.DoesNotContain(handlers.GetInvocationList(), h => h.Target == main);
        }

        /// <summary>
        /// Expertise and bonus come from the case data; score is expertise times (100 + bonus) /
        /// 100, truncated. For example, 76 × 140 / 100 = 106.4 gives 106. A countdown of −0.1 gives
        /// bonus 0, a countdown of 7 over a maximum of 5 gives 100, and a miss scores all zeros.
        /// </summary>
        [Theory]
        [InlineData(true, 0f, 5f, 100, 100, 200)]
        [InlineData(true, 6f, 2f, 76, 40, 106)]
        [InlineData(true, 30f, -0.1f, 1, 0, 1)]
        [InlineData(true, 12f, 7f, 51, 100, 102)]
        [InlineData(false, 30f, 2f, 0, 0, 0)]
        public void PitchEndScoresDistanceTimesTimeBonusOnAStrike(bool strike, float dist, float countDown, int expertise, int bonus, int score)
        {
            EngineHost.LoadScene("GameScene");
            GameSceneEntryPoint game = UnityEngine.Object.FindObjectOfType<GameSceneEntryPoint>();
            // The starting score of 50 checks that PitchEnd adds to the score rather than
            // replacing it.
            game.Score = 50;
            PanelTimerBar.MaxCountdownTime = 5f;
            PanelTimerBar.CountDownTime = countDown;
            PitchResult result = new PitchResult { IsStrike = strike, DistToCenter = dist, TargetRadius = 24f };
            GameManager.Instance.SendMessage("PitchEnd", result);
            UIManager ui = GameManager.GetFramework<UIManager>();
            // After the pitch ends, a strike must open only the result panel and a miss only the
            // hitout panel.
            Assert.Equal(50 + score, game.Score);
            Assert.Equal(new[] { expertise, bonus, score }, new[] { result.Expertise, result.TimeBonusPercent, result.Score });
            Assert.Equal(strike, ui.IsPanelOpen(PanelPitchResult.NAME));
            Assert.Equal(!strike, ui.IsPanelOpen(PanelHitout.NAME));
        }

        [Fact]
        public void AGameSceneLoadedAgainHandlesEachEventOnce()
        {
            EngineHost.LoadScene("GameScene");
            // Loading the same scene twice must not leave a second set of event handlers.
            EngineHost.LoadScene("GameScene");
            EngineHost.Run(1);
            GameManager.Instance.SendMessage("PitchEnd", new PitchResult { IsStrike = false });
            EntryPointHelper.SendEvent(EntryEvent.UI_GO_NEXT_SCENE, "ResultScene");
            EngineHost.Run(2);
            // The handler's name must appear exactly once in the captured log, so the PitchEnd
            // event was handled only once.
            Assert.Single(Regex.Matches(mLog.ToString(), "PitchGameManager.OnGameEventPitchEnd"));
            Assert.DoesNotContain("[Error]", mLog.ToString());
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<ResultSceneEntryPoint>());
        }

        [Fact]
        public void StageAndBatterTablesConvertCellsAndKeepTheLastOfARepeatedKey()
        {
            string resources = EngineHost.ResourcesPath;
            try
            {
                // The stage table uses CRLF line endings, has a blank line, and repeats level 1.
                // The repeat has an empty TargetSpeed, and level 2 uses "1" for Boss. The batter
                // table uses LF endings and repeats id 1.
                EngineHost.ResourcesPath = Tables(
                    "TableStage", "Level\tNote\tBatterId\tTargetScale\tTargetSpeed\tBoss\r\n"
                        + "1\tfirst\t3\t1.25\t40\tfalse\r\n\r\n1\tsecond\t4\t0.5\t\ttrue\r\n2\t\t2\t2\t10\t1\r\n",
                    "TableBatter", "Id\tTextureName\tHeadName\n1\tTexture/a\ta_head\n1\tTexture/b\tb_head\n");
                // Clears cached tables so the next GetData reads from the new ResourcesPath.
                ForgetTables();
                StageInfo first = StageInfo.GetData(1);
                // The blank line adds no row and the repeated level 1 replaces the earlier one,
                // leaving two stages.
                Assert.Equal(2, StageInfo.Count);
                Assert.Equal(4, first.BatterId);
                Assert.True(first.Boss);
                Assert.Equal(0.5f, first.TargetScale);
                // The empty TargetSpeed cell must come out as 1.
                Assert.Equal(1f, first.TargetSpeed);
                Assert.True(StageInfo.GetData(2).Boss);
                Assert.Null(StageInfo.GetData(3));
                Assert.Equal("Texture/b", BatterData.GetData(1).TextureName);
                // Id 7 is absent from the fake batter table but must still resolve to this texture
                // name.
                Assert.Equal("Texture/che/che01", BatterData.GetData(7).TextureName);
            }
            finally
            {
                EngineHost.ResourcesPath = resources;
                ForgetTables();
                Directory.Delete(mTemp, true);
            }
        }

        [Fact]
        public void StageListGivesNullForAnUnknownOrMissingIndexAndThrowsOnARepeatedOne()
        {
            string resources = EngineHost.ResourcesPath;
            try
            {
                EngineHost.ResourcesPath = Tables("StageList", "Index\tEnemy\n0\tRookie\n2\tAce\n");
                ForgetTables();
                Assert.Equal("Ace", StageDataLoader.GetStageData(2).Enemy);
                Assert.Null(StageDataLoader.GetStageData(1));

                EngineHost.ResourcesPath = Tables("StageList", "Index\tEnemy\n0\tRookie\n0\tAce\n");
                ForgetTables();
                // Two rows with index 0 must make the first lookup throw ArgumentException.
                Assert.Throws<ArgumentException>(() => StageDataLoader.GetStageData(0));

                // With no arguments, Tables makes an empty Tables folder, so StageList is missing
                // and only a warning is logged.
                EngineHost.ResourcesPath = Tables();
                ForgetTables();
                Assert.Null(StageDataLoader.GetStageData(0));
                Assert.Contains("[Warning] Tables/StageList not found", mLog.ToString());
            }
            finally
            {
                EngineHost.ResourcesPath = resources;
                ForgetTables();
                Directory.Delete(mTemp, true);
            }
        }

        [Fact]
        public void UIManagerRebuildsADestroyedPanelAndIgnoresUnknownNames()
        {
            EngineHost.LoadScene("TitleScene");
            UIManager ui = GameManager.GetFramework<UIManager>();
            const string credit = "Main/PanelCredit";
            UIBasePanel first = ui.ShowPanel(credit, UIAnchorName.CENTER);
            // Hiding a name that was never shown must be ignored and leave open panels untouched.
            ui.HidePanel("NoSuchPanel");
            Assert.True(ui.IsPanelOpen(credit));
            Assert.False(ui.IsPanelOpen("NoSuchPanel"));

            ui.HidePanel(credit);
            // A hidden panel is checked only after a frame, by then parented under DisableZone;
            // showing it again reuses that same instance.
            EngineHost.Run(1);
            Assert.False(ui.IsPanelOpen(credit));
            Assert.Same(ui.DisableZone, first.transform.parent);
            Assert.Same(first, ui.ShowPanel(credit, UIAnchorName.CENTER));

            // After a destroyed panel's frame passes, it must count as closed. The next ShowPanel
            // builds a new active instance under the requested anchor.
            UnityEngine.Object.Destroy(first.gameObject);
            EngineHost.Step();
            Assert.False(ui.IsPanelOpen(credit));
            UIBasePanel second = ui.ShowPanel(credit, UIAnchorName.CENTER);
            Assert.True(second != null && second != first);
            Assert.True(second.gameObject.activeInHierarchy);
            Assert.Equal(UIAnchorName.CENTER, second.transform.parent.name);
            Assert.True(ui.IsPanelOpen(credit));
            Assert.Same(second, ui.ShowPanel(credit, UIAnchorName.CENTER));
        }

        [Theory]
        [InlineData(UIAnchorName.BOTTOM_LEFT, -1, -1)]
        [InlineData(UIAnchorName.BOTTOM, 0, -1)]
        [InlineData(UIAnchorName.BOTTOM_RIGHT, 1, -1)]
        [InlineData(UIAnchorName.CENTER_LEFT, -1, 0)]
        [InlineData(UIAnchorName.CENTER, 0, 0)]
        [InlineData(UIAnchorName.CENTER_RIGHT, 1, 0)]
        [InlineData(UIAnchorName.TOP_LEFT, -1, 1)]
        [InlineData(UIAnchorName.TOP, 0, 1)]
        [InlineData(UIAnchorName.TOP_RIGHT, 1, 1)]
        [InlineData("anchorTop", 0, 0)]
        public void EachAnchorNameSitsOnItsSideOfTheCamera(string name, int column, int row)
        {
            EngineHost.LoadScene("TitleScene");
            UIManager ui = GameManager.GetFramework<UIManager>();
            // The anchor is fetched before a frame runs, and its position is measured only after
            // the step.
            Transform anchor = ui.GetAnchor(name);
            EngineHost.Step();
            Transform camera = GameObject.Find("tk2dCamera").transform;
            Assert.Same(camera, anchor.parent);
            // A second lookup returns the cached anchor instead of making another.
            Assert.Same(anchor, ui.GetAnchor(name));
            Vector3 offset = anchor.position - camera.position;
            // Each anchor sits half a screen from the camera per column or row step. For example,
            // TOP_RIGHT is offset by (width/2, height/2), and an unknown name such as "anchorTop"
            // sits at the centre.
            Assert.Equal(column * Screen.width / 2f, offset.x, 3);
            Assert.Equal(row * Screen.height / 2f, offset.y, 3);
        }

        [Fact]
        public void BackGoesOnceToTheNewestLiveActiveListener()
        {
            string pressed = "";
            GameObject older = new GameObject("Older");
            GameObject newer = new GameObject("Newer");
            GameObject hidden = new GameObject("Hidden");
            GameObject gone = new GameObject("Gone");
            AndroidBackButtonManager.Instance.AddListener(older, () => pressed += "older ");
            AndroidBackButtonManager.Instance.AddListener(newer, () => pressed += "newer ");
            AndroidBackButtonManager.Instance.AddListener(hidden, () => pressed += "hidden ");
            AndroidBackButtonManager.Instance.AddListener(gone, () => pressed += "gone ");
            // The hidden listener is inactive and the gone listener is destroyed, so neither may
            // receive a press.
            hidden.SetActive(false);
            UnityEngine.Object.Destroy(gone);
            EngineHost.Step();
            for (int i = 0; i < 3; i++)
            {
                EngineHost.PressBack();
                EngineHost.Step();
            }
            // Each press goes to the newest live, active listener, and that listener then no
            // longer answers. The third press finds nothing left.
            Assert.Equal("newer older ", pressed);
        }

        [Fact]
        public void LocalizationGivesTheKeyWhenMissingAndTellsOnlyLiveObjects()
        {
            FieldInfo instance = typeof(WelviraLocalization).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static);
            // Nulling the private static singleton forces the localization object to be built
            // again for this test; the finally block resets it so later tests start fresh too.
            instance.SetValue(null, null);
            try
            {
                Assert.Equal("NO_SUCH_KEY", WelviraLocalization.Localize("NO_SUCH_KEY"));
                string told = "";
                GameObject live = new GameObject("Live");
                live.AddComponent<WelviraLocalizeObject>().OnLanguageChangedCB = () => told += "live ";
                GameObject dead = new GameObject("Dead");
                dead.AddComponent<WelviraLocalizeObject>().OnLanguageChangedCB = () => told += "dead ";
                // The destroyed object's callback must not run when the language changes.
                UnityEngine.Object.Destroy(dead);
                EngineHost.Step();
                WelviraLocalization.instance.ChangeToNextLanguage();
                Assert.Equal("live ", told);
                Assert.Equal("投手大師", WelviraLocalization.Localize("APP_NAME"));
            }
            finally
            {
                instance.SetValue(null, null);
            }
        }

        /// <summary>
        /// Takes name and text pairs and writes each text to Tables/&lt;name&gt;.txt inside a new
        /// folder under mTemp, then returns that folder for use as ResourcesPath. An odd argument
        /// count makes the last index lookup fail.
        /// </summary>
        private string Tables(params string[] nameAndText)
        {
            string dir = Path.Combine(mTemp, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Tables"));
            for (int i = 0; i < nameAndText.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(dir, "Tables", nameAndText[i] + ".txt"), nameAndText[i + 1]);
            }
            return dir;
        }

        /// <summary>
        /// Nulls the private static caches of the three table types, so each one loads again from
        /// the current ResourcesPath the next time it is read.
        /// </summary>
        private void ForgetTables()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(StageInfo).GetField("_stStageInfos", flags).SetValue(null, null);
            typeof(BatterData).GetField("_stBatterDatas", flags).SetValue(null, null);
            typeof(StageDataLoader).GetField("sStageDatas", flags).SetValue(null, null);
        }
    }
}
