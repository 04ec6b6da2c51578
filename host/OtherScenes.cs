/*
 * Builds the two smaller scenes. The test bench has a PlayerTest cube on a pooled road under a
 * camera rig, plus a label and buttons that step the time scale. The SDK demo places the plugin
 * demo and manager components, a share canvas whose buttons call the share plugin, and the plugin
 * callback's labels.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The cube test bench with its time-scale control.</summary>
    static void BuildTestScene()
    {
        SoundManager();
        var cam = CameraRig();
        // Registered under "Test/TestSkin" so that it can be loaded by that path.
        var skin = Prefab("TestSkin", "Test/TestSkin");
        Mesh(skin);
        var player = Comp<PlayerTest>("PlayerTest");
        player.anim = Cube(player.transform);
        player.rotateContainer = player.anim.transform.parent;
        // Wired from the Cube hierarchy as in the game scene: the animator's parent is
        // rotateContainer and its first child is skinContainer.
        player.animHandler = player.anim.GetComponent<AnimHandler>();
        player.skinContainer = player.anim.transform.GetChild(0);

        var bench = new GameObject("TestScene");
        var ui = Screen("ui");
        // The label starts at "Timescale: 0.2".
        var timescale = Label("timescale", ui.transform, "Timescale: 0.2");
        var btn = Button3D("btn", null);
        var test = bench.AddComponent<TestScene>();
        test.pool = Pool("pool", RoadBlockPrefab());
        test.platformsContainer = Obj("platformsContainer").transform;
        test.player = player;
        test.cam = cam;
        test.btn = btn;
        test.timescale = timescale;
        // Each button moves the time scale by one step of 0.1 through changeTimeScale.
        UIButton("slower", ui.transform, () => test.changeTimeScale(-0.1f));
        UIButton("faster", ui.transform, () => test.changeTimeScale(0.1f));
        Comp<AppQuit>("AppQuit");
    }

    /// <summary>The SDK demo screens and their callbacks.</summary>
    static void BuildSdkDemo()
    {
        Comp<AdsYuMiUnity3dPluginsDemo>("AdsYuMiUnity3dPluginsDemo");
        Comp<ZplayPromoUnity3dPluginsDemo>("ZplayPromoUnity3dPluginsDemo");
        Comp<ZplayPromoManager>("promo");
        Comp<ZplayPromoEventListener>("ZplayPromoEventListener");
        Comp<AdYuMiManager>("yumi");
        var ui = Screen("share");
        var share = ui.AddComponent<zplayShareUnityPlugin>();
        // The uid input field sits on the share canvas next to the buttons that call the plugin.
        share.input_ZplayUid = Comp<InputField>("input_ZplayUid", ui.transform);
        UIButton("setShareIsDegbu", ui.transform, share.setShareIsDegbu);
        UIButton("setShareIsOfficial", ui.transform, share.setShareIsOfficial);
        UIButton("initShareSDK", ui.transform, share.initShareSDK);
        UIButton("getShareLink", ui.transform, share.getShareLink);
        UIButton("shareLink", ui.transform, share.shareLink);
        UIButton("sharePhoto", ui.transform, share.sharePhoto);
        UIButton("shareServicePhoto", ui.transform, share.shareServicePhoto);
        var callback = Comp<zplayShareUnityPluginCallback>("zplayUnityPlugin");
        // The callback object shows what it receives in these two labels.
        callback.show_InitCallback = Label("show_InitCallback", callback.transform);
        callback.show_callback = Label("show_callback", callback.transform);
        var ads = Obj("Ads");
        ads.AddComponent<YumiAdsIOS>();
    }
}
