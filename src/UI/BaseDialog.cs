using UnityEngine;

namespace Game.UI {
  /// <summary>
  /// A dialog's object is created on the first Show and initialised on every Show; Hide releases
  /// and hides it.
  /// </summary>
  public abstract class BaseDialog {
    public static Color NewButtonColor = new Color(1f, 0.8f, 0.2f);

    protected GameObject _go;
    public bool showing { get; private set; }

    public BaseDialog(bool allowNesting) {
    }

    public void Show() {
      if (showing) return;
      if (_go == null) {
        _go = CreateGameObject();
      }
      _go.SetActive(true);
      InitializeGameObject();
      showing = true;
    }

    public void Hide() {
      if (!showing) return;
      ReleaseGameObject();
      _go.SetActive(false);
      showing = false;
    }

    protected abstract GameObject CreateGameObject();
    protected abstract void InitializeGameObject();
    protected abstract void ReleaseGameObject();
  }
}
