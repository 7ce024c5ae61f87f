/*
 * Builds the alternate main menu for the show-floor demo. It loads its prefab, wires the tutorial,
 * sandbox and two fixed scenario buttons to popups, and fills the version line with a demo
 * disclaimer. Each click is deferred a frame before its popup opens, and all four buttons are
 * hidden once the build has expired. The scenario buttons pass a key that the scenario popup looks
 * up in its own table of demo levels, so the two must agree.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Services;
using Game.UI.Popups;
using Game.Services.SaveLoad;
using Game.Util;

namespace Game.UI.MainMenu {
  public class ShowFloorMainMenuDialog : BaseDialog {

    public ShowFloorMainMenuDialog() : base(allowNesting : true) {
    }

    protected override GameObject CreateGameObject() {
      return UIUtil.MakeUIPrefab(UIPrefab.MenuShowFloor, UIUtil.FindCanvas());
    }

    /// <summary>
    /// Finds the button by its path under the prefab root. Enabled shows or hides the whole button
    /// object, while interactable false keeps it visible but greys its label.
    /// </summary>
    void InitializeButton(string name, System.Action listener, bool enabled = true, bool interactable = true) {
      var b = UIUtil.GetButton(_go, name);

      // clear the button since this may be called multiple times with no destroy/create in between
      b.onClick.RemoveAllListeners();
      b.onClick.AddListener(()=>TimerUtil.RunNextFrame(listener));

      b.gameObject.SetActive(enabled);
      b.interactable = interactable;
      b.gameObject.GetTextMesh("Text").color = !interactable ? Color.gray : Color.white;
    }

    protected override void InitializeGameObject() {
      bool expired = Game.settings.isExpired;

      InitializeButton("Menu Panel/Buttons/Tutorials", () => Game.serv.dialogs.AddPopup(new TutorialsPopup()), !expired);
      InitializeButton("Menu Panel/Buttons/Sandbox", () => Game.serv.dialogs.AddPopup(new NewGamePopup()), !expired);

      // The scenario value must be a key in the scenario popup's level table; an unknown key makes
      // that popup log an error and stay blank.
      InitializeButton("Other Panel/Buttons/Easy Scenario", () => Game.serv.dialogs.AddPopup(new ShowFloorScenarioPopup(new ShowFloorScenarioPopup.Config {
        scenario = "scenario-1",
        name = "Merchandise Mart",
        desc = "When it opened in 1930, the Merchandise Mart in Chicago was the largest building in the world. While it's not extremely tall, it sits on a massive lot that covers nearly two entire city blocks. It's so massive that it has its own subway station and postal code. Your challenge is to duplicate that achievement."
      })), !expired);

      InitializeButton("Other Panel/Buttons/Hard Scenario", () => Game.serv.dialogs.AddPopup(new ShowFloorScenarioPopup(new ShowFloorScenarioPopup.Config {
        scenario = "scenario-18",
        name = "Las Vegas",
        desc = "The Tourist Commission would like you to build a resort to rival all others, the last word in mega-resorts. Have shows, casinos, stores, restaurants and luxury accommodations all assembled together in one amazing resort and the bookings (and hotel taxes) should pour in!"
      })), !expired);

      RefreshVersionString();
    }

    protected override void ReleaseGameObject() {
    }

    internal void OnCancel() {
      // Only the OK branch hides this dialog; cancelling leaves it open.
      OkCancelPopup.Show("Are you sure you want to return to the main menu?\n\nYou can bring back this menu later, by choosing 'Return to Demo Menu' later from the main menu.",
        onOk: () => this.Hide()
      );
    }

    /// <summary>
    /// Release builds get no disclaimer. Other builds get a bold demo notice, plus the expiry date
    /// (in red once expired) and a trailing newline so the version text starts on its own line.
    /// </summary>
    void RefreshVersionString() {
      string disclaimer = string.Empty;
      if (!Game.settings.isRelease) {
        disclaimer = "<b>DEMO BUILD. Confidential. Do not distribute.</b>";
        if (Game.settings.expiration != null) {
          var date = Game.settings.expiration.Value.ToShortDateString();
          if (Game.settings.isExpired) {
            disclaimer += " <b><color=#ff0000>This build expired on: " + date + "</color></b>";
          } else {
            disclaimer += " <b>Build expires on: " + date + "</b>";
          }
        }
        disclaimer += "\n";
      }

      string versionString = Loc.Get("startmenu.epilogue", "ver", Game.settings.GetVersionString(), "build", Game.settings.build);

      _go.GetTextMesh("Version Panel/Version").text = disclaimer + versionString;
    }

  }
}
