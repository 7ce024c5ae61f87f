/*
 * Drives the regular main menu: it wires the menu buttons to popups, adds external link buttons,
 * lays out rotating background themes, and fills a version line and an optional store panel for a
 * pack that is not installed. MenuBackgroundUtil keeps the theme list and index in static state,
 * so its Initialize must run before ShowBackgroundImage or the label builder; the dialog calls it
 * during its own setup. MainMenuPulseButton makes the tutorial button's text pulse on a first
 * session, at most once per run. The version text is rebuilt when the language changes or a
 * notification is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Services;
using Game.Services.Filesystem;
using Game.Services.Platform;
using Game.Services.SaveLoad;
using Game.UI.Popups;
using Game.Util;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI {
  public class MainMenuDialog : BaseDialog {
    public MainMenuDialog() : base(allowNesting : true) {
    }

    private string _notification = string.Empty;

    /// <summary>
    /// Setting this rewrites the version text at once; a non-empty value is shown on its own line
    /// below the version.
    /// </summary>
    public string Notification {
      get { return _notification; }
      set {
        _notification = value;
        RefreshVersionString();
      }
    }

    protected override GameObject CreateGameObject() {
      return UIUtil.MakeUIPrefab(UIPrefab.MenuMain, UIUtil.FindCanvas());
    }

    void InitializeButton(string name, Action listener, bool enabled = true, bool interactable = true) {
      var b = UIUtil.GetButton(_go, name);

      // clear the button since this may be called multiple times with no destroy/create in between
      b.onClick.RemoveAllListeners();
      b.onClick.AddListener(() => TimerUtil.RunNextFrame(listener));

      b.gameObject.SetActive(enabled);
      b.interactable = interactable;
      b.gameObject.GetTextMesh("Text").color = !interactable ? Color.gray : Color.white;
    }

    protected override void InitializeGameObject() {
      bool expired = Game.settings.isExpired;

      // Registered here and removed in ReleaseGameObject, so the handler does not outlive the
      // released object.
      Game.serv.loc.OnLanguageChanged.Add(OnLanguageChanged);

      InitializeButton("Menu Panel/Buttons/Start", () => Game.serv.dialogs.AddPopup(new NewGamePopup()), !expired);
      // When no save files exist, Load stays visible but greyed.
      InitializeButton("Menu Panel/Buttons/Load", () => Game.serv.dialogs.AddPopup(new SaveLoadPopup(LoadSaveOperation.Load)), !expired, Game.serv.saveload.GetSaveFiles().Count > 0);
      InitializeButton("Menu Panel/Buttons/Scenarios", () => Game.serv.dialogs.AddPopup(new ScenarioPopup()), !expired);

      // Shown only when the show-floor menu is enabled in settings. Clicking asks the current
      // screen to display its show-floor menu.
      InitializeButton("Menu Panel/Buttons/ShowFloor", SwitchToShowFloorMainMenu, !expired && Game.settings.isShowFloorMainMenuEnabled);

      InitializeButton("Other Panel/Buttons/Tutorial", () => Game.serv.dialogs.AddPopup(new TutorialsPopup()), !expired);
      InitializeButton("Other Panel/Buttons/Mods", () => Game.serv.dialogs.AddPopup(new ModsPopup()), !expired && Game.serv.mods.IsModdingEnabled);
      InitializeButton("Other Panel/Buttons/Options", () => Game.serv.dialogs.AddPopup(new OptionsPopup()), !expired);
      InitializeButton("Other Panel/Buttons/Quit", Game.instance.Stop);

      // Added only on the first save session; the component itself decides whether to pulse.
      if (Game.serv.saveload.isFirstSession) {
        var tut = UIUtil.GetChild(_go, "Other Panel/Buttons/Tutorial");
        tut.AddComponent<MainMenuPulseButton>().Show();
      }

      UIUtil.GetButton(_go, "Version Panel/MideTra Button").onClick.SetListener(() => Application.OpenURL("http://www.developer.example"));
      UIUtil.GetButton(_go, "Version Panel/Obvono Button").onClick.SetListener(() => Application.OpenURL("http://www.publisher.example"));

      UIUtil.GetButton(_go, "Version Panel/Social/Facebook").onClick.SetListener(() => Application.OpenURL("https://www.facebook.com/examplestudio"));
      UIUtil.GetButton(_go, "Version Panel/Social/Twitter").onClick.SetListener(() => Application.OpenURL("http://www.twitter.com/examplestudio"));
      UIUtil.GetButton(_go, "Version Panel/Social/Email").onClick.SetListener(() => Application.OpenURL("http://www.developer.example/secretproject/"));

      MenuBackgroundUtil.Initialize();
      MenuBackgroundUtil.ShowBackgroundImage(_go.GetChild("BG Panel"));
      MenuBackgroundUtil.ShowBackgroundImage(_go.GetChild("Logo Panel/Logos"));

      var bgButton = UIUtil.GetButton(_go, "Logo Panel/BG Button");
      // The rotate button appears only when more than one theme exists, since rotating a single
      // theme would change nothing.
      bgButton.gameObject.SetActive(MenuBackgroundUtil.HasMultipleBackgrounds);
      bgButton.onClick.SetListener(SwitchToNextBG);

      UIUtil.GetButtonTextMesh(bgButton).text = MenuBackgroundUtil.MakeImageRotatorTextLabel();

      RefreshVersionString();
      RefreshDLCPanel();

      Game.serv.achievements.OnMainMenuShowing();
    }

    protected override void ReleaseGameObject() {
      Game.serv.loc.OnLanguageChanged.Remove(OnLanguageChanged);
    }

    void SwitchToShowFloorMainMenu() {
      // Does nothing unless the top screen is the main menu screen and it holds a show-floor menu.
      var gs = Game.serv.screens.Peek() as global::Game.Screens.GSMainMenu;
      if (gs != null && gs.showmenu != null) {
        gs.showmenu.Show();
      }
    }
      
    /// <summary>
    /// The choice is not random but fixed per session: the session number modulo the count of packs
    /// not installed. For example, with both packs missing and session 5, index 5 % 2 = 1 selects
    /// CP1. With none missing, it returns None.
    /// </summary>
    PackID GetRandomNotInstalledDLC() {
      var allDLCs = new List<PackID>() {
        PackID.EP1,
        PackID.CP1,
      };

      var dlcs = allDLCs.Where(p => !Game.serv.platform.handler.IsPackInstalled(p)).ToList();
      switch (dlcs.Count) {
        case 0: return PackID.None;
        case 1: return dlcs[0];
        default:
          int idx = Game.serv.saveload.sessionNumber % dlcs.Count;
          return dlcs[idx];
      }
    }

    void RefreshDLCPanel() {
      var pack = GetRandomNotInstalledDLC();
      // The label is the pack's enum name upper-cased, and it must match a child name under the
      // panel's Button so only that pack's art shows. None hides the panel.
      string label = (pack != PackID.None) ? Enum.GetName(typeof(PackID), pack).ToUpperInvariant() : null;

      GameObject panel = _go.GetChild("Version Panel/DLC Panel");
      if (label == null) {
        panel.SetActive(false);
      } else {
        panel.SetActive(true);
        panel.GetChild("Button").ShowOnlyNamedChild(label);
        panel.GetButton("Button").onClick.SetListener(OnDLCPanelClick);
      }
    }

    void OnDLCPanelClick() {
      // Recomputed rather than stored; it matches the panel shown as long as the session number
      // and installed packs have not changed.
      PackID pack = GetRandomNotInstalledDLC();

      Game.serv.stats.Log(GALogging: true, islandGATags: new string[]{"dialog", "mainmenu-dlc", pack.ToString().ToLowerInvariant()});

      // Any other pack, including None, falls back to the main app id.
      uint appid = 
        (pack == PackID.EP1) ? PlatformSteamUtils.STEAM_EP1_PACK :
        (pack == PackID.CP1) ? PlatformSteamUtils.STEAM_CP1_PACK :
        (pack == PackID.CP2) ? PlatformSteamUtils.STEAM_CP2_PACK :
        (pack == PackID.CP3) ? PlatformSteamUtils.STEAM_CP3_PACK :
        PlatformSteamUtils.STEAM_APPID;
      SteamFriends.ActivateGameOverlayToWebPage(PlatformSteamUtils.MakeOverlayLinkForStore(appid));
    }

    /// <summary>
    /// Advances the shared index, then redraws both image containers and the dot label so all three
    /// stay in step.
    /// </summary>
    void SwitchToNextBG() {
      MenuBackgroundUtil.SwitchToNextBackgroundImage();
      MenuBackgroundUtil.ShowBackgroundImage(_go.GetChild("BG Panel"));
      MenuBackgroundUtil.ShowBackgroundImage(_go.GetChild("Logo Panel/Logos"));

      var bgButton = UIUtil.GetButton(_go, "Logo Panel/BG Button");
      UIUtil.GetButtonTextMesh(bgButton).text = MenuBackgroundUtil.MakeImageRotatorTextLabel();
    }

    /// <summary>
    /// Non-release builds prefix a bold test notice and, if an expiry is set, the expiry date,
    /// shown in red once expired. The notification follows the localized version text.
    /// </summary>
    void RefreshVersionString() {
      string disclaimer = string.Empty;
      if (!Game.settings.isRelease) {
          disclaimer = "<b>TEST BUILD. Do not distribute.</b>\n";
          if (Game.settings.expiration != null) {
            var date = Game.settings.expiration.Value.ToShortDateString();
            if (Game.settings.isExpired) {
              disclaimer += "<b><color=#ff0000>This build expired on: " + date + "</color></b> ";
            } else {
              disclaimer += "<b>Build expires on: " + date + "</b> ";
            }
          }
      }

      string versionString = Loc.Get("startmenu.epilogue", "ver", Game.settings.GetVersionString(), "build", Game.settings.build);
      string notification = (!string.IsNullOrEmpty(_notification)) ? "\n" + _notification : string.Empty;

      _go.GetTextMesh("Version Panel/Version").text = disclaimer + versionString + notification;
    }

    internal void OnLanguageChanged() {
      RefreshVersionString();
    }
  }

  internal class MainMenuPulseButton : MonoBehaviour {
    public bool showing { get; private set; }
    public static bool wasShownThisSession { get; private set; }

    public Color colorDefault = Color.white;
    public Color colorHighlight = BaseDialog.NewButtonColor;

    /// <summary>
    /// The flag is static, so only the first Show in a run starts pulsing; later instances stay
    /// still.
    /// </summary>
    public void Show() {
      showing = !wasShownThisSession;
      wasShownThisSession = true;
    }

    /// <summary>
    /// Stops the pulse and puts the text back to the default color, which Update no longer
    /// overrides.
    /// </summary>
    public void Hide() {
      showing = false;
      SetTextColor(colorDefault);
    }

    void Update() {
      if(!showing) {
        return;
      }

      // Squaring the sine keeps the blend weight in 0..1 and gives one full fade in and out every
      // π seconds of real time, unaffected by time scale.
      float p = (float)Math.Sin(Time.realtimeSinceStartup);
      p = p*p;

      var color = Color.Lerp(colorDefault, colorHighlight, p);
      SetTextColor(color);
    }

    void SetTextColor(Color c) {
      gameObject.WalkChildren(tr => {
        var text = tr.GetComponent<TextMeshProUGUI>();
        if(text != null) {
          text.color = c;
        }
      });
    }
  }

  public static class MenuBackgroundUtil {
    /// <summary>
    /// Static and shared by every menu instance. Default is always present, so the list is never
    /// empty and the modulo operations never divide by zero.
    /// </summary>
    public static List<GamePreferences.MenuTheme> menuthemes = new List<GamePreferences.MenuTheme>() { GamePreferences.MenuTheme.Default };
    public static int currentIndex = 0;

    public static bool HasMultipleBackgrounds {
      get { return menuthemes.Count > 1; }
    }

    public static void Initialize() {
      menuthemes = new List<GamePreferences.MenuTheme> { GamePreferences.MenuTheme.Default };

      foreach (var p in Game.serv.platform.FindAllInstalledPacks()) {
        switch (p) {
          case PackID.Preorder: menuthemes.Add(GamePreferences.MenuTheme.Preorder); break;
          case PackID.EP1: menuthemes.Add(GamePreferences.MenuTheme.EP1); break;
        }
      }

      // Reversing moves Default to the end, so index 0 shows a pack theme whenever one is
      // installed.
      menuthemes.ReverseInPlace();
      // currentIndex survives the rebuild; wrapping it keeps it inside a list that has shrunk.
      currentIndex %= menuthemes.Count;
    }

    public static string ImageNameForTheme(GamePreferences.MenuTheme theme) {
      switch (theme) {
        case GamePreferences.MenuTheme.Default: return "Background";
        case GamePreferences.MenuTheme.Preorder: return "Preorder";
        case GamePreferences.MenuTheme.EP1: return "Vegas";
        default:
          Logger.Warning("Unexpected theme id: " + theme);
          return "Background";
      }
    }

    public static void ShowBackgroundImage(GameObject container) {
      // Initialize keeps currentIndex inside the theme list.
      var theme = menuthemes[currentIndex];
      string name = ImageNameForTheme(theme);

      container.ShowOnlyNamedChild(name);
    }

    public static void SwitchToNextBackgroundImage() {
      currentIndex = (currentIndex + 1) % menuthemes.Count;
    }

    public static string MakeImageRotatorTextLabel() {
      var indices = Enumerable.Range(0, menuthemes.Count);
      // One sprite tag per theme, with a different sprite at the current index, joined by three
      // spaces.
      string[] texts = indices.Select(i => (i == currentIndex) ? "<sprite=149>" : "<sprite=148>").ToArray();
      return string.Join("   ", texts);
    }
  }
}
