/*
 * Exercises the show-floor demo menu: leaving it through a confirm popup, turning it off in
 * settings, starting scenarios from it, and a scenario popup built for an unknown scenario.
 */
using Game.UI.MainMenu;
using UnityEngine;
using Xunit;

namespace Game.Tests {
  public class ShowFloorTests {
    [Fact]
    public void EscapeAsksFirstThenOkHidesTheDemoMenuAndShowFloorBringsItBack() {
      Play.Start();
      Player.Key(KeyCode.Escape);
      Assert.Contains("OkCancelPopup/Panel/Message \"Are you sure", Play.Frames());
      // Cancel closes the popup and leaves the demo menu showing.
      Assert.Contains("MenuShowFloor/", Play.Click("OkCancelPopup/Panel/Cancel Button"));

      Player.Key(KeyCode.Escape);
      Play.Frames();
      Assert.DoesNotContain("MenuShowFloor/", Play.Click("OkCancelPopup/Panel/OK Button"));
      Assert.Contains("MenuShowFloor/", Play.Click("MenuMain/Menu Panel/Buttons/ShowFloor"));
    }

    [Fact]
    public void WithShowFloorOffTheDemoMenuAndItsButtonAreGone() {
      Play.Start();
      Game.settings.isShowFloorMainMenuEnabled = false;
      // Restart swaps in a new main menu, so the changed setting is read again.
      var screen = Play.Restart();
      Assert.DoesNotContain("ShowFloor", screen);
      Assert.Contains("Buttons/Start [button]", screen);
    }

    /// <summary>
    /// Each row gives the menu button, the popup choice, the expected popup title, and the scenario
    /// and day shown in the HUD.
    /// </summary>
    [Theory]
    [InlineData("Easy Scenario", "New", "Merchandise Mart", "scenario-1, day 1")]
    [InlineData("Easy Scenario", "Stage 2", "Merchandise Mart", "scenario-1, day 90")]
    [InlineData("Hard Scenario", "Stage 1", "Las Vegas", "scenario-18, day 30")]
    public void ScenarioChoiceStartsTheGame(string button, string choice, string name, string hud) {
      Play.Start();
      var screen = Play.Click("MenuShowFloor/Other Panel/Buttons/" + button);
      Assert.Contains("ShowFloorScenarioPopup/Panel/Title \"" + name + "\"", screen);
      screen = Play.Click("ShowFloorScenarioPopup/Panel/Choices/" + choice + "/Button");
      // Equal rather than Contains: after a choice, the screen holds only the HUD and its text.
      Assert.Equal("GameHUD\nGameHUD/Text \"Scenario " + hud + "\"\n", screen);
    }

    [Fact]
    public void UnknownScenarioLogsTheErrorAndWiresNoButton() {
      Play.Start();
      var popup = new ShowFloorScenarioPopup(new ShowFloorScenarioPopup.Config { scenario = "scenario-2", name = "Harbor" });
      Assert.Contains("Error: Invalid demo levels definition for Harbor", Play.Output(() => Game.serv.dialogs.AddPopup(popup)));
      // The Close click succeeds, yet the popup stays on screen with an empty title.
      Assert.Contains("ShowFloorScenarioPopup/Panel/Title \"\"", Play.Click("ShowFloorScenarioPopup/Panel/Close Button"));
    }
  }
}
