/*
 * Tests where a mouse-over lands on the canvas and how the main menu shows its notification text,
 * driving the game through the Play helpers and reading Player's text dump of the screen.
 */
using Game.UI.MouseOvers;
using Game.Util;
using UnityEngine;
using Xunit;

namespace Game.Tests {
  public class MouseOverTests {
    /// <summary>
    /// A minimal mouse-over with a fixed 200 by 100 rect and nothing to refresh, so the clamp works
    /// on a known size.
    /// </summary>
    class Tip : BaseMouseOver {
      protected override GameObject CreateGameObject() {
        var go = new GameObject("Tip");
        ((RectTransform)go.transform).sizeDelta = new Vector2(200, 100);
        return go;
      }

      public override void RefreshGameObject() { }
    }

    /// <summary>
    /// A point inside the canvas stays put, x 1900 comes back as 1820, and y 20 comes back as 50.
    /// </summary>
    [Theory]
    [InlineData(500, 500, 500, 500)]
    [InlineData(1900, 500, 1820, 500)]
    [InlineData(500, 20, 500, 50)]
    public void ScreenPositionIsClampedToTheCanvasRightAndBottom(float x, float y, float clampedX, float clampedY) {
      Play.Start();
      var tip = new Tip();
      tip.OnCreate(UIUtil.FindCanvas().transform);
      tip.SetScreenPosition(new Vector2(x, y));
      Assert.Equal(new Vector2(clampedX, clampedY), tip.go.GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void NotificationStandsOnItsOwnLine() {
      Play.Start();
      Play.Menus.menu.Notification = "Servers restart at noon.";
      // In the dump, the notification's newline shows as an escaped \n after the build text. An
      // empty notification leaves the build text ending the line.
      Assert.Contains("build 1207\\nServers restart at noon.\"", Player.Screen());
      Play.Menus.menu.Notification = "";
      Assert.Contains("build 1207\"", Player.Screen());
    }
  }
}
