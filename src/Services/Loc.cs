using System;
using System.Collections.Generic;
using Game.Util;
using UnityEngine;

namespace Game.Services {
  /// <summary>
  /// Localized strings, read from Resources/Loc/{language} as key = text lines with {name}
  /// placeholders.
  /// </summary>
  public class Loc {
    public static readonly string[] languages = { "en", "de" };

    public string language { get; private set; }
    public List<Action> OnLanguageChanged = new List<Action>();
    Dictionary<string, string> _strings;

    public Loc() {
      SetLanguage(languages[0]);
    }

    public void SetLanguage(string language) {
      this.language = language;
      _strings = Resources.Load<TextAsset>("Loc/" + language).text.ParseKeyValues();
      foreach (var listener in OnLanguageChanged.ToArray()) {
        listener();
      }
    }

    /// <summary>
    /// Looks the key up and fills in the placeholders, given as name, value pairs.
    /// </summary>
    public static string Get(string key, params object[] args) {
      string text = Game.serv.loc._strings.FindOrNull(key) ?? key;
      for (int i = 0; i + 1 < args.Length; i += 2) {
        text = text.Replace("{" + args[i] + "}", args[i + 1].ToString());
      }
      return text;
    }
  }
}
