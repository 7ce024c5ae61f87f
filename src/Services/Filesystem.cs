/*
 * Reads and writes named text files in the player's data folder.
 */
using System.IO;
using UnityEngine;

namespace Game.Services.Filesystem {
  /// <summary>
  /// Files in the player's data folder, Application.persistentDataPath.
  /// </summary>
  public static class DataFolder {
    public static string PathOf(string name) {
      return Path.Combine(Application.persistentDataPath, name);
    }

    public static string ReadText(string name) {
      string path = PathOf(name);
      // A missing file gives null rather than an exception, which the session counter treats as no
      // earlier run.
      return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    public static void WriteText(string name, string text) {
      // File.WriteAllText does not create folders, so the folder is made first.
      Directory.CreateDirectory(Application.persistentDataPath);
      File.WriteAllText(PathOf(name), text);
    }
  }
}
