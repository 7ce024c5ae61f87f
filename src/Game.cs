/*
 * Starts the game and drives it each frame. Game.Awake reads the build settings, builds the shared
 * services and pushes the main menu screen. Game.Update runs the queued timer actions, then the
 * top screen's Update. Settings turns the settings text into typed fields that code reads through
 * the static Game.settings.
 */
using System;
using System.Globalization;
using Game.Screens;
using Game.Util;
using UnityEngine;

namespace Game {
  /// <summary>
  /// The start component: it loads the settings, creates the services and shows the main menu.
  /// </summary>
  public class Game : MonoBehaviour {
    public static Game instance;
    public static Settings settings;
    public static Services.Services serv;

    void Awake() {
      instance = this;
      // Settings come before the services and the menu because Mods and GSMainMenu.Enter read
      // Game.settings. serv is assigned before Push because the menu reaches the services through
      // Game.serv.
      settings = new Settings(Resources.Load<TextAsset>("settings").text);
      serv = new Services.Services();
      serv.screens.Push(new GSMainMenu());
    }

    void Update() {
      TimerUtil.Update();
      serv.screens.Peek().Update();
    }

    public void Stop() {
      Application.Quit();
    }
  }

  /// <summary>
  /// Build settings, read from the key = value file Resources/settings.
  /// </summary>
  public class Settings {
    public string version, build;
    public bool isRelease, isShowFloorMainMenuEnabled, isModdingEnabled;
    public DateTime? expiration;

    public Settings(string text) {
      var values = text.ParseKeyValues();
      version = values["version"];
      build = values["build"];
      isRelease = values["release"] == "true";
      isShowFloorMainMenuEnabled = values["showFloorMainMenu"] == "true";
      isModdingEnabled = values["modding"] == "true";
      if (values.ContainsKey("expiration")) {
        expiration = DateTime.Parse(values["expiration"], CultureInfo.InvariantCulture);
      }
    }

    /// <summary>
    /// The expiry day itself still counts as valid: an expiration of today is not before
    /// DateTime.Today, so only yesterday or earlier has expired.
    /// </summary>
    public bool isExpired {
      get { return expiration != null && expiration.Value < DateTime.Today; }
    }

    public string GetVersionString() {
      return version;
    }
  }

  public static class GamePreferences {
    public enum MenuTheme { Default, Preorder, EP1 }
  }
}
