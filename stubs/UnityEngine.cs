// Stand-in for the Unity engine (UnityEngine): the members the game calls. The scene is one flat
// list of objects; every GameObject carries a RectTransform.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public string name;

    /// <summary>
    /// Unity defers destruction to the end of the frame and accepts components too; this stub casts
    /// to GameObject, then at once detaches it and drops its whole subtree from the scene list.
    /// </summary>
    public static void Destroy(Object obj) {
      var go = (GameObject)obj;
      go.transform.SetParent(null);
      go.WalkTree(t => GameObject.all.Remove(t.gameObject));
    }
  }

  public class GameObject : Object {
    internal static List<GameObject> all = new List<GameObject>();
    readonly List<Component> _components = new List<Component>();
    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; }

    public GameObject(string name) {
      this.name = name;
      activeSelf = true;
      // Unity gives a plain GameObject a Transform; here every object gets a RectTransform.
      transform = AddComponent<RectTransform>();
      all.Add(this);
    }

    public bool activeInHierarchy {
      get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value) { activeSelf = value; }

    public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }
    internal IEnumerable<T> GetComponents<T>() { return _components.OfType<T>(); }

    public T AddComponent<T>() where T : Component, new() {
      var c = new T { gameObject = this };
      _components.Add(c);
      (c as MonoBehaviour)?.Call("Awake");
      return c;
    }

    public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

    internal void WalkTree(Action<Transform> action) {
      action(transform);
      foreach (var child in transform.children.ToList()) {
        child.gameObject.WalkTree(action);
      }
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
  }

  public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    public Transform parent { get; private set; }
    public int childCount { get { return children.Count; } }

    /// <summary>
    /// worldPositionStays is ignored here; in Unity, true adjusts the local position to keep the
    /// world position.
    /// </summary>
    public void SetParent(Transform parent, bool worldPositionStays = true) {
      this.parent?.children.Remove(this);
      this.parent = parent;
      parent?.children.Add(this);
    }

    public Transform GetChild(int index) { return children[index]; }

    public Transform Find(string path) {
      Transform t = this;
      foreach (var name in path.Split('/')) {
        t = t?.children.FirstOrDefault(c => c.gameObject.name == name);
      }
      return t;
    }
  }

  public class RectTransform : Transform {
    public Vector2 anchoredPosition, sizeDelta, pivot = new Vector2(0.5f, 0.5f);
    public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
  }

  /// Awake runs on AddComponent and Update each frame, called by name.
  public class MonoBehaviour : Component {
    internal void Call(string method) {
      GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
  }

  public class Canvas : Component { }
  public class Camera { }
  public interface ICanvasRaycastFilter {
    bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
  }

  public record struct Vector2(float x, float y) {
    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
  }

  public record struct Rect(float x, float y, float width, float height) {
    public float xMax { get { return x + width; } }
    public float yMin { get { return y; } }
  }

  public record struct Color(float r, float g, float b, float a = 1f) {
    public static readonly Color white = new Color(1f, 1f, 1f), gray = new Color(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Unlike Unity's Color.Lerp, t is not clamped to 0..1 here.
    /// </summary>
    public static Color Lerp(Color a, Color b, float t) {
      return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
  }

  public static class Application {
    internal static bool quitting;

    /// As Unity on Linux: ~/.config/unity3d/<company>/<product>.
    public static string persistentDataPath {
      get {
        var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        if (string.IsNullOrEmpty(config)) config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
        return Path.Combine(config, "unity3d", "DefaultCompany", "Game");
      }
    }

    public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    public static void Quit() { quitting = true; }
  }

  public static class Time {
    static readonly Stopwatch _clock = Stopwatch.StartNew();
    public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }
  }

  public enum KeyCode { Escape }

  public static class Input {
    internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
    public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
  }

  public class TextAsset : Object {
    public string text;
  }

  /// Loads from Resources beside the program: a TextAsset is the file at the path; a GameObject is
  /// built anew from the view <path>.prefab, one object a line, `path` (under the root, which is
  /// named after the file), `path|text|TEXT` or `path|button[|LABEL]`: a button with a label gets a
  /// child "Text" holding it. Missing parents are made as plain objects.
  public static class Resources {
    /// <summary>
    /// Unity returns the prefab asset itself, and null for a missing path; this stub builds a new
    /// object in the scene on every call and throws when the .prefab file is missing.
    /// </summary>
    public static T Load<T>(string path) where T : Object {
      var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
      if (typeof(T) == typeof(TextAsset)) {
        return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
      }
      var root = new GameObject(Path.GetFileName(path));
      foreach (var line in File.ReadAllLines(file + ".prefab").Where(l => l.Length > 0)) {
        var parts = line.Split('|');
        var t = root.transform;
        foreach (var name in parts[0].Split('/')) {
          t = t.Find(name) ?? MakeChild(t, name);
        }
        if (parts.Length > 1 && parts[1] == "text") {
          t.gameObject.AddComponent<TMPro.TextMeshProUGUI>().text = parts.Length > 2 ? parts[2] : "";
        } else if (parts.Length > 1) {
          t.gameObject.AddComponent<UI.Button>();
          if (parts.Length > 2) MakeChild(t, "Text").gameObject.AddComponent<TMPro.TextMeshProUGUI>().text = parts[2];
        }
      }
      return root as T;
    }

    static Transform MakeChild(Transform parent, string name) {
      var t = new GameObject(name).transform;
      t.SetParent(parent, false);
      return t;
    }
  }
}
