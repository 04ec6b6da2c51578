/*
 * Builds the game's scene in code. It makes the managers and the camera rig first, then the road
 * pool and the gate prefab, the player cube, the 3D buttons, the canvases for each screen, the
 * shop and the tutorial. The references gather in one GameSceneAssets and in the
 * LocaleController's label fields. GameScene is created after everything it references and is
 * handed the assets, player and camera rig. Each back-reference to it, and each UI button that
 * calls its methods, is wired only once it exists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The game's scene. Awake order as the scene's: the app, locale and sound managers before GameScene.</summary>
    static void BuildGameScene()
    {
        var app = Comp<AppManager>("AppManager");
        var locale = Comp<LocaleController>("LocaleController");
        // The English locale asset is the starting locale, and simulateLocale comes from
        // Scenes.simulateLocale, which GameHost sets before the load.
        locale.currentLocale = Resources.Load<LocaleSetting>("Locale/Locale_EN");
        locale.simulateLocale = simulateLocale;
        app.sounds = SoundManager();
        var cameraRig = CameraRig();
        // The camera is the child that CameraRig puts under the follower.
        app.mainCamera = cameraRig.GetComponentInChildren<Camera>();
        app.social = Comp<SocialServices>("social");
        app.adsContainer = Obj("Ads");
        Comp<ZPlayCrosspromo>("ZPlayCrossPromo");
        Comp<AppsFlyerTrackerCallbacks>("AppsFlyerTrackerCallbacks");

        // Filled step by step below and handed to GameScene only once it is complete.
        var a = new GameSceneAssets();

        // The road: its pool, its container and the gate prefab.
        var blockPrefab = RoadBlockPrefab();
        // The pool clones the road block prefab when it has no returned blocks left.
        a.pool = Pool("pool", blockPrefab);
        a.platformsContainer = Obj("platformsContainer").transform;
        // Registered under "Prefabs/Cube" so that Resources.Load can return it. The CubeGate added
        // to it gets its game reference further down.
        var gatePrefab = Prefab("Cube", "Prefabs/Cube");
        var gate = gatePrefab.AddComponent<CubeGate>();
        gate.cubeRenderer = Mesh(gatePrefab);
        // The gate's Bounce clip lasts 0.3 s and has no events.
        gate.anim = Anim(gatePrefab, Clip("Bounce", 0.3f));
        gate.numberText = Comp<Text>("numberText", gatePrefab.transform);

        // The cube.
        var player = Comp<Player>("player");
        // Cube builds player, then rotateContainer, then cube with its AnimHandler and
        // skinContainer. The fields below take each level from the animator's transform: its
        // parent is rotateContainer.
        player.anim = Cube(player.transform);
        player.rotateContainer = player.anim.transform.parent;
        player.cubeTransform = player.anim.transform;
        player.animHandler = player.anim.GetComponent<AnimHandler>();
        // Index 0 is skinContainer because Cube adds it as the cube's first child. textCounter is
        // added after it, so the index still holds.
        player.skinContainer = player.anim.transform.GetChild(0);
        // The mesh sits on a "skin" child, while playerAvatar is the skin container itself.
        player.cubeRenderer = Mesh(Obj("skin", player.skinContainer));
        player.playerAvatar = player.skinContainer.gameObject;
        player.textCounter = Comp<Text>("textCounter", player.cubeTransform);
        player.playerInitColor = Color.white;
        player.animHighscore = Anim(Obj("animHighscore", player.transform));
        player.highscoreParticlesContainer = Obj("highscoreParticlesContainer", player.transform);
        player.highscoreParticles = Comp<ParticleSystem>("highscoreParticles", player.highscoreParticlesContainer.transform);

        // The 3D buttons of the main screen.
        a.buttons3DWrapper = Obj("buttons3DWrapper");
        var w3d = a.buttons3DWrapper.transform;
        a.playBtn = Button3D("playBtn", w3d);
        // A button label: the true flag sets isButtonText on its FontController.
        locale.TitleScren_play = Label("TitleScren_play", a.playBtn.transform, "", true);
        a.playButtonAnimator = Anim(a.playBtn.gameObject);
        a.shopBtn = Button3D("shopBtn", w3d);
        a.leaderboardBtn = Button3D("leaderboardBtn", w3d);
        a.leaderboardButtonAnimator = Anim(a.leaderboardBtn.gameObject);
        a.tutorialBtn = Button3D("tutorialBtn", w3d);
        a.tutorialButtonAnimator = Anim(a.tutorialBtn.gameObject);
        var soundButtons = Obj("soundButtons", w3d);
        // The sound on and off buttons share the one animator on their parent.
        a.soundAnimator = Anim(soundButtons);
        a.soundOnBtn = Button3D("soundOnBtn", soundButtons.transform);
        a.soundOffBtn = Button3D("soundOffBtn", soundButtons.transform);
        a.optionsBtn = Button3D("optionsBtn", w3d);

        // The main screen.
        a.gameOverUI = Screen("gameOverUI");
        var main = a.gameOverUI.transform;
        a.gameOver = Obj("gameOver", main);
        locale.TitleScren_score = Label("TitleScren_score", main);
        locale.TitleScren_best = Label("TitleScren_best", main);
        var logo = Obj("logo", main);
        a.logoAnimator = Anim(logo);
        locale.TitleScren_gameLogo10KTaps = Label("TitleScren_gameLogo10KTaps", logo.transform);
        locale.TitleScren_gameLogo10KTapsShadow = Label("TitleScren_gameLogo10KTapsShadow", logo.transform);
        a.youMade = Obj("youMade", main);
        locale.TitleScren_youMade = Label("TitleScren_youMade", a.youMade.transform);
        a.totalTaps = Label("totalTaps", a.youMade.transform);
        locale.TitleScren_of = Label("TitleScren_of", a.youMade.transform);
        a.coinsTextGameOver = Label("coinsTextGameOver", main);
        // The replay button starts inactive and gets no listener.
        a.replayButton = UIButton("replayButton", main, null, false);

        // A run.
        a.game = Obj("game");
        a.gameUI = Screen("gameUI", a.game.transform, false);
        a.tapsCountText = Label("tapsCountText", a.gameUI.transform);
        a.clickCanvas = Screen("clickCanvas", a.game.transform, false);
        // GameHost's tap command presses this canvas by name. Since that lookup finds only active
        // objects, taps reach GameTap only while a run has clickCanvas shown.
        var tap = a.clickCanvas.AddComponent<GameTap>();
        // The countdown canvas is built inactive at the root, outside "game".
        a.gameCountdownCanvas = Comp<Canvas>("gameCountdownCanvas", null, false);
        a.gameCountdownText = Label("gameCountdownText", a.gameCountdownCanvas.transform);

        // The new-best screen.
        a.highscoreTapCanvas = Screen("highscoreTapCanvas", null, false);
        var hs = a.highscoreTapCanvas.transform;
        a.highscoreAnimator = Anim(a.highscoreTapCanvas);
        locale.HighScore_wallText = Label("HighScore_wallText", hs);
        locale.HighScore_wallTextShadow = Label("HighScore_wallTextShadow", hs);
        a.highscoreEffectValueBase = Label("highscoreEffectValueBase", hs);
        a.highscoreEffectValueShadow = Label("highscoreEffectValueShadow", hs);
        locale.Coins_wallText = Label("Coins_wallText", hs);
        locale.Coins_wallTextShadow = Label("Coins_wallTextShadow", hs);
        a.coinsEffectValueBase = Label("coinsEffectValueBase", hs);
        a.coinsEffectValueShadow = Label("coinsEffectValueShadow", hs);

        // The continue screen.
        a.continueScreen = Screen("continueScreen", null, false);
        var cs = a.continueScreen.transform;
        a.continueAnimator = Anim(a.continueScreen);
        locale.ContinueScreen_continue = Label("ContinueScreen_continue", cs);
        a.continueCounter = Label("continueCounter", cs);
        a.continueResult = Label("continueResult", cs);
        // Only an Image here; the continueYes button is added later as its child, once GameScene
        // exists.
        a.continueButton = Comp<Image>("continueButton", cs);

        // Pause, back, rate, quit, options.
        a.pauseScreen = Screen("pauseScreen", null, false);
        a.pauseAnimator = Anim(a.pauseScreen);
        a.pauseBackground = a.pauseScreen.AddComponent<Image>();
        locale.Pause_title = Label("Pause_title", a.pauseScreen.transform);
        a.backConfirmScreen = Screen("backConfirmScreen", null, false);
        a.rateUsWindow = Screen("rateUsWindow", null, false);
        locale.Rate_title = Label("Rate_title", a.rateUsWindow.transform);
        var rateYes = Comp<RateUsButton>("rateYes", a.rateUsWindow.transform);
        // The rate button is told which window it belongs to.
        rateYes.rateUsWindow = a.rateUsWindow;
        locale.Rate_yes = Label("Rate_yes", rateYes.transform, "", true);
        a.quitWindow = Screen("quitWindow", null, false);
        a.options = Screen("options", null, false);
        a.optionsBackBtn = Button3D("optionsBackBtn", a.options.transform);
        a.optionsSoundBtn = Button3D("optionsSoundBtn", a.options.transform);

        // The shop.
        var shop = Comp<ShopController>("shop");
        // The Canvas makes the shop count as a screen for show, and it is active from the start.
        shop.gameObject.AddComponent<Canvas>();
        a.shop = shop;
        Anim(shop.gameObject);
        shop.wrapper = Obj("wrapper", shop.transform).transform;
        // The wrapper sits 20 units below the shop's origin.
        shop.wrapper.localPosition = new Vector3(0, -20, 0);
        locale.Shop_title = Label("Shop_title", shop.transform);
        locale.Shop_titleShadow = Label("Shop_titleShadow", shop.transform);
        a.shopBackBtn = Button3D("shopBackBtn", shop.transform);
        shop.shopPlatformPrefab = ShopPlatformPrefab();

        // The tutorial: its road and messages under Wrapper, the cover outside it.
        var tutorial = Comp<TutorialController>("tutorial");
        a.tutorial = tutorial;
        // The cover clip calls OnCoverImageShown at its end, at 0.3 s.
        tutorial.Animator = Anim(tutorial.gameObject, Clip("ShowCoverImage", 0.3f, (0.3f, "OnCoverImageShown")));
        tutorial.Wrapper = Screen("Wrapper", tutorial.transform, false).transform;
        tutorial.TapCountText = Label("TapCountText", tutorial.Wrapper);
        tutorial.Message = Label("Message", tutorial.Wrapper);
        tutorial.coverImage = Comp<Image>("coverImage", tutorial.transform);

        // The level-end wipe.
        a.preloadContainer = Screen("preloadContainer", null, false);
        // The wipe effect lives in an inactive canvas and draws with an Image added on its own
        // object.
        a.effect = Comp<LevelEndEffect>("effect", a.preloadContainer.transform);
        a.effect.img = a.effect.gameObject.AddComponent<Image>();
        // Index 18 of the sound manager's list is "click": tap_0 to tap_9 take 0 to 9, then
        // collect, fail, coin, highscore, no_money, unlock, 10k and step take 10 to 17.
        a.touchSound = app.sounds.soundsData[18];

        var game = new GameObject("GameScene").AddComponent<GameScene>();
        game.assets = a;
        game.player = player;
        game.cameraMovement = cameraRig;
        // Twelve-colour style palette built from the blue colours, then the orange, then the
        // green, in that order.
        game.colors = GameUtil.blueColors.Concat(GameUtil.orangeColors).Concat(GameUtil.greenColors).ToArray();
        // Four skins, Skin0 to Skin3, each with a white unlocked view and a grey locked view named
        // like "Skin2Locked".
        game.skinsRoster = Enumerable.Range(0, 4)
            .Select(i => new Skin { commonView = SkinView("Skin" + i, false), lockedView = SkinView("Skin" + i + "Locked", true) }).ToArray();
        // Back-references that could not be set before GameScene existed.
        player.game = game;
        gate.game = game;
        a.effect.game = game;
        tap.game = game;

        // The UI buttons and what each calls.
        var cont = UIButton("continueYes", a.continueButton.transform, game.OnContinueYesClick);
        var no = UIButton("continueNo", cs, game.OnContinueNoClick);
        locale.HighScore_No_thanks = Label("HighScore_No_thanks", no.transform, "", true);
        a.highScoreDoubleCoins = UIButton("highScoreDoubleCoins", hs, game.DoubleCoinsClick).gameObject;
        locale.HighScore_Coinsx2 = Label("HighScore_Coinsx2", a.highScoreDoubleCoins.transform, "", true);
        a.highScoreResume = UIButton("highScoreResume", hs, game.OnHiscoreSkip).gameObject;
        locale.HighScore_restart = Label("HighScore_restart", a.highScoreResume.transform, "", true);
        var rateNo = UIButton("rateNo", a.rateUsWindow.transform, game.hideRateUs);
        locale.Rate_no = Label("Rate_no", rateNo.transform, "", true);
        // pauseGame takes an argument, so a lambda adapts it to the button's no-argument callback.
        var pauseContinue = UIButton("pauseContinue", a.pauseScreen.transform, () => game.pauseGame(false));
        locale.Pause_continue = Label("Pause_continue", pauseContinue.transform, "", true);
        var backContinue = UIButton("backContinue", a.backConfirmScreen.transform, game.OnBackCancel);
        locale.BackConfirmContinue = Label("BackConfirmContinue", backContinue.transform, "", true);
        var backRestart = UIButton("backRestart", a.backConfirmScreen.transform, game.OnBackConfirm);
        locale.BackConfirmRestart = Label("BackConfirmRestart", backRestart.transform, "", true);
        var quitYes = UIButton("quitYes", a.quitWindow.transform, game.quit);
        locale.quit_yesbutton = Label("quit_yesbutton", quitYes.transform, "", true);
        var quitNo = UIButton("quitNo", a.quitWindow.transform, game.returnToGameFromQuit);
        locale.quit_nobutton = Label("quit_nobutton", quitNo.transform, "", true);
        // The shop's own buttons call ShopController methods rather than GameScene ones.
        shop.selectButton = UIButton("selectButton", shop.transform, shop.SelectSkinAndBackToGame);
        locale.Shop_select = Label("Shop_select", shop.selectButton.transform, "", true);
        shop.unlockButton = UIButton("unlockButton", shop.transform, shop.UnlockSkin);
        Label("unlockPrice", shop.unlockButton.transform, "", true);
        var price = UIButton("disabledButton", shop.transform, shop.PlayUnableToUnlock);
        // The field holds the button's Image, but the button still calls PlayUnableToUnlock when
        // clicked.
        shop.disabledButton = price.GetComponent<Image>();
        Label("disabledPrice", price.transform, "", true);
        // Built at the root and inactive.
        a.shopPlainBackButton = UIButton("shopPlainBackButton", null, game.onBackFromShopClick, false);
        var swipe = Comp<ShopSwipeCanvas>("ShopSwipeCanvas", shop.transform);
        swipe.shop = shop;
        // The red button sits inside the tutorial's inactive Wrapper. Its Button calls
        // tutorial.OnTap, so "click TapBigRedButton" works only once the wrapper is shown.
        var red = Comp<BigRedButton>("TapBigRedButton", tutorial.Wrapper);
        red.imageToChange = red.gameObject.AddComponent<Image>();
        red.defaultSprite = new Sprite { name = "red" };
        red.pressedSprite = new Sprite { name = "redPressed" };
        red.gameObject.AddComponent<Button>().onClick.AddListener(tutorial.OnTap);
        tutorial.TapBigRedButton = red;
    }

    static GameObject ShopPlatformPrefab()
    {
        var go = Prefab("ShopPlatform");
        var p = go.AddComponent<ShopPlatform>();
        // Unlike the road block's, these Down and Up clips (0.4 s each) fire AnimationDownEnd and
        // AnimationUpEnd at their ends.
        p.animator = Anim(go, Clip("Down", 0.4f, (0.4f, "AnimationDownEnd")), Clip("Up", 0.4f, (0.4f, "AnimationUpEnd")));
        p.middleSquare = Obj("middleSquare", go.transform).transform;
        p.wrapper = Obj("wrapper", go.transform);
        // skinRoll sits under the platform's wrapper and has its own animator.
        p.skinRoll = Obj("skinRoll", p.wrapper.transform).transform;
        p.skinAnimator = Anim(p.skinRoll.gameObject);
        return go;
    }
}
