// Stand-in for Unity's UI (UnityEngine.Events, UnityEngine.UI) and TextMeshPro (TMPro): the
// members the game calls.
using System.Collections.Generic;

namespace UnityEngine.Events {
  public delegate void UnityAction();

  public class UnityEvent {
    readonly List<UnityAction> _listeners = new List<UnityAction>();
    public void AddListener(UnityAction call) { _listeners.Add(call); }
    public void RemoveAllListeners() { _listeners.Clear(); }

    public void Invoke() {
      foreach (var call in _listeners.ToArray()) {
        call();
      }
    }
  }
}

namespace UnityEngine.UI {
  public class Button : Component {
    public Events.UnityEvent onClick = new Events.UnityEvent();
    public bool interactable = true;
  }
}

namespace TMPro {
  /// <summary>
  /// Holds text and color only; nothing is rendered.
  /// </summary>
  public class TextMeshProUGUI : UnityEngine.Component {
    public string text = "";
    public UnityEngine.Color color = UnityEngine.Color.white;
  }
}
