/*
 * Loads the title scene and waits two seconds. The screen dump must then show the menu and banner
 * panels, the player name, and the main music playing.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TitleTests : GameTestBase
    {
        [Fact]
        public void TitleShowsMenuHudAndBannerWithTheMainMusic()
        {
            EngineHost.LoadScene("TitleScene");
            string screen = Play("wait 2", "screen");
            Assert.Contains("PanelTitleMenu(Clone)", screen);
            Assert.Contains("PanelAdBanner(Clone)", screen);
            Assert.Contains("\"Player\"", screen);
            Assert.Contains("music: main", screen);
        }
    }
}
