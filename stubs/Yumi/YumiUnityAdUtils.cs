// Stands in for the Yumi ads SDK's Android bridge: no ad network is here, so each call prints what it asks for and nothing loads by itself.
using UnityEngine;

namespace Assets
{
    public class YumiUnityAdUtils
    {
        readonly string _appId;

        public YumiUnityAdUtils(string appId, string channelId, string versionName)
        {
            _appId = appId;
            Ask("init " + appId + " " + channelId + " " + versionName);
        }

        void Ask(string what) { Debug.Log("Yumi " + _appId + ": " + what); }

        public void CheckPermission() { Ask("CheckPermission"); }
        public void InitMedia() { Ask("InitMedia"); }
        public void RequestMedia() { Ask("RequestMedia"); }
        public void IsMediaPrepared() { Ask("IsMediaPrepared"); }
        public void ShowMedia() { Ask("ShowMedia"); }
        public void InitInterstitialAd() { Ask("InitInterstitialAd"); }
        public void RequestInterstitial() { Ask("RequestInterstitial"); }
        public void ShowInterstitialAd() { Ask("ShowInterstitialAd"); }
        public void AddBannerAd(bool isMatchWindowWidth) { Ask("AddBannerAd " + isMatchWindowWidth); }
        public void DismissBanner() { Ask("DismissBanner"); }
        public void StartDebugging() { Ask("StartDebugging"); }

        /// <summary>The native side answers by UnitySendMessage to these methods, by name.</summary>
        public interface BannerAdCallbackListener
        {
            void onBannerPreparedFailed(string data);
            void onBannerPrepared(string data);
            void onBannerExposure(string data);
            void onBannerClosed(string data);
            void onBannerClicked(string data);
        }

        public interface InterstitialAdCallbackListener
        {
            void onInterstitialPreparedFailed(string data);
            void onInterstitialPrepared(string data);
            void onInterstitialExposure(string data);
            void onInterstitialClosed(string data);
            void onInterstitialClicked(string data);
        }

        public interface MediaAdCallbackListener
        {
            void onMediaIncentived(string data);
            void onMediaExposure(string data);
            void onMediaClosed(string data);
            void onMediaClicked(string data);
            void onIsMediaPrepared(string data);
        }
    }
}
