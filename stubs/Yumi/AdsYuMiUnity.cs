// Stands in for the Yumi ads SDK's iOS plugin calls: no ad network is here, so each call prints itself and no video is ever playable.
using UnityEngine;

public class AdsYuMiUnity
{
    public enum AdViewYMType { TYPE_TEXT, AdViewTypeNormalBanner }

    static void Ask(string what) { Debug.Log("AdsYuMiUnity." + what); }

    public static void initAdsYuMiView(AdViewYMType type, string key, string channel, string version, bool isSmartSize)
    {
        Ask("initAdsYuMiView " + type + " " + key);
    }
    public static void setPosition(float x, float y) { Ask("setPosition " + x + " " + y); }
    public static void releaseAdsYuMiView() { Ask("releaseAdsYuMiView"); }
    public static void initAdsYuMiInterstitalView(string key, string channel, string version, bool autoRequest)
    {
        Ask("initAdsYuMiInterstitalView " + key);
    }
    public static void presentAdsYuMiInterstitalView() { Ask("presentAdsYuMiInterstitalView"); }
    public static void initAdsYuMiVideoView(string key, string channel, string version) { Ask("initAdsYuMiVideoView " + key); }
    public static bool isVideoPlayable() { Ask("isVideoPlayable: no ad network"); return false; }
    public static void playVideo() { Ask("playVideo"); }
}
