// Stand-in for the Unity player: loads the start scene (a root Canvas and the Game object), runs
// frames and takes typed commands, a line each, printing the screen after each: `click PATH`
// (an active, interactable Button under the Canvas), `key NAME` (held for the next frame), or an
// empty line.
using System;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine {
  public static class Player {
    static GameObject _canvas;

    public static void LoadScene() {
      GameObject.all.Clear();
      Application.quitting = false;
      _canvas = new GameObject("Canvas");
      _canvas.AddComponent<Canvas>();
      ((RectTransform)_canvas.transform).sizeDelta = new Vector2(1920, 1080);
      new GameObject("Game").AddComponent<global::Game.Game>();
    }

    public static void Frame() {
      foreach (var go in GameObject.all.ToList().Where(g => g.activeInHierarchy)) {
        foreach (var behaviour in go.GetComponents<MonoBehaviour>()) {
          behaviour.Call("Update");
        }
      }
      Input.down.Clear();
    }

    public static bool Click(string path) {
      var t = _canvas.transform.Find(path);
      var button = t?.GetComponent<Button>();
      if (button == null || !button.interactable || !t.gameObject.activeInHierarchy) return false;
      button.onClick.Invoke();
      return true;
    }

    public static void Key(KeyCode key) { Input.down.Add(key); }

    /// Every active object under the Canvas, a line each: its path, [button] or [grey], its text.
    public static string Screen() {
      var screen = new StringBuilder();
      _canvas.WalkTree(t => {
        var go = t.gameObject;
        if (go == _canvas || !go.activeInHierarchy) return;
        var line = new StringBuilder(go.name);
        for (var p = t.parent; p != _canvas.transform; p = p.parent) line.Insert(0, p.gameObject.name + "/");
        var button = go.GetComponent<Button>();
        if (button != null) line.Append(button.interactable ? " [button]" : " [grey]");
        var text = go.GetComponent<TextMeshProUGUI>();
        if (text != null) line.Append(" \"" + text.text.Replace("\n", "\\n") + "\"" + (text.color != Color.white ? " " + text.color : ""));
        screen.AppendLine(line.ToString());
      });
      return screen.ToString();
    }

    static void Main() {
      LoadScene();
      for (var line = ""; line != null && !Application.quitting; line = Console.ReadLine()) {
        if (line.StartsWith("click ") && !Click(line.Substring(6))) Console.WriteLine("Nothing to click at " + line.Substring(6));
        if (line.StartsWith("key ")) Key(Enum.Parse<KeyCode>(line.Substring(4)));
        Frame();
        Frame();
        if (!Application.quitting) Console.Write(Screen() + "\n");
      }
    }
  }
}
