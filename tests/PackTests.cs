/*
 * Checks how installed Steam packs change the main menu: the rotating background theme, the DLC
 * panel, and how the menu recovers when packs disappear. Packs are faked by adding ids to
 * SteamApps.installedForTests. The constructor resets the theme index and Dispose clears the
 * installed packs, and xUnit runs both around every test.
 */
using System;
using Game.Services.Platform;
using Game.UI;
using Steamworks;
using Xunit;

namespace Game.Tests {
  public class PackTests : IDisposable {
    static readonly uint[] ThemePacks = { PlatformSteamUtils.STEAM_PREORDER_PACK, PlatformSteamUtils.STEAM_EP1_PACK };

    public PackTests() {
      MenuBackgroundUtil.currentIndex = 0;
    }

    public void Dispose() {
      SteamApps.installedForTests.Clear();
    }

    [Fact]
    public void ThemesRotateThroughTheInstalledPacks() {
      Assert.DoesNotContain("BG Button", Play.Start());
      SteamApps.installedForTests.UnionWith(ThemePacks);
      Assert.Contains("BG Panel/Vegas", Play.Start());
      var screen = Play.Click("MenuMain/Logo Panel/BG Button");
      Assert.Contains("BG Button/Text \"<sprite=148>   <sprite=149>   <sprite=148>\"", screen);
      // Splitting on "/Preorder" gives three parts, so it appears exactly twice on the screen
      // after one click.
      Assert.Equal(3, screen.Split("/Preorder").Length);
      Assert.DoesNotContain("Vegas", screen);
    }

    [Fact]
    public void DlcPanelShowsThePackOfTheSessionAndOpensItsStorePage() {
      string config = Play.NewFolder();
      // Reusing one config folder carries state between starts. The first start offers CP1 and the
      // next offers EP1. Once both packs are installed, the panel is gone.
      Assert.Contains("DLC Panel/Button/CP1", Play.Start(config));
      var output = Play.Output(() => Play.Click("MenuMain/Version Panel/DLC Panel/Button"));
      Assert.Contains("stats: dialog mainmenu-dlc cp1\nSteam overlay: " + PlatformSteamUtils.MakeOverlayLinkForStore(PlatformSteamUtils.STEAM_CP1_PACK), output);

      Assert.Contains("DLC Panel/Button/EP1", Play.Start(config));
      SteamApps.installedForTests.UnionWith(new[] { PlatformSteamUtils.STEAM_EP1_PACK, PlatformSteamUtils.STEAM_CP1_PACK });
      Assert.DoesNotContain("DLC Panel", Play.Start(config));
    }

    [Fact]
    public void MenuShowsAgainAfterTheInstalledPacksShrink() {
      SteamApps.installedForTests.UnionWith(ThemePacks);
      Play.Start();
      Play.Click("MenuMain/Logo Panel/BG Button");
      Play.Click("MenuMain/Logo Panel/BG Button");
      SteamApps.installedForTests.Clear();
      Play.Menus.menu.Hide();
      Play.Menus.menu.Show();
      // Two clicks moved the theme index before the packs were removed, and showing the menu again
      // must still draw the default background.
      Assert.Contains("BG Panel/Background", Play.Frames());
    }
  }
}
