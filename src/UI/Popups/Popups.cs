/*
 * Dialogs.AddPopup lists a popup and calls Open, which builds its view under the Canvas and wires
 * its buttons. Close releases the view, destroys it and unlists the popup. ViewPopup loads a view
 * prefab and makes its Close button close it, and most subclasses only choose the prefab.
 * OkCancelPopup wires OK and Cancel instead, and OptionsPopup adds a language switch.
 */
using System;
using Game.Services;
using Game.Services.SaveLoad;
using Game.Util;
using UnityEngine;

namespace Game.UI.Popups {
  /// <summary>
  /// A popup is opened by Game.serv.dialogs.AddPopup, which keeps it until Close.
  /// </summary>
  public abstract class BasePopup {
    protected GameObject _go;

    internal void Open() {
      _go = CreateAndAttachGameObject();
      InitializeGameObject();
    }

    public void Close() {
      // ReleaseGameObject runs before Destroy so subclasses can still reach their objects while
      // releasing.
      ReleaseGameObject();
      UnityEngine.Object.Destroy(_go);
      Game.serv.dialogs.popups.Remove(this);
    }

    protected abstract GameObject CreateAndAttachGameObject();
    protected abstract void InitializeGameObject();
    protected abstract void ReleaseGameObject();
  }

  public class OkCancelPopup : ViewPopup {
    readonly string _message;
    readonly Action _onOk;

    /// <summary>
    /// Private, so an OkCancelPopup is only made through Show, which also opens it.
    /// </summary>
    OkCancelPopup(string message, Action onOk) : base(UIPrefab.OkCancelPopup) {
      _message = message;
      _onOk = onOk;
    }

    public static void Show(string message, Action onOk) {
      Game.serv.dialogs.AddPopup(new OkCancelPopup(message, onOk));
    }

    /// <summary>
    /// Replaces the base setup instead of extending it, so no Close Button is wired; OK and Cancel
    /// both close the popup.
    /// </summary>
    protected override void InitializeGameObject() {
      _go.GetTextMesh("Panel/Message").text = _message;
      // Close runs first, so when the callback runs this popup is already destroyed and out of the
      // list.
      UIUtil.GetButton(_go, "Panel/OK Button").onClick.SetListener(() => { Close(); _onOk(); });
      UIUtil.GetButton(_go, "Panel/Cancel Button").onClick.SetListener(Close);
    }
  }

  /// <summary>
  /// A popup showing its own view, whose Close button closes it.
  /// </summary>
  public class ViewPopup : BasePopup {
    readonly UIPrefab _prefab;

    public ViewPopup(UIPrefab prefab) {
      _prefab = prefab;
    }

    protected override GameObject CreateAndAttachGameObject() {
      return UIUtil.MakeUIPrefab(_prefab, UIUtil.FindCanvas());
    }

    protected override void InitializeGameObject() {
      UIUtil.GetButton(_go, "Panel/Close Button").onClick.SetListener(Close);
    }

    protected override void ReleaseGameObject() {
    }
  }

  public class NewGamePopup : ViewPopup {
    public NewGamePopup() : base(UIPrefab.NewGamePopup) { }
  }

  public class ScenarioPopup : ViewPopup {
    public ScenarioPopup() : base(UIPrefab.ScenarioPopup) { }
  }

  public class TutorialsPopup : ViewPopup {
    public TutorialsPopup() : base(UIPrefab.TutorialsPopup) { }
  }

  public class ModsPopup : ViewPopup {
    public ModsPopup() : base(UIPrefab.ModsPopup) { }
  }

  public class SaveLoadPopup : ViewPopup {
    public readonly LoadSaveOperation operation;

    public SaveLoadPopup(LoadSaveOperation operation) : base(UIPrefab.SaveLoadPopup) {
      this.operation = operation;
    }
  }

  public class OptionsPopup : ViewPopup {
    public OptionsPopup() : base(UIPrefab.OptionsPopup) { }

    protected override void InitializeGameObject() {
      base.InitializeGameObject();
      UIUtil.GetButton(_go, "Panel/Language Button").onClick.SetListener(() => {
        // Cycles through Loc.languages: with en and de, en gives index 1, de wraps to 0, and a
        // language not in the list (IndexOf -1) gives 0.
        int next = (Array.IndexOf(Loc.languages, Game.serv.loc.language) + 1) % Loc.languages.Length;
        Game.serv.loc.SetLanguage(Loc.languages[next]);
      });
    }
  }
}
