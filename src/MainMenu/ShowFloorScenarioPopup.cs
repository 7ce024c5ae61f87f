/*
 * Shows one demo scenario's title and description with three start choices, each bound to an entry
 * in a fixed table keyed by scenario id. Picking a choice closes the popup and either starts the
 * scenario fresh or loads a prepared demo save.
 */
using Game.UI.Popups;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;

namespace Game.UI.MainMenu {
  public class ShowFloorScenarioPopup : BasePopup {
    public struct Config {
      public string name;
      public string desc;

      public string scenario;
    }

    public Config config;

    /// <summary>
    /// Each list needs exactly three entries, one per row under Panel/Choices. A null entry means
    /// the scenario starts from scratch instead of loading a file.
    /// </summary>
    private readonly Dictionary<string, List<string>> _demoLevels = new Dictionary<string, List<string>> {
      { "scenario-1", new List<string>{
                null /* start from scratch */,
                "Scenarios/Demo/Scenario1_1",
                "Scenarios/Demo/Scenario1_2"} },
      { "scenario-18", new List<string>{
                null /* start from scratch */,
                "Scenarios/Demo/Scenario2_1",
                "Scenarios/Demo/Scenario2_2"} },
    };

    public ShowFloorScenarioPopup(Config config) : base() {
      this.config = config;
    }

    protected override GameObject CreateAndAttachGameObject() {
      return UIUtil.MakeUIPrefab(UIPrefab.ShowFloorScenarioPopup, UIUtil.FindCanvas());
    }

    protected override void InitializeGameObject() {
      var scenarios = _demoLevels.FindOrNull(config.scenario);
      // A missing key or a wrong count logs and returns before any text or button is set, leaving
      // the popup blank with no close handler.
      if (scenarios == null || scenarios.Count != 3) {
        Logger.Error("Invalid demo levels definition for " + config.name);
        return;
      }

      _go.GetTextMesh("Panel/Title").text = this.config.name;
      _go.GetTextMesh("Panel/Description").text = this.config.desc;

      UIUtil.GetButton(_go, "Panel/Close Button").onClick.SetListener(() => this.Close());

      var panels = _go.GetChild("Panel/Choices").transform;
      for (int i = 0; i < scenarios.Count; i++) {
        InitButton(panels.GetChild(i).gameObject, scenarios[i]);
      }
    }

    private void InitButton(GameObject row, string filepath) {
      UIUtil.GetButton(row, "Button").onClick.AddListener(() => Start(filepath));
    }

    protected override void ReleaseGameObject() {
    }

    /// <summary>
    /// The popup is closed first. The null check then picks between a fresh start using the
    /// config's scenario key and loading the given path.
    /// </summary>
    private void Start(string filepath) {
      this.Close();

      if (filepath == null) {
        Game.serv.scenarios.StartScenarioFromScratch(config.scenario);
      } else {
        Game.serv.scenarios.LoadDemoScenario(filepath);
      }
    }
  }
}
