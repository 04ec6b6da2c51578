// Stands in for the Yumi ads SDK's iOS message receiver: the native side's UnitySendMessage to a method raises its static event.
using System;
using UnityEngine;

public class AdYuMiManager : MonoBehaviour
{
    public static event Action adYuMiDidStartAdEvent;
    public static event Action adYuMiDidReceiveAdEvent;
    public static event Action<string> adYuMiDidFailToReceiveAdEvent;
    public static event Action adYuMiClickAdEvent;
    public static event Action adYuMiDeleteAdEvent;
    public static event Action YuMIInterstitialDidReceiveAdEvent;
    public static event Action<string> YuMIInterstitialEvent;
    public static event Action YuMIInterstitialDidDismissScreenEvent;
    public static event Action YuMIInterstitialClickAdEvent;
    public static event Action didCompleteVideoEvent;
    public static event Action rewardsVideoEvent;

    void Awake() { gameObject.name = GetType().ToString(); }

    public void adYuMiDidStartAd(string data) { adYuMiDidStartAdEvent?.Invoke(); }
    public void adYuMiDidReceiveAd(string data) { adYuMiDidReceiveAdEvent?.Invoke(); }
    public void adYuMiDidFailToReceiveAd(string error) { adYuMiDidFailToReceiveAdEvent?.Invoke(error); }
    public void adYuMiClickAd(string data) { adYuMiClickAdEvent?.Invoke(); }
    public void adYuMiDeleteAd(string data) { adYuMiDeleteAdEvent?.Invoke(); }
    public void YuMIInterstitialDidReceiveAd(string data) { YuMIInterstitialDidReceiveAdEvent?.Invoke(); }
    public void YuMIInterstitial(string error) { YuMIInterstitialEvent?.Invoke(error); }
    public void YuMIInterstitialDidDismissScreen(string data) { YuMIInterstitialDidDismissScreenEvent?.Invoke(); }
    public void YuMIInterstitialClickAd(string data) { YuMIInterstitialClickAdEvent?.Invoke(); }
    public void didCompleteVideo(string data) { didCompleteVideoEvent?.Invoke(); }
    public void rewardsVideo(string data) { rewardsVideoEvent?.Invoke(); }
}
