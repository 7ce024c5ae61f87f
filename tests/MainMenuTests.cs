/*
 * Drives the game through Play and checks the text screens it yields, in Player.Screen's line
 * format. Each line holds a path under the Canvas, [button] or [grey], then quoted text and any
 * non-white color. Some tests change Game.settings or the data folder between starts to reach
 * expiry, modding, saves and the first-session tutorial.
 */
using System;
using System.IO;
using Game.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests {
  public class MainMenuTests {
    [Fact]
    public void StartShowsTheMenusWithTheirVersionText() {
      var screen = Play.Start();
      // The version text's newline shows as a literal backslash-n because Player.Screen escapes
      // it.
      Assert.Contains("MenuMain/Version Panel/Version \"<b>TEST BUILD. Do not distribute.</b>\\nVersion 0.9.1, build 1207\"", screen);
      Assert.Contains("MenuShowFloor/Version Panel/Version \"<b>DEMO BUILD. Confidential. Do not distribute.</b>\\nVersion", screen);
    }

    [Theory]
    [InlineData("MenuMain/Menu Panel/Buttons/Start", "NewGamePopup")]
    [InlineData("MenuMain/Menu Panel/Buttons/Scenarios", "ScenarioPopup")]
    [InlineData("MenuMain/Other Panel/Buttons/Tutorial", "TutorialsPopup")]
    [InlineData("MenuMain/Other Panel/Buttons/Mods", "ModsPopup")]
    [InlineData("MenuMain/Other Panel/Buttons/Options", "OptionsPopup")]
    [InlineData("MenuShowFloor/Menu Panel/Buttons/Tutorials", "TutorialsPopup")]
    [InlineData("MenuShowFloor/Menu Panel/Buttons/Sandbox", "NewGamePopup")]
    [InlineData("MenuShowFloor/Other Panel/Buttons/Hard Scenario", "ShowFloorScenarioPopup")]
    public void ButtonOpensItsPopupAndCloseClosesIt(string button, string popup) {
      Play.Start();
      // Each click must show the popup's title, and its Close Button must leave no line naming the
      // popup.
      Assert.Contains(popup + "/Panel/Title", Play.Click(button));
      Assert.DoesNotContain(popup, Play.Click(popup + "/Panel/Close Button"));
    }

    [Fact]
    public void ModsIsHiddenWhenModdingIsOff() {
      Play.Start();
      Game.settings.isModdingEnabled = false;
      Assert.DoesNotContain("Buttons/Mods", Play.Restart());
    }

    [Fact]
    public void LoadIsGreyWithoutSavesAndOpensOnceASaveExists() {
      string config = Play.NewFolder();
      Assert.Contains("Buttons/Load [grey]", Play.Start(config));
      // Player.Click returns false for a button that is not interactable, so nothing opens.
      Assert.False(Player.Click("MenuMain/Menu Panel/Buttons/Load"));

      // Any file in the saves folder counts as a save, even an empty one.
      Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "saves"));
      File.WriteAllText(Path.Combine(Application.persistentDataPath, "saves", "city"), "");
      Play.Start(config);
      Assert.Contains("SaveLoadPopup/Panel/Title \"Load Game\"", Play.Click("MenuMain/Menu Panel/Buttons/Load"));
    }

    [Fact]
    public void QuitStopsTheGame() {
      Play.Start();
      Play.Click("MenuMain/Other Panel/Buttons/Quit");
      Assert.True(Application.quitting);
    }

    [Fact]
    public void TutorialPulsesOnlyInTheFirstSession() {
      // A white text gets no color after its quote. So plain matches only while the Tutorial label
      // reads Tutorial in white, which the test expects in a folder's second session and not its
      // first.
      string config = Play.NewFolder(), plain = "Tutorial/Text \"Tutorial\"" + Environment.NewLine;
      var shown = typeof(MainMenuPulseButton).GetProperty("wasShownThisSession");
      // The shown flag is static and outlives a restart, so it is cleared by reflection before
      // each start.
      shown.SetValue(null, false);
      Assert.DoesNotContain(plain, Play.Start(config));
      shown.SetValue(null, false);
      Assert.Contains(plain, Play.Start(config));
    }

    [Fact]
    public void ExpiryHidesAllButQuitAndShowsTheDate() {
      Play.Start();
      Game.settings.expiration = DateTime.Today.AddDays(-1);
      var screen = Play.Restart();
      Assert.Contains("This build expired on: ", screen);
      Assert.Contains("Buttons/Quit [button]", screen);
      // Split gives one piece more than the matches, so 3 means exactly two lines with Buttons/ in
      // the path, one of them the Quit button.
      Assert.Equal(3, screen.Split("Buttons/").Length);

      Game.settings.expiration = DateTime.Today;
      screen = Play.Restart();
      Assert.Contains("Build expires on: ", screen);
      // On its expiry day the build is not yet expired, and the screen must hold 24 Buttons/
      // matches, 25 pieces.
      Assert.Equal(25, screen.Split("Buttons/").Length);
    }

    [Fact]
    public void LanguageRebuildsTheVersionTextUntilTheMenuHides() {
      Play.Start();
      Play.Click("MenuMain/Other Panel/Buttons/Options");
      Assert.Contains("Build-Nummer 1207\"", Play.Click("OptionsPopup/Panel/Language Button"));
      Play.Menus.menu.Hide();
      // Hiding the menu must remove every listener it added, and no other listener may remain.
      Assert.Empty(Game.serv.loc.OnLanguageChanged);
    }

    [Fact]
    public void LinksOpenTheirAddressesAndStatsAreAskedFor() {
      Assert.Contains("Steam: current stats requested", Play.Output(() => Play.Start()));
      var output = Play.Output(() => {
        foreach (var link in new[] { "MideTra Button", "Obvono Button", "Social/Facebook", "Social/Twitter", "Social/Email" }) {
          Play.Click("MenuMain/Version Panel/" + link);
        }
      });
      // One OpenURL line per click, in the array's order, so both the order and each button's
      // address matter.
      Assert.Equal("OpenURL: http://www.developer.example\nOpenURL: http://www.publisher.example\nOpenURL: https://www.facebook.com/examplestudio\nOpenURL: http://www.twitter.com/examplestudio\nOpenURL: http://www.developer.example/secretproject/\n", output);
    }
  }
}
