// Stands in for the AppsFlyer SDK: each call prints what it is handed, nothing is tracked.
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) { Debug.Log("AppsFlyer.setAppsFlyerKey " + key); }
    public static void setAppID(string appId) { Debug.Log("AppsFlyer.setAppID " + appId); }
    public static void init(string key) { Debug.Log("AppsFlyer.init " + key); }
}
