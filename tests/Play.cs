/*
 * A test harness that loads the game scene, steps frames and returns Player's text dump of the
 * screen, with helpers to click, restart the main menu and capture console output.
 */
using System;
using System.IO;
using Game.Screens;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
  static class Play {
    public static string NewFolder() {
      return Directory.CreateTempSubdirectory().FullName;
    }

    public static string Start(string config = null) {
      // A caller can pass a folder to keep saved state across starts; otherwise each start gets a
      // fresh temp folder.
      Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config ?? NewFolder());
      Player.LoadScene();
      return Frames();
    }

    public static string Frames() {
      Player.Frame();
      Player.Frame();
      return Player.Screen();
    }

    public static string Click(string path) {
      Assert.True(Player.Click(path), path);
      return Frames();
    }

    public static string Restart() {
      Game.serv.screens.Replace(new GSMainMenu());
      return Frames();
    }

    public static GSMainMenu Menus {
      get { return (GSMainMenu)Game.serv.screens.Peek(); }
    }

    public static string Output(Action action) {
      var old = Console.Out;
      var output = new StringWriter();
      Console.SetOut(output);
      action();
      Console.SetOut(old);
      return output.ToString();
    }
  }
}
