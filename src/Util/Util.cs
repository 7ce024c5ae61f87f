/*
 * Shared helpers: a frame-deferred action queue that Game.Update drains, a console logger, and
 * dictionary and key = value parsing helpers.
 */
using System;
using System.Collections.Generic;

namespace Game.Util {
  public static class TimerUtil {
    static List<Action> _nextFrame = new List<Action>();

    public static void RunNextFrame(Action action) {
      _nextFrame.Add(action);
    }

    /// <summary>
    /// Runs what was queued before this frame; what these actions queue waits for the next one.
    /// </summary>
    internal static void Update() {
      var actions = _nextFrame;
      // The list is swapped out before the loop, so actions queued during it land in the new list:
      // if X queues Y, Y runs on the next Update.
      _nextFrame = new List<Action>();
      foreach (var action in actions) {
        action();
      }
    }
  }

  /// <summary>
  /// The game log, on the console.
  /// </summary>
  public static class Logger {
    public static void Info(string message) { Console.WriteLine(message); }
    public static void Warning(string message) { Console.WriteLine("Warning: " + message); }
    public static void Error(string message) { Console.WriteLine("Error: " + message); }
  }

  public static class CollectionUtil {
    public static void ReverseInPlace<T>(this List<T> list) {
      list.Reverse();
    }

    public static V FindOrNull<K, V>(this Dictionary<K, V> dict, K key) where V : class {
      V value;
      return dict.TryGetValue(key, out value) ? value : null;
    }

    public static Dictionary<string, string> ParseKeyValues(this string text) {
      var values = new Dictionary<string, string>();
      foreach (var line in text.Split('\n')) {
        // Splits at the first '=', so " a = b=c " gives key "a" and value "b=c", and Trim also
        // drops a '\r' line end. Lines without '=' or starting with it are skipped, and a repeated
        // key keeps its last value.
        int eq = line.IndexOf('=');
        if (eq > 0) {
          values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
      }
      return values;
    }
  }
}
