/*
 * Exercises the game's UI parts one at a time: panels, loading screen, tutorial, confirm window,
 * text layout, scrolling widgets, joystick, back handling, item cells, user prefs and the shared
 * layout helpers. Each test drives the engine through EngineHost steps and the Play commands
 * inherited from GameTestBase. It then checks the printed screen, transforms, the log or
 * PlayerPrefs. The constructor gives every test an orthographic camera named tk2dCamera at z -10.
 * Tests that fill component fields deactivate the root object first, so Unity runs the components'
 * Awake and OnEnable only after the wiring is done.
 */
using System.Collections.Generic;
using System.IO;
using SyreVik.Framework;
using SyreVik.UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PartTests : GameTestBase
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own camera; later tests look
        /// it up by name and as Camera.allCameras[0].
        /// </summary>
        public PartTests()
        {
            GameObject camera = new GameObject("tk2dCamera");
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>().orthographic = true;
        }

        /// <summary>
        /// Fetched from GameManager on each use rather than cached, so it always returns the
        /// framework instance current for the running test.
        /// </summary>
        private static UIManager UI
        {
            get { return GameManager.GetFramework<UIManager>(); }
        }

        /// <summary>
        /// Builds a new GameObject under parent (null leaves it at scene root) and returns the one
        /// component added; the position is set after parenting so it is local to that parent.
        /// </summary>
        private static T Add<T>(string name, Transform parent, Vector3 position) where T : Component
        {
            GameObject obj = new GameObject(name);
            obj.transform.parent = parent;
            obj.transform.localPosition = position;
            return obj.AddComponent<T>();
        }

        [Fact]
        public void FightCountsDownWithItsAnimationAndClosesItOnHide()
        {
            UI.ShowPanel("Game/PanelFight", "AnchorCenter");
            // Two seconds in, the counter still reads 3 while the Fight! text is already present.
            string screen = Play("wait 2", "screen");
            Assert.Contains("CountDown: \"3\"", screen);
            Assert.Contains("\"Fight!\"", screen);
            Assert.Contains("CountDown: \"0\"", Play("wait 3.5", "screen"));
            // Hiding the fight panel must also close its separate animation panel, and no Fight
            // text may remain on screen.
            UI.HidePanel("Game/PanelFight");
            Assert.False(UI.IsPanelOpen("Game/PanelFightAnimation"));
            Assert.DoesNotContain("Fight", Play("screen"));
        }

        [Fact]
        public void LoadingShowsUntilFinishThenRunsItsCallbackOnce()
        {
            int calls = 0;
            // Two callbacks are registered across two Begin/Finish rounds, the last closed by a
            // parameterless Finish; the expected count of one pins that exactly one of them runs.
            SyreVik.UI.PanelLoading.Finish(() => calls++);
            SyreVik.UI.PanelLoading.Begin();
            Assert.Contains("\"Loading...\"", Play("screen"));
            SyreVik.UI.PanelLoading.Finish(() => calls++);
            SyreVik.UI.PanelLoading.Begin();
            SyreVik.UI.PanelLoading.Finish();
            Assert.Equal(1, calls);
            Assert.DoesNotContain("Loading", Play("screen"));
        }

        [Fact]
        public void TutorialTurnsPagesByClickOrBackThenWrapsAndHides()
        {
            int calls = 0;
            // The completion callback is counted to prove it fires only when the tutorial is
            // dismissed, not on page turns.
            SyreVik.Ranking.TutorialPanel.ShowTutorial(() => calls++);
            string first = Play("wait 1", "screen");
            Assert.Contains("texture tutorial01", first);
            Assert.Contains("\"Press the joystick and drag to aim inside the strike zone.\"", first);
            // The back command advances to the next page here rather than closing the panel.
            string second = Play("back", "screen");
            Assert.Contains("texture tutorial02", second);
            Assert.Contains("Release to pitch.", second);
            Assert.Contains("texture tutorial03", Play("back", "screen"));
            // A click on the last page closes the panel instead of turning it, and that is when
            // the callback fires.
            Assert.DoesNotContain("TutorialPanel", Play("click Background", "screen"));
            Assert.Equal(1, calls);
            // Showing again with a null callback must still work and must start over from the
            // first page.
            SyreVik.Ranking.TutorialPanel.ShowTutorial(null);
            Assert.Contains("texture tutorial01", Play("screen"));
        }

        [Fact]
        public void ConfirmWindowShowsTitleAndLinesAndAnswersByItsButtons()
        {
            List<string> answers = new List<string>();
            // The overload taking a plain callback makes a message-only window: CloseButton is
            // shown and OKButton is not.
            ScrollConfirmWindow.ShowMessage("Note", "One<br>Two\nThree", () => answers.Add("close"));
            string screen = Play("wait 1", "screen");
            Assert.Contains("\"Note\"", screen);
            // Three appears as its own quoted label, so both <br> and \n split the message into
            // lines.
            Assert.Contains("\"Three\"", screen);
            Assert.Contains("CloseButton", screen);
            Assert.DoesNotContain("OKButton", screen);
            Play("click CloseButton");
            // The bool-callback overload swaps in OK and Cancel; OK reports true, Cancel false,
            // and the joined list checks order and that each callback ran exactly once.
            ScrollConfirmWindow.ShowMessage("Ask", "Sure?", (bool ok) => answers.Add("ok " + ok));
            screen = Play("wait 1", "screen");
            Assert.DoesNotContain("CloseButton", screen);
            Play("click OKButton");
            ScrollConfirmWindow.ShowMessage("Ask", "Sure?", (bool ok) => answers.Add("ok " + ok));
            Play("click CancelButton");
            Assert.Equal("close,ok True,ok False", string.Join(",", answers));
            Assert.DoesNotContain("Ask", Play("screen"));
        }

        [Fact]
        public void TextAreaSplitsLinesAndColoursFontRuns()
        {
            GameObject area = new GameObject("Area");
            // Kept inactive so the template and text are set before DynamicTextArea starts up on
            // activation.
            area.SetActive(false);
            TextMesh template = Add<TextMesh>("Line", area.transform, Vector3.zero);
            template.characterSize = 30;
            template.gameObject.AddComponent<MeshRenderer>();
            DynamicTextArea text = area.AddComponent<DynamicTextArea>();
            text.Dynamic3DTextPrefabe = template.gameObject.AddComponent<Dynamic3DText>();
            text.m_Text = "Say <font color=rgb(255,0,0)>red</font> now<br>next";
            area.SetActive(true);
            // One frame lets the area build its text meshes.
            EngineHost.Step();
            List<TextMesh> lines = new List<TextMesh>(area.GetComponentsInChildren<TextMesh>());
            // Meshes with no text are dropped so only the laid-out runs are compared.
            lines.RemoveAll(t => t.text.Length == 0);
            Assert.Equal("Say|red|now|next", string.Join("|", lines.ConvertAll(t => t.text)));
            Color red = lines[1].GetComponent<Renderer>().material.color;
            // rgb(255,0,0) becomes channel values divided by 255, giving (1,0,0) with full alpha;
            // text after </font> falls back to white.
            Assert.Equal(new Color(1, 0, 0, 1), red);
            Assert.Equal(Color.white, lines[2].GetComponent<Renderer>().material.color);
            // Runs on one line go left to right, and the run after <br> sits lower than the first
            // line.
            Assert.True(lines[1].transform.position.x > lines[0].transform.position.x);
            Assert.True(lines[2].transform.position.x > lines[1].transform.position.x);
            Assert.True(lines[3].transform.position.y < lines[0].transform.position.y);
        }

        [Fact]
        public void ScrollingTextWaitsThenScrollsLeftAndWraps()
        {
            GameObject obj = new GameObject("Ticker");
            obj.SetActive(false);
            obj.transform.localPosition = new Vector3(40, 0, 0);
            ScrollingText scroll = obj.AddComponent<ScrollingText>();
            scroll.TargetLabel = Add<tk2dTextMesh>("Label", obj.transform, Vector3.zero);
            scroll.TargetLabel.text = "Hello world";
            scroll.MoveSpeed = 10;
            obj.SetActive(true);
            Transform label = scroll.TargetLabel.transform;
            // The label is expected to hold at local x 40 for the first 0.9 seconds and start
            // moving left within the next 0.2.
            EngineHost.Run(0.9f);
            Assert.Equal(40f, label.localPosition.x);
            EngineHost.Run(0.2f);
            Assert.True(label.localPosition.x < 40f);
            float lowest = label.localPosition.x;
            // Steps frame by frame while the label keeps moving left, for at most 30 frames; the
            // loop stops on the first frame where x grew, leaving lowest at the last position
            // before the wrap.
            for (int i = 0; i < 30 && label.localPosition.x <= lowest; i++)
            {
                lowest = label.localPosition.x;
                EngineHost.Step();
            }
            // The wrap happens once the label is between -176 and -166, after which it restarts at
            // x 600 on the right.
            Assert.InRange(lowest, -176f, -166f);
            Assert.Equal(600f, label.localPosition.x);
        }

        [Fact]
        public void ScrollablePageSwipesToPagesAndLoops()
        {
            GameObject obj = new GameObject("Pages");
            obj.SetActive(false);
            tk2dUIScrollablePage page = obj.AddComponent<tk2dUIScrollablePage>();
            page.scrollAxes = tk2dUIScrollablePage.Axes.XAxis;
            page.backgroundUIItem = Add<tk2dUIItem>("Background", obj.transform, Vector3.zero);
            page.contentContainer = new GameObject("Content");
            page.contentContainer.transform.parent = obj.transform;
            page.IsLoop = true;
            // Pages are added after activation; each layout is 640 wide, matching the visible
            // length, so one swipe moves the content by exactly one page.
            obj.SetActive(true);
            page.VisibleAreaLength = 640;
            for (int i = 0; i < 3; i++)
            {
                tk2dUILayout layout = Add<tk2dUILayout>("Page" + i, null, Vector3.zero);
                layout.bMin = new Vector3(0, -960, 0);
                layout.bMax = new Vector3(640, 0, 0);
                page.AddContent(layout);
            }
            List<int> shown = new List<int>();
            // The expected indices map one per event: the SetCurrentPage call reports 0, the left
            // swipe 1, a right swipe 0, a second right swipe loops to the last page 2, and the
            // final left swipe loops back to 0.
            page.OnPageChangedCB = index => shown.Add(index);
            page.SetCurrentPage(1);
            Swipe(page, 500, 200);
            Assert.Equal(-640f, page.contentContainer.transform.localPosition.x, 1);
            Swipe(page, 200, 500);
            Swipe(page, 200, 500);
            Assert.Equal(-1280f, page.contentContainer.transform.localPosition.x, 1);
            // Value is the content offset 1280 over the span 1923 - 640, and it returns to 0 when
            // the loop wraps to the first page.
            Assert.Equal(1280f / (1923f - 640f), page.Value, 3);
            Swipe(page, 500, 200);
            Assert.Equal("0,1,0,2,0", string.Join(",", shown));
            Assert.Equal(0f, page.Value);

            // A pre-change hook returning false vetoes the swipe: the content stays at 0, but
            // index 0 is still reported once more.
            page.OnPrePageChangeCB = (from, to) => false;
            Swipe(page, 200, 500);
            Assert.Equal(0f, page.contentContainer.transform.localPosition.x, 1);
            Assert.Equal("0,1,0,2,0,0", string.Join(",", shown));
        }

        /// <summary>
        /// Press, drag and release each get a frame so the page sees them in separate updates; the
        /// final one-second run lets the snap animation settle before the caller asserts.
        /// </summary>
        private static void Swipe(tk2dUIScrollablePage page, float fromX, float toX)
        {
            tk2dUIManager.Instance.Press(page.backgroundUIItem, new Vector2(fromX, 480));
            EngineHost.Step();
            tk2dUIManager.Instance.Drag(new Vector2(toX, 480));
            EngineHost.Step();
            tk2dUIManager.Instance.Release();
            EngineHost.Run(1);
        }

        [Fact]
        public void JoystickDebugInfoShowsTheHeldStick()
        {
            GameObject obj = new GameObject("Stick");
            obj.SetActive(false);
            Joystick stick = obj.AddComponent<Joystick>();
            stick.MyCamera = Camera.allCameras[0];
            stick.Enable = true;
            stick.JoystickBackground = Add<tk2dSprite>("Background", obj.transform, Vector3.zero);
            stick.JoystickButton = Add<tk2dSprite>("Button", obj.transform, Vector3.zero);
            stick.JoystickBackground.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            tk2dUIItem item = stick.JoystickBackground.gameObject.AddComponent<tk2dUIItem>();
            // The UI item forwards press and release to the stick's object through SendMessage,
            // which is how the joystick learns it is held.
            item.sendMessageTarget = obj;
            item.SendMessageOnDownMethodName = "OnPressDown";
            item.SendMessageOnReleaseMethodName = "OnPressRelease";
            JoystickDebugInfo info = obj.AddComponent<JoystickDebugInfo>();
            info.TargetJoystick = stick;
            info.TextValue = Add<tk2dTextMesh>("Value", obj.transform, Vector3.zero);
            info.TextNormalized = Add<tk2dTextMesh>("Normalized", obj.transform, Vector3.zero);
            info.TextLocalPos = Add<tk2dTextMesh>("LocalPos", obj.transform, Vector3.zero);
            info.TextWorldPos = Add<tk2dTextMesh>("WorldPos", obj.transform, Vector3.zero);
            info.TextDirection = Add<tk2dTextMesh>("Direction", obj.transform, Vector3.zero);
            obj.SetActive(true);
            // A 100-pixel drag to the right is expected to read as value 50, normalized 1,
            // direction +x and world position (50,0,0).
            tk2dUIManager.Instance.Press(item, new Vector2(320, 480));
            tk2dUIManager.Instance.Drag(new Vector2(420, 480));
            EngineHost.Run(0.1f);
            Assert.Equal("Value:50", info.TextValue.text);
            Assert.Equal("Normaliezd:1", info.TextNormalized.text);
            Assert.Equal("Direction:" + new Vector3(1, 0, 0), info.TextDirection.text);
            Assert.Equal("WorldPos:" + new Vector3(50, 0, 0), info.TextWorldPos.text);
            // Releasing sends OnPressRelease, which must bring the value back to 0 by the next
            // readout.
            tk2dUIManager.Instance.Release();
            EngineHost.Run(0.1f);
            Assert.Equal("Value:0", info.TextValue.text);
        }

        [Fact]
        public void BackClosesAnOpenAdFirstThenQuits()
        {
            new GameObject("StartApp").AddComponent<StartAppBackPlugin>();
            // One step lets the plugin start up before an ad is opened.
            EngineHost.Step();
            StartApp.StartAppWrapper.showAd();
            Play("back");
            // While an ad is open, the first back only closes it; the next back requests quitting.
            Assert.False(EngineHost.QuitRequested);
            Assert.Contains("ad closed", mLog.ToString());
            Play("back");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void ItemCellSlidesInFromTheRightByItsIndex()
        {
            UIItemCell cell = Add<UIItemCell>("Cell", null, new Vector3(10, 20, 0));
            cell.Index = 2;
            // With Index 2 the cell jumps 640 to the right of its rest position, sits strictly
            // between the two at 0.1 seconds, and is back at rest by 0.4.
            cell.SendMessage("PlayEnterAnimation");
            Assert.Equal(new Vector3(650, 20, 0), cell.transform.localPosition);
            EngineHost.Run(0.1f);
            Assert.InRange(cell.transform.localPosition.x, 11f, 649f);
            EngineHost.Run(0.3f);
            Assert.Equal(new Vector3(10, 20, 0), cell.transform.localPosition);
        }

        [Fact]
        public void UserDataKeepsNameScoreAndIdPerTypeInThePrefs()
        {
            UserData.UserManager users = GameManager.GetFramework<UserData.UserManager>();
            // Before anything is saved, the IDs for the default and named types are null.
            Assert.Null(users.GetID());
            Assert.Null(users.GetID("Hard"));
            // The name holds a percent escape and an ampersand to check that it is read back
            // literally.
            users.SetName("Ann %41 &");
            users.SetScore(12);
            users.SetScore("Hard", 34);
            users.SetID("Hard", "x9");
            Assert.Equal("Ann %41 &", users.GetName());
            // Per-type values sit in PlayerPrefs under the type name plus _Score, stored as a
            // float, and plus _ID.
            Assert.Equal(34f, PlayerPrefs.GetFloat("Hard_Score"));
            Assert.Equal("x9", PlayerPrefs.GetString("Hard_ID"));
            Assert.Equal(12f, users.GetScore());
            // A type that was never scored reads as 0.
            Assert.Equal(0f, users.GetScore("Easy"));
        }

        [Fact]
        public void CommonLaysOutScrollItemsAndDisablesButtons()
        {
            tk2dUIScrollableArea area = Add<tk2dUIScrollableArea>("Area", null, Vector3.zero);
            Transform content = new GameObject("Content").transform;
            content.parent = area.transform;
            foreach (string word in new[] { "abc", "abcdef" })
            {
                // Both cells start away from the origin at z 5, so the asserted positions come
                // from the sort and z is kept.
                tk2dUILayout cell = Add<tk2dUILayout>(word, content, new Vector3(300, 300, 5));
                Add<tk2dTextMesh>("Label", cell.transform, Vector3.zero).text = word;
            }
            // With spacing 2 on the first argument, cells run along x: the second lands at x 50,
            // after the first cell's 48 plus the gap, and the area's content length is updated.
            UICommon.SortScrollableAreaGridItem(content, 2, 0);
            Assert.Equal(new Vector3(50, 0, 5), content.GetChild(1).localPosition);
            Assert.Equal(48 + 2 + 96 + 2 + 3, area.ContentLength, 3);
            // A spacing on the second argument stacks the cells downward instead, putting the
            // second at y -36.
            UICommon.SortScrollableAreaGridItem(content, 0, 4);
            Assert.Equal(new Vector3(0, -36, 5), content.GetChild(1).localPosition);

            tk2dSprite button = Add<tk2dSprite>("Button", null, Vector3.zero);
            button.gameObject.AddComponent<BoxCollider>();
            tk2dUIItem item = button.gameObject.AddComponent<tk2dUIItem>();
            // Disabling greys the sprite and makes presses on its item fail until it is enabled
            // again.
            UICommon.SetEnableButton(button.gameObject, false);
            Assert.Equal(Color.gray, button.color);
            Assert.False(tk2dUIManager.Instance.Press(item, new Vector2(320, 480)));
            UICommon.SetEnableButton(button.gameObject, true);
            Assert.True(tk2dUIManager.Instance.Press(item, new Vector2(320, 480)));
            tk2dSpriteFromTexture picture = Add<tk2dSpriteFromTexture>("Picture", null, Vector3.zero);
            // The texture is loaded from the resource path, and its name is the last path segment.
            UICommon.SetSpriteFromTexture(picture, "Texture/Batter/batter01");
            Assert.Equal("batter01", picture.texture.name);
        }

        [Theory]
        [InlineData(UIShowAnimationType.GROW, UIHideAnimationType.SHRINK, "0,0,-1")]
        [InlineData(UIShowAnimationType.SLIDE_IN_R, UIHideAnimationType.SLIDE_OUT_R, "1,0,0")]
        [InlineData(UIShowAnimationType.SLIDE_IN_L, UIHideAnimationType.SLIDE_OUT_L, "-1,0,0")]
        [InlineData(UIShowAnimationType.SLIDE_IN_D, UIHideAnimationType.SLIDE_OUT_D, "0,-1,0")]
        public void PanelsAnimateInAndOutOnTheirSideAndSettle(UIShowAnimationType show, UIHideAnimationType hide, string side)
        {
            UIBasePanel panel = UI.GetPanel("Main/PanelCredit");
            panel.ShowAnimationType = show;
            panel.HideAnimationType = hide;
            Transform window = panel.AnimationTarget.transform;
            // Reduces the window to three signs, for x offset, y offset and scale against 1, so
            // GROW/SHRINK reads 0,0,-1 while below full size and a right slide reads 1,0,0.
            System.Func<string> moved = () => System.Math.Sign(window.localPosition.x) + "," + System.Math.Sign(window.localPosition.y)
                + "," + System.Math.Sign(window.localScale.x - 1);
            UI.ShowPanel("Main/PanelCredit", "AnchorCenter");
            EngineHost.Run(0.1f);
            Assert.Equal(side, moved());
            EngineHost.Run(0.5f);
            Assert.Equal("0,0,0", moved());
            // Clicking the background starts the hide; 0.1 seconds in, the panel still counts as
            // shown and sits off on the same side it came from.
            Play("click Background");
            EngineHost.Run(0.1f);
            Assert.True(panel.IsShow());
            Assert.Equal(side, moved());
            EngineHost.Run(0.5f);
            // Once hidden, the target is back at its rest position and scale.
            Assert.False(panel.IsShow());
            Assert.Equal("0,0,0", moved());
        }

        [Fact]
        public void PanelOpensUnderANamedCameraWithoutAnchor()
        {
            // The anchor is added to the panel returned by GetPanel before showing; after the show
            // its camera must be the scene's only camera.
            tk2dCameraAnchor edge = Add<tk2dCameraAnchor>("Edge", UI.GetPanel("PanelLoading").transform, Vector3.zero);
            UIBasePanel panel = UI.ShowPanelWithoutAnchor("PanelLoading", "tk2dCamera");
            Assert.Equal("tk2dCamera", panel.transform.parent.name);
            Assert.Same(Camera.allCameras[0], edge.AnchorCamera);
            Assert.Contains("PanelLoading(Clone)", Play("screen"));
            // An unknown camera name yields null and a logged error instead of a panel.
            Assert.Null(UI.ShowPanelWithoutAnchor("PanelLoading", "NoCamera"));
            Assert.Contains("targetCamera is null", mLog.ToString());
        }
    }
}
