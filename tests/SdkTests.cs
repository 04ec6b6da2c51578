/*
 * Checks the SDK scripts and the demo scene. Start("SdkDemo") loads the demo, "gui" commands press
 * its on-screen buttons by label, and "send" delivers native callback messages to objects by name.
 * Output captures the native calls and log lines that each step prints. The iOS ads and no-ad
 * tests call the provider objects directly to check their listeners and return values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The SDK scripts and demo screens on their stand-ins, and the ads providers the game does not pick.</summary>
public class SdkTests : EngineTest
{
    [Fact]
    public void TheYumiDemoButtonsReachTheSdk()
    {
        Start("SdkDemo");
        Assert.Contains("AdsYuMiUnity.initAdsYuMiView AdViewTypeNormalBanner", Output("gui init banner"));
        Assert.Contains("presentAdsYuMiInterstitalView", Output("gui present interstital"));
        // When no video is ready, the readiness button prints "no video".
        Assert.Contains("no video", Output("gui isReady"));
        Assert.Contains("playVideo", Output("gui play video"));
    }

    [Fact]
    public void ThePromoDemoCallsTheNativeLibraryAndTheManagerRaisesItsEvents()
    {
        Start("SdkDemo");
        Run("gui device init", "gui show pushplat", "gui get award", "gui get TaskList", "gui TaskList report");
        // The demo calls bring up the promo manager object that receives the callbacks.
        Assert.True(Shown("ZplayPromoManager"));
        Assert.Contains("push plat init success", Output("send ZplayPromoManager pushInitSuccess"));
        Assert.Contains("get award success", Output("send ZplayPromoManager getAwardSuccess 10"));
        // The failure log line puts the message argument on its own line.
        Assert.Contains("zplay failed\nboom", Output("send ZplayPromoManager ZplayPromoFailed boom"));
    }

    [Fact]
    public void ShareCallsCarryTheUidAndCallbacksWriteTheirTexts()
    {
        Start("SdkDemo");
        Run("type input_ZplayUid 4711");
        string text = Output("click initShareSDK");
        // The typed uid is passed into the init call together with the callback object's name.
        Assert.Contains("ZplayShareSDKPlugin.initShareSDK(com.unity3d.player.UnityPlayer.currentActivity, 4711, zplayUnityPlugin)", text);
        Assert.Contains("setShareIsDebug(com.unity3d.player.UnityPlayer.currentActivity, 1)", Output("click setShareIsDegbu"));
        Run("send zplayUnityPlugin share_initSuccess ok", "send zplayUnityPlugin getsharelink_onSuccess http://link");
        Assert.Equal("share_initSuccess:ok", Find<Text>("show_InitCallback").text);
        // Each callback writes "name:argument" into its text.
        Assert.Equal("getsharelink_onSuccess:http://link", Find<Text>("show_callback").text);
        Run("send zplayUnityPlugin doShare_onCancel x");
        // The cancel callback writes its name with an empty argument, dropping the sent "x".
        Assert.Equal("doShare_onCancel:", Find<Text>("show_callback").text);
    }

    [Fact]
    public void CrossPromoWaitsForALaterStartAndAppsFlyerGetsItsKey()
    {
        string first = Output(() => Start());
        // The first start sets the app id but does not start cross promo, so a prepared message
        // then shows nothing.
        Assert.DoesNotContain("ZplayPormoInit", first);
        Assert.Contains("AppsFlyer.setAppID com.example.game", first);
        Assert.DoesNotContain("ZplayPormoShow", Output("send ZPlayCrossPromo onPrepared 0"));
        host.Stop();
        // The second start makes the init call.
        Assert.Contains("MainActivity.ZplayPormoInit(com.unity3d.player.UnityPlayer.currentActivity, 0, ZPlayCrossPromo)", Output(() => Start()));
        Assert.DoesNotContain("ZplayPormoShow", Output("send ZPlayCrossPromo onPrepared 1"));
        // Only a prepared message with 0 leads to the show call, and 1 is ignored.
        Assert.Contains("MainActivity.ZplayPormoShow", Output("send ZPlayCrossPromo onPrepared 0"));
    }

    [Fact]
    public void YumiIosAsksAgainWhenNoVideoIsPlayableAndHearsTheManager()
    {
        Start("SdkDemo");
        var ios = Find<YumiAdsIOS>("Ads");
        int rewarded = 0;
        ios.onRewardableShownListener = () => rewarded++;
        string text = Output(() => Assert.False(ios.isRewardableLoaded()));
        // When no video is playable, the check asks for playability twice and sets up a video
        // view. isVideoPlayable appears twice in the output.
        Assert.Equal(2, text.Split("isVideoPlayable").Length - 1);
        Assert.Contains("initAdsYuMiVideoView", text);
        Assert.False(ios.showRewardable());
        Assert.False(ios.isInterstitialAvailable());
        Run("send AdYuMiManager YuMIInterstitialDidReceiveAd ok", "send AdYuMiManager rewardsVideo ok");
        // An interstitial is available only after the manager reports that one was received.
        Assert.True(ios.isInterstitialAvailable());
        // The rewards message invokes the rewarded listener exactly once.
        Assert.Equal(1, rewarded);
        Assert.Contains("presentAdsYuMiInterstitalView", Output(() => ios.showInterstitial()));
        int shown = 0;
        ios.onInterstitialShowListener = () => shown++;
        Run("send AdYuMiManager YuMIInterstitialDidDismissScreen ok");
        // The show listener is registered after the present call and still fires on the dismiss
        // message.
        Assert.Equal(1, shown);
        // After a dismiss the interstitial is no longer available, and the availability check sets
        // up a new interstitial view.
        Assert.Contains("initAdsYuMiInterstitalView", Output(() => Assert.False(ios.isInterstitialAvailable())));
    }

    [Fact]
    public void TheNoAdBaseRewardsAtOnceAndTheEmptyChoiceGivesIt()
    {
        // Passing true makes the factory return the plain ADS base and not the named provider.
        ADS none = ADS.createAdProvider<PriretroADSProvider>(true);
        Assert.Equal(typeof(ADS), none.GetType());
        int rewarded = 0;
        none.onRewardableShownListener = () => rewarded++;
        // The base rewards at once: showRewardable returns true and calls the listener straight
        // away, with nothing ever loaded.
        Assert.True(none.showRewardable());
        Assert.Equal(1, rewarded);
        Assert.False(none.isRewardableLoaded() || none.isInterstitialAvailable());
        ADS priretro = ADS.createAdProvider<PriretroADSProvider>();
        Assert.IsType<PriretroADSProvider>(priretro);
        priretro.onRewardableShownListener = () => rewarded++;
        Assert.True(priretro.showRewardable());
        // The chosen provider's showRewardable also returns true, but its listener is not called,
        // so the count stays at 1.
        Assert.Equal(1, rewarded);
    }
}
