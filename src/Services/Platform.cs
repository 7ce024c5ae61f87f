/*
 * Finds which content packs Steam reports as installed. PlatformService walks every PackID except
 * None and asks PlatformSteamHandler, which maps each pack to its Steam DLC app id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Steamworks;

namespace Game.Services.Platform {
  public enum PackID { None, Preorder, EP1, CP1, CP2, CP3 }

  public static class PlatformSteamUtils {
    public const uint STEAM_APPID = 1043100;
    public const uint STEAM_PREORDER_PACK = 1043110;
    public const uint STEAM_EP1_PACK = 1043120;
    public const uint STEAM_CP1_PACK = 1043130;
    public const uint STEAM_CP2_PACK = 1043140;
    public const uint STEAM_CP3_PACK = 1043150;

    public static string MakeOverlayLinkForStore(uint appid) {
      return "https://store.steampowered.com/app/" + appid + "/";
    }
  }

  public class PlatformSteamHandler {
    public bool IsPackInstalled(PackID pack) {
      // Any value not named before the last branch, None included, takes the CP3 id, so callers
      // leave None out.
      uint appid =
        (pack == PackID.Preorder) ? PlatformSteamUtils.STEAM_PREORDER_PACK :
        (pack == PackID.EP1) ? PlatformSteamUtils.STEAM_EP1_PACK :
        (pack == PackID.CP1) ? PlatformSteamUtils.STEAM_CP1_PACK :
        (pack == PackID.CP2) ? PlatformSteamUtils.STEAM_CP2_PACK :
        PlatformSteamUtils.STEAM_CP3_PACK;
      return SteamApps.BIsDlcInstalled(new AppId_t(appid));
    }
  }

  public class PlatformService {
    public PlatformSteamHandler handler = new PlatformSteamHandler();

    public List<PackID> FindAllInstalledPacks() {
      // Packs come back in enum declaration order: with only EP1 and CP2 installed the result is
      // [EP1, CP2].
      return Enum.GetValues(typeof(PackID)).Cast<PackID>().Where(p => p != PackID.None && handler.IsPackInstalled(p)).ToList();
    }
  }
}
