/*
 * Screens form a stack, and only the top one gets Update each frame. Push runs the new screen's
 * Enter after adding it; Replace runs the old top's Exit before the swap. GSMainMenu shows the
 * main menu, plus a show-floor menu when the settings enable it, and GSGame builds the game HUD.
 */
using System.Collections.Generic;
using Game.UI;
using Game.UI.MainMenu;
using Game.Util;
using UnityEngine;

namespace Game.Screens {
  public abstract class GameScreen {
    public virtual void Enter() { }
    public virtual void Exit() { }
    public virtual void Update() { }
  }

  public class ScreenStack {
    readonly List<GameScreen> _screens = new List<GameScreen>();

    /// <summary>
    /// Throws ArgumentOutOfRangeException on an empty stack, so a screen must be pushed before the
    /// first Update.
    /// </summary>
    public GameScreen Peek() {
      return _screens[_screens.Count - 1];
    }

    public void Push(GameScreen screen) {
      _screens.Add(screen);
      screen.Enter();
    }

    public void Replace(GameScreen screen) {
      // Replace needs a screen to exit, so it fails the same way on an empty stack.
      Peek().Exit();
      _screens.RemoveAt(_screens.Count - 1);
      Push(screen);
    }
  }

  /// <summary>
  /// The main menu, under the demo menu in show-floor builds.
  /// </summary>
  public class GSMainMenu : GameScreen {
    public MainMenuDialog menu = new MainMenuDialog();
    public ShowFloorMainMenuDialog showmenu;

    public override void Enter() {
      menu.Show();
      if (Game.settings.isShowFloorMainMenuEnabled) {
        // A new show-floor dialog is made on every Enter; with the setting off it stays null,
        // which Exit and Update allow for.
        showmenu = new ShowFloorMainMenuDialog();
        showmenu.Show();
      }
    }

    public override void Exit() {
      menu.Hide();
      showmenu?.Hide();
    }

    public override void Update() {
      if (showmenu != null && showmenu.showing && Input.GetKeyDown(KeyCode.Escape)) {
        showmenu.OnCancel();
      }
    }
  }

  /// <summary>
  /// The game is not part of this build: its HUD names the scenario and the day.
  /// </summary>
  public class GSGame : GameScreen {
    readonly string _scenario, _day;

    public GSGame(string scenario, string day) {
      _scenario = scenario;
      _day = day;
    }

    public override void Enter() {
      var hud = UIUtil.MakeUIPrefab(UIPrefab.GameHUD, UIUtil.FindCanvas());
      // A scenario started from scratch with key "a" reads "Scenario a, day 1".
      hud.GetTextMesh("Text").text = "Scenario " + _scenario + ", day " + _day;
    }
  }
}
