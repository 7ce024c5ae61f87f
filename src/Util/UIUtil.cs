/*
 * Helpers that build views from Resources/UI and find parts of them by slash-separated paths under
 * a GameObject.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Util {
  /// <summary>
  /// The views in Resources/UI.
  /// </summary>
  public enum UIPrefab {
    MenuMain, MenuShowFloor, ShowFloorScenarioPopup, OkCancelPopup, NewGamePopup, SaveLoadPopup,
    ScenarioPopup, TutorialsPopup, ModsPopup, OptionsPopup, GameHUD
  }

  public static class UIUtil {
    public static GameObject MakeUIPrefab(UIPrefab prefab, GameObject parent) {
      // The path is the enum member's name, so UIPrefab.GameHUD loads "UI/GameHUD"; the view is
      // attached with worldPositionStays false, keeping its local layout.
      var go = Resources.Load<GameObject>("UI/" + prefab);
      go.transform.SetParent(parent.transform, false);
      return go;
    }

    public static GameObject FindCanvas() {
      return GameObject.Find("Canvas");
    }

    public static GameObject GetChild(this GameObject go, string path) {
      // A path with no match makes Find return null, so this throws NullReferenceException rather
      // than returning null.
      return go.transform.Find(path).gameObject;
    }

    public static Button GetButton(this GameObject go, string path) {
      return go.GetChild(path).GetComponent<Button>();
    }

    public static TextMeshProUGUI GetTextMesh(this GameObject go, string path) {
      return go.GetChild(path).GetComponent<TextMeshProUGUI>();
    }

    public static TextMeshProUGUI GetButtonTextMesh(Button button) {
      return button.gameObject.GetTextMesh("Text");
    }

    public static void ShowOnlyNamedChild(this GameObject go, string name) {
      for (int i = 0; i < go.transform.childCount; i++) {
        var child = go.transform.GetChild(i).gameObject;
        // Only direct children are touched; when none has the name, all of them end up inactive.
        child.SetActive(child.name == name);
      }
    }

    /// <summary>
    /// Depth first, each child before its own children, and go itself is left out: for A with
    /// children B (holding C) and D, the action sees B, C, D.
    /// </summary>
    public static void WalkChildren(this GameObject go, Action<Transform> action) {
      for (int i = 0; i < go.transform.childCount; i++) {
        var child = go.transform.GetChild(i);
        action(child);
        child.gameObject.WalkChildren(action);
      }
    }

    public static void SetListener(this UnityEvent ev, UnityAction listener) {
      ev.RemoveAllListeners();
      ev.AddListener(listener);
    }
  }
}
