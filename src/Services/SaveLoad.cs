using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.Services.Filesystem;

namespace Game.Services.SaveLoad {
  public enum LoadSaveOperation { Load, Save }

  /// <summary>
  /// Save files live in the saves folder of the data folder. The session number is kept in the
  /// file "session" there and raised once per run, when the services are created.
  /// </summary>
  public class SaveLoadService {
    public int sessionNumber { get; private set; }

    public SaveLoadService() {
      int last;
      sessionNumber = int.TryParse(DataFolder.ReadText("session"), out last) ? last + 1 : 1;
      DataFolder.WriteText("session", sessionNumber.ToString());
    }

    public bool isFirstSession {
      get { return sessionNumber == 1; }
    }

    public List<string> GetSaveFiles() {
      string saves = DataFolder.PathOf("saves");
      return Directory.Exists(saves) ? Directory.GetFiles(saves).ToList() : new List<string>();
    }
  }
}
