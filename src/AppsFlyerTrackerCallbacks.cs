/*
 * On Start, sets the AppsFlyer key and the app id from Application.identifier, then initializes
 * the SDK with the same key.
 */
using UnityEngine;

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    private void Start()
    {
        setupAppsflyer();
    }
    private void setupAppsflyer(){
        
        string key = "APPSFLYER_DEV_KEY";

        AppsFlyer.setAppsFlyerKey(key);
        AppsFlyer.setAppID(Application.identifier);
        AppsFlyer.init(key);

    }
}
