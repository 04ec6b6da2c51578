/*
 * Calls static methods of an Android Java share plugin class, passing the current Unity activity
 * as the first argument. Start must run before any other method, because it caches that activity
 * from UnityPlayer.currentActivity. Each public method creates a fresh AndroidJavaClass and makes
 * one static call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class zplayShareUnityPlugin : MonoBehaviour
{
    private AndroidJavaClass unityPlayer;
    private AndroidJavaObject activity;
    public InputField input_ZplayUid;

    void Start ()
    {
        this.unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        this.activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
    }

    public void setShareIsDegbu(){
        AndroidJavaClass plugin = new AndroidJavaClass("com.zplay.share.unityplugin.ZplayShareSDKPlugin");
        // The flag goes to setShareIsDebug as the string "1" here and as "0" in
        // setShareIsOfficial.
        plugin.CallStatic("setShareIsDebug",activity,"1");
    }

    public void setShareIsOfficial(){
        AndroidJavaClass plugin = new AndroidJavaClass("com.zplay.share.unityplugin.ZplayShareSDKPlugin");
        plugin.CallStatic("setShareIsDebug",activity,"0");
    }

    public void initShareSDK(){
		// Reads the uid from the assigned InputField at call time; an unassigned field makes this
		// line throw.
		string zplayUid = this.input_ZplayUid.text;
		AndroidJavaClass plugin = new AndroidJavaClass("com.zplay.share.unityplugin.ZplayShareSDKPlugin");
        plugin.CallStatic("initShareSDK",activity,zplayUid,"zplayUnityPlugin");
    }


	public void getShareLink(){
		AndroidJavaClass plugin = new AndroidJavaClass("com.zplay.share.unityplugin.ZplayShareSDKPlugin");
		plugin.CallStatic("getShareLink",activity);
	}

	public void shareLink(){
		AndroidJavaClass plugin = new AndroidJavaClass("com.zplay.share.unityplugin.ZplayShareSDKPlugin");
		plugin.CallStatic("shareLink",activity);
	}

	public void sharePhoto(){
		// The image path is a fixed absolute path on device storage, not taken from any input.
		String imageUrl="/storage/emulated/0/demo_popstaricon1.png";

		AndroidJavaClass plugin = new AndroidJavaClass("com.zplay.share.unityplugin.ZplayShareSDKPlugin");
		plugin.CallStatic("sharePhoto",activity,imageUrl);
	}

	public void shareServicePhoto(){
		AndroidJavaClass plugin = new AndroidJavaClass("com.zplay.share.unityplugin.ZplayShareSDKPlugin");
		plugin.CallStatic("shareServicePhoto",activity);
	}
}
