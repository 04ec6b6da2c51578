/*
 * Keeps one persistent app object across scene loads. The first instance found or created becomes
 * the singleton, runs init once and survives loads, while later copies are destroyed. Init sets
 * frame settings, records the first-run date through UserData, starts the ads component with a
 * completion callback and reads the stored no-ads flag. Orientation is forced to portrait on
 * enable and whenever focus returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class AppManager : StateMachine {

    static AppManager _instance;

	public MySoundManager sounds;	

	[HideInInspector]
	public bool isNoAdsBought;

	public Camera mainCamera;

	public SocialServices social;

    public GameObject adsContainer;

    [HideInInspector]
    public ADS ads;

    [HideInInspector]
    public static int TODAY_DATE = -1;

    public bool firstRun;

    void Awake() {
        AppManager.initialize (this);
    }

    /// <summary>
    /// If this is read before any Awake, it finds a scene copy or builds one; that copy's own Awake
    /// later calls initialize with the same object, which is then neither re-initialized nor
    /// destroyed.
    /// </summary>
    public static AppManager instance {
		get {
			if (!_instance) {
				var instanceSearch = FindObjectOfType<AppManager>();
				if (instanceSearch != null) {
					AppManager.initialize(instanceSearch);
				} else {
					AppManager.initialize (new GameObject ("AppManager2").AddComponent<AppManager> ());
				}
			}
			return _instance;
		}
	}

	static void initialize(AppManager app) {
		if (_instance == null) {
			_instance = app;
			DontDestroyOnLoad(app.gameObject);
			_instance.init();
		} else if (app != _instance) {
			Destroy(app.gameObject);
		}
	}

    void OnEnable() {
        // Portrait by default
        Screen.orientation = ScreenOrientation.Portrait;
    }

    void OnApplicationFocus(bool status) {
        // Portrait by default
        if (status) {
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }




	static int getTodayValue () {
		DateTime now = DateTime.Now;
		// DayOfYear runs 1 to 366, so Year*1000+DayOfYear keeps days distinct and ordered: day 45
		// of year Y gives Y*1000+45, below any day of year Y+1.
		return now.Year * 1000 + now.DayOfYear;
	}

	void init() {
        // Set vSync - off, set app framerate - 60
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        QualitySettings.antiAliasing = 2;

        SceneManager.sceneLoaded += onSceneLoaded;
        TODAY_DATE = getTodayValue();
        // firstRun must be read before firstPlayedDate is set on the next line, or it would always
        // be false; only the first run sets it, so it keeps the first date.
        firstRun = UserData.firstPlayedDate == -1;
        if (firstRun) UserData.firstPlayedDate = TODAY_DATE;

        ads = adsContainer.AddComponent<YumiAdsAndroid>();
        ads.onInitialized = onAdsInit;
        ads.init();

        isNoAdsBought = UserData.isAdsOff;

        // Marks skin 0 unlocked on every start, although isSkinUnlocked already reports id 0 as
        // unlocked whatever is stored.
        UserData.unlockSkin(0);
	}

    void onAdsInit() {
        ads.banner(true);
    }


    protected override void onSceneLoaded (Scene scene, LoadSceneMode mode)
	{
	}
}
