#:project ../src/Game.csproj
// The two public surfaces nothing in the game calls: a tooltip on BaseMouseOver, and the main
// menu's notification line.
using Game.Screens;
using Game.UI.MouseOvers;
using Game.Util;
using UnityEngine;

Player.LoadScene();
var canvas = UIUtil.FindCanvas();
var tip = new Tooltip();
tip.OnCreate(canvas.transform);
tip.OnShow();
tip.SetContext(canvas);
foreach (var at in new[] { new Vector2(400, 500), new Vector2(1900, 500), new Vector2(400, 20) }) {
  tip.SetScreenPosition(at);
  Console.WriteLine("at " + at + ": " + tip.go.GetComponent<RectTransform>().anchoredPosition);
}
Console.WriteLine("raycast valid: " + tip.go.AddComponent<MouseOverDialogRaycastFilter>().IsRaycastLocationValid(new Vector2(0, 0), null));
tip.OnDestroy();
Console.WriteLine("created: " + tip.created);

var menu = ((GSMainMenu)Game.Game.serv.screens.Peek()).menu;
var version = canvas.GetTextMesh("MenuMain/Version Panel/Version");
menu.Notification = "Servers restart at noon.";
Console.WriteLine(version.text + "\n--");
menu.Notification = "";
Console.WriteLine(version.text);

/// A 200 x 100 tooltip whose pivot is its middle.
class Tooltip : BaseMouseOver {
  protected override GameObject CreateGameObject() {
    var go = new GameObject("Tooltip");
    ((RectTransform)go.transform).sizeDelta = new Vector2(200, 100);
    return go;
  }

  public override void RefreshGameObject() { }
}
