/*
 * ADS provider backed by YumiUnityAdUtils, which delivers the ad network's callbacks through the
 * three listener interfaces. init creates the wrapper and starts loading a rewarded video and an
 * interstitial. _rewardableLoaded and _interstitialLoaded follow those callbacks, and the show and
 * availability methods read them, sending a new request when nothing is loaded. The banner, show
 * and check methods all go through uad, so init must run first.
 */
using Assets;
using UnityEngine;

public class YumiAdsAndroid : ADS, YumiUnityAdUtils.BannerAdCallbackListener, YumiUnityAdUtils.InterstitialAdCallbackListener, YumiUnityAdUtils.MediaAdCallbackListener
{

    private bool _rewardableLoaded = false;
    private bool _interstitialLoaded = false;


    YumiUnityAdUtils uad;
    string channelStr = "YUMI_CHANNEL_ID";
    string adID = "YUMI_APP_ID";
    string versionStr = "";

    public YumiAdsAndroid() : base()
    {
        
    }
    private void Start()
    {        
        DontDestroyOnLoad(this);
    }
    public override void init()
    {
        uad = new YumiUnityAdUtils(adID, channelStr, versionStr);
        uad.CheckPermission();
        uad.InitMedia();
        uad.RequestMedia();
        uad.InitInterstitialAd();
        uad.RequestInterstitial();

        // onInitialized fires right after the requests are sent, not when any ad has loaded.
        onInitialized();
    }
    public override void banner(bool show)
    {
        if (show)
        {
            uad.AddBannerAd(false);
        }
        else
        {
            uad.DismissBanner();
        }
    }
    public override void showAdminWall()
    {
        uad.StartDebugging();

    }
    /// <summary>
    /// A false answer also sends a fresh interstitial request, so repeated checks keep loading
    /// going.
    /// </summary>
    public override bool isInterstitialAvailable()
    {
        if (!_interstitialLoaded)
        {
            uad.RequestInterstitial();
        }

        return _interstitialLoaded;
    }
    /// <summary>
    /// Returns whether a show was started; with nothing loaded, nothing is shown and false comes
    /// back.
    /// </summary>
    public override bool showInterstitial()
    {

        if (_interstitialLoaded)
        {
            uad.ShowInterstitialAd();
        }
        return _interstitialLoaded;
    }

    public override bool showRewardable()
    {

        if (_rewardableLoaded)
        {
            uad.ShowMedia();
        }
        return _rewardableLoaded;
    }
    /// <summary>
    /// With nothing loaded, it queries preparation and requests again; the answer arrives later
    /// through onIsMediaPrepared.
    /// </summary>
    public override bool isRewardableLoaded()
    {
        if (!_rewardableLoaded)
        {
            uad.IsMediaPrepared();
            uad.RequestMedia();
        }
        return _rewardableLoaded;
    }

    #region event listeners

    public void onBannerPreparedFailed(string data)
    {
    }
    public void onBannerPrepared(string data)
    {
    }

    public void onBannerExposure(string data)
    {
    }


    public void onBannerClosed(string data)
    {
    }

    public void onBannerClicked(string data)
    {
    }
    /// <summary>
    /// A failed load clears the flag and fires the fail listener; no new request is sent from here.
    /// </summary>
    public void onInterstitialPreparedFailed(string data)
    {
        _interstitialLoaded = false;
        

        onInterstitialFailListener();
    }
    public void onInterstitialPrepared(string data)
    {
        _interstitialLoaded = true;
    }
    /// <summary>
    /// Once an interstitial is shown or clicked, it counts as spent.
    /// </summary>
    public void onInterstitialExposure(string data)
    {
        _interstitialLoaded = false;
    }
    /// <summary>
    /// Closing is what callers see as a shown interstitial; the next one is requested before the
    /// listener runs.
    /// </summary>
    public void onInterstitialClosed(string data)
    {
        _interstitialLoaded = false;

        isInterstitialAvailable();

        onInterstitialShowListener();
    }
    public void onInterstitialClicked(string data)
    {
        _interstitialLoaded = false;
    }

    public void onMediaIncentived(string data)
    {
        onRewardableShownListener();
    }


    public void onMediaExposure(string data)
    {
    }

    public void onMediaClosed(string data)
    {
        // The video is spent: clears the flag and requests the next one. The reward comes only
        // through onMediaIncentived.
        _rewardableLoaded = false;
        isRewardableLoaded();
    }

    public void onMediaClicked(string data)
    {
    }

    /// <summary>
    /// The data value "true" marks a video as ready and any other value marks none; the loaded
    /// listener runs in both cases.
    /// </summary>
    public void onIsMediaPrepared(string data)
    {
        _rewardableLoaded = data.Equals("true");

        onRewardableLoadedListener();
    }
    #endregion
}
