/*
 * Implements ADS on top of an iOS ad SDK wrapper. init creates the rewarded video and interstitial
 * views, and the query methods both report readiness and request a new ad when none is ready. SDK
 * callbacks arrive through static events that OnEnable subscribes and OnDisable removes. They set
 * the interstitial flag and forward dismissals and rewards to the base class listeners. The show
 * methods rely on flags cached by earlier queries, so callers check availability first.
 */
using UnityEngine;
using Assets;

public class YumiAdsIOS : ADS
{
    private YumiUnityAdUtils uad;

    /// <summary>
    /// Assigned only by isRewardableLoaded and read by showRewardable.
    /// </summary>
    private bool _rewardableLoaded = false;
    private bool _interstitialLoaded = false;
    string adID = "YOUR_YUMI_AD_ID";//广告位id
    string channelStr = "zy005";//渠道标示
    string versionStr = string.Empty;
    public YumiAdsIOS() {
    }

    void Start()
    {
        // 防止Unity场景切换之后原有组件销毁,如果无此需求可不调用该方法
        DontDestroyOnLoad(this);
    }

    public override void init()
    {
        AdsYuMiUnity.initAdsYuMiVideoView(adID, channelStr, versionStr);
        AdsYuMiUnity.initAdsYuMiInterstitalView(adID, channelStr, versionStr, false);
        // Reports initialization right after requesting the views, without waiting for any SDK
        // callback.
        onInitialized();
    }

    public override void banner(bool show)
    {
        if (show)
        {
            AdsYuMiUnity.initAdsYuMiView(AdsYuMiUnity.AdViewYMType.TYPE_TEXT, adID, channelStr, versionStr, false);
            // On a 1080 by 1920 screen this gives x = (540 - 320) / 2 = 110 and y = 910.
            AdsYuMiUnity.setPosition((Screen.width / 2f - 320f) / 2, Screen.height / 2f - 50);
            return;
        }
        else
        {
            // Hiding releases the banner view, and each later show creates a new one.
            AdsYuMiUnity.releaseAdsYuMiView();
        }
    }

    #region YuMi AddYouBa
    //注册事件接受侦听
    void OnEnable()
    {
        // Each handler added here is removed in OnDisable, so a disabled component stops receiving
        // the static SDK events.
        AdYuMiManager.adYuMiDidStartAdEvent += adYuMiDidStartAdEvent;
        AdYuMiManager.adYuMiDidReceiveAdEvent += adYuMiDidReceiveAdEvent;
        AdYuMiManager.adYuMiDidFailToReceiveAdEvent += adYuMiDidFailToReceiveAdEvent;
        AdYuMiManager.adYuMiClickAdEvent += adYuMiClickAdEvent;
        AdYuMiManager.adYuMiDeleteAdEvent += adYuMiDeleteAdEvent;

        //插屏
        AdYuMiManager.YuMIInterstitialDidReceiveAdEvent += YuMIInterstitialDidReceiveAdEvent;
        AdYuMiManager.YuMIInterstitialEvent += YuMIInterstitialEvent;
        AdYuMiManager.YuMIInterstitialDidDismissScreenEvent += YuMIInterstitialDidDismissScreenEvent;
        AdYuMiManager.YuMIInterstitialClickAdEvent += YuMIInterstitialClickAdEvent;

        //视频
        AdYuMiManager.didCompleteVideoEvent += didCompleteVideoEvent;
        AdYuMiManager.rewardsVideoEvent += rewardsVideoEvent;
    }
    /// <summary>
    /// A video reward is passed to the base class listener, while the completion handler below does
    /// nothing.
    /// </summary>
    void rewardsVideoEvent()
    {
        onRewardableShownListener();
    }
    void didCompleteVideoEvent()
    {

    }

    //释放监听
    void OnDisable()
    {
        AdYuMiManager.adYuMiDidStartAdEvent -= adYuMiDidStartAdEvent;
        AdYuMiManager.adYuMiDidReceiveAdEvent -= adYuMiDidReceiveAdEvent;
        AdYuMiManager.adYuMiDidFailToReceiveAdEvent -= adYuMiDidFailToReceiveAdEvent;
        AdYuMiManager.adYuMiClickAdEvent -= adYuMiClickAdEvent;
        AdYuMiManager.adYuMiDeleteAdEvent -= adYuMiDeleteAdEvent;

        //插屏
        AdYuMiManager.YuMIInterstitialDidReceiveAdEvent -= YuMIInterstitialDidReceiveAdEvent;
        AdYuMiManager.YuMIInterstitialEvent -= YuMIInterstitialEvent;
        AdYuMiManager.YuMIInterstitialDidDismissScreenEvent -= YuMIInterstitialDidDismissScreenEvent;
        AdYuMiManager.YuMIInterstitialClickAdEvent -= YuMIInterstitialClickAdEvent;

        //视频
        AdYuMiManager.didCompleteVideoEvent -= didCompleteVideoEvent;
        AdYuMiManager.rewardsVideoEvent -= rewardsVideoEvent;
    }

    public override void showAdminWall()
    {
    }

    public override bool isInterstitialAvailable()
    {
        // Polling also requests a load: when no interstitial is ready, it asks the SDK for one and
        // still reports false for this call.
        if (!_interstitialLoaded)
        {
            AdsYuMiUnity.initAdsYuMiInterstitalView(adID, channelStr, versionStr, false);
        }
        return _interstitialLoaded;
    }
    void YuMIInterstitialDidReceiveAdEvent()
    {
        // Only this callback sets the flag; dismissing the interstitial clears it, so the next
        // poll requests a new one.
        _interstitialLoaded = true;
    }
    void YuMIInterstitialEvent(string error)
    {
    }
    void YuMIInterstitialDidDismissScreenEvent()
    {
        _interstitialLoaded = false;
        // The base class hears about a shown interstitial only when the interstitial is dismissed.
        onInterstitialShowListener();
    }
    void YuMIInterstitialClickAdEvent()
    {
    }

    public override bool showInterstitial()
    {
        if (_interstitialLoaded)
        {
            AdsYuMiUnity.presentAdsYuMiInterstitalView();
        }
        return _interstitialLoaded;
    }

    public override bool showRewardable()
    {

        // Uses the flag from the last isRewardableLoaded call rather than asking the SDK again.
        if (_rewardableLoaded)
        {

            AdsYuMiUnity.playVideo();
        }
        return _rewardableLoaded;
    }

    public override bool isRewardableLoaded()
    {
        // Asks the SDK on each call. If no video is playable, it initializes the video view and
        // checks once more before returning.
        _rewardableLoaded = AdsYuMiUnity.isVideoPlayable();
        if (!_rewardableLoaded)
        {
            AdsYuMiUnity.initAdsYuMiVideoView(adID, channelStr, versionStr);
            _rewardableLoaded = AdsYuMiUnity.isVideoPlayable();
        }
        return _rewardableLoaded;
    }
    #region YuMi Banner Callback
    void adYuMiDidStartAdEvent()//ab广告请求通知
    {
    }
    void adYuMiDidReceiveAdEvent()//广告得到响应
    {
    }

    void adYuMiDidFailToReceiveAdEvent(string error)//广告错误回调
    {
    }

    void adYuMiClickAdEvent()//广告被点击
    {
    }

    void adYuMiDeleteAdEvent()//广告销毁
    {
    }

    #endregion

    #endregion
}
