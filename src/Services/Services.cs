/*
 * Services holds one instance of each game service, built by field initializers in declaration
 * order when Game.Awake creates it. Loc loads the first language and SaveLoadService raises the
 * session number before the screen stack exists, and the stack starts empty. The other classes are
 * small services reached through Game.serv.
 */
using System.Collections.Generic;
using Game.Screens;
using Game.Services.Platform;
using Game.Services.SaveLoad;
using Game.UI.Popups;
using Game.Util;
using Steamworks;
using UnityEngine;

namespace Game.Services {
  public class Services {
    public Dialogs dialogs = new Dialogs();
    public Loc loc = new Loc();
    public SaveLoadService saveload = new SaveLoadService();
    public Scenarios scenarios = new Scenarios();
    public Mods mods = new Mods();
    public PlatformService platform = new PlatformService();
    public Achievements achievements = new Achievements();
    public Stats stats = new Stats();
    public ScreenStack screens = new ScreenStack();
  }

  public class Dialogs {
    internal readonly List<BasePopup> popups = new List<BasePopup>();

    public void AddPopup(BasePopup popup) {
      // The popup is listed before Open runs, so Close can unlist it even from inside its own
      // setup.
      popups.Add(popup);
      popup.Open();
    }
  }

  public class Mods {
    public bool IsModdingEnabled {
      // Read on every call, so a change to Game.settings after start shows the next time it is
      // asked.
      get { return Game.settings.isModdingEnabled; }
    }
  }

  public class Achievements {
    public void OnMainMenuShowing() {
      SteamUserStats.RequestCurrentStats();
    }
  }

  /// <summary>
  /// The analytics server is not part of this build: events go to the game log.
  /// </summary>
  public class Stats {
    public void Log(bool GALogging, string[] islandGATags) {
      if (GALogging) {
        // Tags are joined with spaces: ["a", "b"] logs "stats: a b".
        Logger.Info("stats: " + string.Join(" ", islandGATags));
      }
    }
  }

  /// <summary>
  /// A demo save is a key = value file holding its scenario key and day.
  /// </summary>
  public class Scenarios {
    public void StartScenarioFromScratch(string scenario) {
      StartGame(scenario, "1");
    }

    public void LoadDemoScenario(string path) {
      var save = Resources.Load<TextAsset>(path).text.ParseKeyValues();
      // The save must hold both keys; a missing one throws KeyNotFoundException.
      StartGame(save["scenario"], save["day"]);
    }

    void StartGame(string scenario, string day) {
      Game.serv.screens.Replace(new GSGame(scenario, day));
    }
  }
}
