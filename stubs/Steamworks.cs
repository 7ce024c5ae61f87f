// Stand-in for the Steam client (Steamworks.NET): no store or overlay. A DLC is installed
// (bought) only when a test's own call marks it in installedForTests.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace Steamworks {
  public struct AppId_t {
    public uint m_AppId;
    public AppId_t(uint value) { m_AppId = value; }
  }

  public static class SteamApps {
    internal static readonly HashSet<uint> installedForTests = new HashSet<uint>();
    public static bool BIsDlcInstalled(AppId_t appID) { return installedForTests.Contains(appID.m_AppId); }
  }

  public static class SteamFriends {
    public static void ActivateGameOverlayToWebPage(string url) { Console.WriteLine("Steam overlay: " + url); }
  }

  public static class SteamUserStats {
    public static bool RequestCurrentStats() {
      Console.WriteLine("Steam: current stats requested");
      return true;
    }
  }
}
