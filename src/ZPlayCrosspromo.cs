/*
 * When AppManager reports that this is not the first run, Start gets the current Unity activity
 * and calls a static init method on a Java class to start an Android cross-promotion. onPrepared
 * asks the same class to show the promotion. The other handlers only log. No C# code calls these
 * handlers; each takes one string, the form of method Unity can invoke by name.
 */
using UnityEngine;

public class ZPlayCrosspromo : MonoBehaviour {
    private AndroidJavaClass ajc;
    private AndroidJavaObject ajo;
    void Start () {
        Debug.Log ("ZPPUSH!!! START CROSSPROMO!!!\n\n\n" + AppManager.instance.firstRun);
        
        if (!AppManager.instance.firstRun) {
            ajc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            ajo = ajc.GetStatic<AndroidJavaObject> ("currentActivity");
            
            AndroidJavaClass mainActivity = new AndroidJavaClass ("com.example.zplayhtunitydemo.MainActivity");
            mainActivity.CallStatic ("ZplayPormoInit", ajo, "0", "ZPlayCrossPromo");
        }
    }
    //初始化tp推广成功回调接口
    public void onInitSuccess(string data){
        Debug.Log ("ZPPUSH!!! ON INIT SUCCESS!!!\n\n\n" + data);
    }
    //准备完成回调接口
    void onPrepared(string data){
        // The first-run check also guards ajo, which Start assigns only when firstRun is false.
        if (AppManager.instance.firstRun)
            return;
        Debug.Log ("ZPPUSH!!! onPreparedFail\n\n\n" + data);
        // Shows the promotion only when data is exactly "0"; any other value is just logged.
        if (data.Equals ("0")) {
            AndroidJavaClass mainActivity = new AndroidJavaClass ("com.example.zplayhtunitydemo.MainActivity");
            mainActivity.CallStatic ("ZplayPormoShow", ajo, "ZPlayCrossPromo");
        }
    }
    //初始化tp推广失败回调接口
    public void onInitFail(string errorcode){
        Debug.Log ("ZPPUSH!!! ON INIT FAIL!!!\n\n\n" + errorcode);
    }
    //准备失败回调接口 
    void onPreparedFail(string errorcode){
        Debug.Log ("ZPPUSH!!! onPreparedFail\n\n\n" + errorcode);
    }
    //曝光回调接口
    void onExposure(string data){
        Debug.Log ("ZPPUSH!!! onExposure\n\n\n" + data);
    }
    //退出广告回调接口
    void onClosed(string data){
        Debug.Log ("ZPPUSH!!! onClosed\n\n\n" + data);
    }
    //点击回调接口
    void onClicked(string code){
        Debug.Log ("ZPPUSH!!! onClicked\n\n\n" + code);
    }
    //展示失败回调接口
    void onShowFail(string errorcode){
        Debug.Log ("ZPPUSH!!! onShowFail\n\n\n" + errorcode);
    }
}
