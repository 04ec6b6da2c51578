/*
 * Base ad provider component: its virtual methods do nothing or report no ad available, so callers
 * can use it whether or not an ad network is present, and subclasses override them for a real one.
 * Callers hook the public EventCallback fields, which start as empty lambdas so they can be
 * invoked without null checks. createAdProvider builds the provider on a fresh GameObject.
 */
using UnityEngine;

public class ADS : MonoBehaviour {
    public bool isAdEnabled = true;
    public delegate void EventCallback();
    public EventCallback onRewardableLoadedListener = ()=>{};
    public EventCallback onRewardableShownListener = ()=>{};
    public EventCallback onRewardableFailListener = ()=>{};


    public EventCallback onInterstitialShowListener = ()=>{};
    public EventCallback onInterstitialFailListener = ()=>{};

    public EventCallback onInitialized = ()=>{};


    /// <summary>
    /// With createEmpty true a plain ADS (all stubs) is added instead of T, and the object is named
    /// "ADS" rather than after T.
    /// </summary>
    public static ADS createAdProvider<T>(bool createEmpty = false) where T : ADS, new() {
        
        ADS prov = null;

        if(createEmpty)
        {
            prov = new GameObject("ADS").AddComponent<ADS>();
        }else
        {
            prov = new GameObject(typeof(T).Name).AddComponent<T>();            
        }
        return prov;
    }

    public virtual void turnOffAds()
    {
        
    }
    public virtual void init() { 
        
    }
    public virtual void banner(bool show) { 
       
    }
    public virtual void tickInterstitial() { 
        
    }
    public virtual bool isInterstitialAvailable()
    {
        return false;
    }
    public virtual bool showInterstitial() { 

        return false;
    }
    /// <summary>
    /// The base version fires onRewardableShownListener at once and reports success, so the reward
    /// path runs even though no ad is shown.
    /// </summary>
    public virtual bool showRewardable() { 
        if (onRewardableShownListener != null)
        {
            onRewardableShownListener();
        }
        return true;
    }
    public virtual bool isRewardableLoaded() {
        return false;
    }
    public virtual void showAdminWall()
    {
        
    }
}
