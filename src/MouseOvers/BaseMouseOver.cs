/*
 * Base for hover panels. A subclass supplies the panel object; callers then create it under a
 * container, set the context object and move it to a pointer position that is nudged back inside
 * the canvas.
 */
using UnityEngine;

namespace Game.UI.MouseOvers {
  /** Bits of ui that detail more information related to the current mouse pointer location */
  public abstract class BaseMouseOver {
    public GameObject go { get; protected set; }
    public GameObject context { get; protected set; }

    public bool created {
      get { return (go != null); }
    }
    public bool showing {
      get { return (go != null && go.activeSelf); }
    }

    public virtual void OnCreate(Transform container) {
      go = CreateGameObject();
      go.transform.SetParent(container, false);
    }
    /// <summary>
    /// Detaching first takes the panel out of its container at once, since Object.Destroy only
    /// removes it at the end of the frame.
    /// </summary>
    public virtual void OnDestroy() {
      go.transform.SetParent(null);
      Object.Destroy(go);
      go = null;
    }

    public virtual void OnShow() { }
    public virtual void OnHide() { }

    public virtual void SetContext(GameObject context) {
      this.context = context;
    }

    /// <summary>
    /// Only the right and bottom edges are corrected. For example, x 900 with rect xMax 200 on a
    /// canvas 1000 wide gives a right edge of 1100, so the panel shifts left by 100. Likewise, y 50
    /// with yMin -120 gives a bottom of -70, so it shifts up by 70.
    /// </summary>
    public virtual void SetScreenPosition(Vector2 screenpos) {
      var rectTrans = go.GetComponent<RectTransform>();

      rectTrans.anchoredPosition = screenpos;

      var rect = rectTrans.rect;
      var canvas = Util.UIUtil.FindCanvas();
      var canvasRect = canvas.GetComponent<RectTransform>().rect;
      float canvmax = canvasRect.width;

      float goright = screenpos.x + rect.xMax;
      float gobot = screenpos.y + rect.yMin;

      if (goright > canvmax) {
        rectTrans.anchoredPosition += new Vector2(canvmax - goright, 0);
      }
      if (gobot < 0) {
        rectTrans.anchoredPosition += new Vector2(0, -gobot);
      }
    }

    protected abstract GameObject CreateGameObject();
    public abstract void RefreshGameObject();
  }

  public class MouseOverDialogRaycastFilter : MonoBehaviour, ICanvasRaycastFilter {
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
      // Returning false for every point makes the attached graphic ignore raycasts, so pointer
      // events pass through the panel.
      return false;
    }
  }
}
