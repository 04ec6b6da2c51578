/*
 * Static typed accessors over PlayerPrefs for scores, coins, skins, tutorial, rate-us, ads and
 * date flags. Each property reads with a fixed default when its key is absent and writes the value
 * back under one string key; booleans are stored as 1 or 0 and read as true only for 1. Only some
 * setters call PlayerPrefs.Save at once; the others leave their write pending until a later Save.
 * The key strings, with their two prefixes, are the stored identity of each value.
 */
using UnityEngine;

public class UserData {
    /// <summary>
    /// Changing any key string leaves values saved under the old key unread, so each player's
    /// stored value falls back to the getter's default.
    /// </summary>
    static string RATE_US_CLICKED = "AppManager.PlayerPref.RATE_US_CLICKED";

    static string CURRENT_PLATFORM_ID = "AppManager.PlayerPref.CURRENT_PLATFORM_ID";

    public static int rateUsClicked {
        get {
            return PlayerPrefs.GetInt(RATE_US_CLICKED, 0);
        }
        set {
            PlayerPrefs.SetInt(RATE_US_CLICKED, value);
        }
    }

    /// <summary>
    /// Save runs after DeleteAll, so the deletion is stored and every getter returns its default until
    /// values are set again.
    /// </summary>
    public static void reset() {
        // DeleteAll removes every PlayerPrefs key the app has, not only the ones named in this
        // class.
        PlayerPrefs.DeleteAll ();
        PlayerPrefs.Save ();
    }

    public static int lastScore {
        get {
            return PlayerPrefs.GetInt (LAST_SCORE, 0);
        }

        // Saves at once, unlike bestScore and averageScore, whose writes stay pending until a
        // later Save.
        set {
            PlayerPrefs.SetInt (LAST_SCORE, value);
            PlayerPrefs.Save ();
        }
    }

    public static bool tutorialCoinsGiven {
        get {
            return (PlayerPrefs.GetInt (TUTORIAL_COINS_GIVEN, 0) == 1);
        }

        set {
            PlayerPrefs.SetInt (TUTORIAL_COINS_GIVEN, (value ? 1 : 0));
            PlayerPrefs.Save ();
        }
    }


    public static int bestScore {
		get {
            return PlayerPrefs.GetInt (BEST_SCORE, 0);
        }
		set {
			// No Save here; the new best reaches disk only when some later PlayerPrefs.Save runs,
			// such as the one inside the coins setter.
			PlayerPrefs.SetInt (BEST_SCORE, value);
		}
	}

	public static int averageScore {
		get {
            return PlayerPrefs.GetInt (MID_SCORE, 0);
        }
        set {
			PlayerPrefs.SetInt (MID_SCORE, value);
		}
	}

	public static int unlockedSkins {
		get {
			// Defaults to 1 rather than 0, so an untouched profile counts one skin.
			return PlayerPrefs.GetInt (SKINS_AMOUNT, 1);
		}
		set {
			PlayerPrefs.SetInt (SKINS_AMOUNT, value);
			PlayerPrefs.Save ();
		}
	}

	public static int coins {
		get {
			return PlayerPrefs.GetInt (COINS, 0);
		}
		set {
			PlayerPrefs.SetInt (COINS, value);
			// Saves at once, so a coin change persists even if the app is killed right after.
			PlayerPrefs.Save ();
		}
	}

	public static void unlockSkin(int id) {
		// The key is built per id by appending it to the prefix: id 3 gives
		// UserData.PlayerPref.SKIN_UNLOCKED_3. No Save follows.
		PlayerPrefs.SetInt (SKIN_UNLOCKED + id, 1);
	}

	public static bool isSkinUnlocked(int id) {
		// Skin 0 reads as unlocked whatever is stored, so it stays available even after reset.
		if (id == 0) {
			return true;
		}
		return (PlayerPrefs.GetInt (SKIN_UNLOCKED + id, 0) == 1);
	}


	public static int selectedSkin {
		get {
			// Defaults to 0, the skin that isSkinUnlocked always reports as unlocked.
			return PlayerPrefs.GetInt (SKIN_SELECTED, 0);
		}
		set {
			PlayerPrefs.SetInt (SKIN_SELECTED, value);
		}
	}


	public static bool firstTutorialPassed {
		get {
			return (PlayerPrefs.GetInt (FIRST_TUTORIAL_PASSED, 0) == 1);
		}
		set {
			PlayerPrefs.SetInt (FIRST_TUTORIAL_PASSED, (value ? 1 : 0));
			PlayerPrefs.Save ();
		}
	}

	public static int totalTaps {
		get {
            return PlayerPrefs.GetInt (TOTAL_TAPS, 0);
        }
		set {
			PlayerPrefs.SetInt (TOTAL_TAPS, value);
		}
	}

	public static string platformSkinId {
		get {
			// Defaults to the string default when nothing is stored; material uses the same
			// fallback.
			return PlayerPrefs.GetString (CURRENT_PLATFORM_ID, "default");
		}
		set {
			PlayerPrefs.SetString (CURRENT_PLATFORM_ID, value);
		}
	}

	public static int highscoreIndex {
		get {
			return PlayerPrefs.GetInt (HIGHSCORE_INDEX, 0);
		}
		set {
			PlayerPrefs.SetInt (HIGHSCORE_INDEX, value);
			PlayerPrefs.Save ();
		}
	}

	public static bool coinsGivenAtStart {
		get {
			return (PlayerPrefs.GetInt (COINS_GIVEN_AT_START, 0) == 1);
		}
		set {
			// Same encoding as the ternary setters: true stores 1, false stores 0, and then it
			// saves.
			if (value) {
				PlayerPrefs.SetInt (COINS_GIVEN_AT_START, 1);
			} else {
				PlayerPrefs.SetInt (COINS_GIVEN_AT_START, 0);
			}
			PlayerPrefs.Save ();
		}
	}

	public static bool freeContinueGiven {
		get {
			return (PlayerPrefs.GetInt (CONTINUE_GIVEN_FREE, 0) == 1);
		}
		set {
			if (value) {
				PlayerPrefs.SetInt (CONTINUE_GIVEN_FREE, 1);
			} else {
				PlayerPrefs.SetInt (CONTINUE_GIVEN_FREE, 0);
			}
			PlayerPrefs.Save ();
		}
	}
			

	public static bool isTutorShown {
		get {
			return (PlayerPrefs.GetInt (TUTOR_SHOWN, 0) == 1);
		}
		set {
			// Unlike firstTutorialPassed, this setter does not save.
			PlayerPrefs.SetInt (TUTOR_SHOWN, (value ? 1 : 0));
		}
	}

	public static int rateUsCloseDate {
		get {
			// Defaults to 0, while firstRateUsDate defaults to -1; code that tells unset from set
			// must use the matching sentinel.
			return PlayerPrefs.GetInt (CLOSE_RATEUS_WINDOW, 0);
		}
		set {
			PlayerPrefs.SetInt (CLOSE_RATEUS_WINDOW, value);
		}
	}

	public static int firstRateUsDate {
		get {
			return PlayerPrefs.GetInt (FIRST_RATEUS_DATE, -1);
		}
		set {
			PlayerPrefs.SetInt (FIRST_RATEUS_DATE, value);
		}
	}

	public static string material {
		get {
			return PlayerPrefs.GetString (SELECTED_MATERIAL, "default");
		}
		set {
			PlayerPrefs.SetString (SELECTED_MATERIAL, value);
		}
	}

	public static int selectedGalleryItem {
		get {
			return PlayerPrefs.GetInt (SELECTED_ITEM, 0);
		}
		set {
			PlayerPrefs.SetInt (SELECTED_ITEM, value);
		}
	}

	public static int hiscoreCount {
		get {
			return PlayerPrefs.GetInt (HISCORE_NUM, 0);
		}
		set {
			PlayerPrefs.SetInt (HISCORE_NUM, value);
		}
	}

	public static bool showRateAgain {
		get {
			return PlayerPrefs.GetInt (SHOW_RATE, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (SHOW_RATE, (value ? 1 : 0));
		}
	}

	public static string rateTimeout {
		get {
			return PlayerPrefs.GetString (RATE_TIMEOUT, string.Empty);
		}
		set {
			PlayerPrefs.SetString (RATE_TIMEOUT, value);
		}
	}

	public static bool isAdsOff
	{
		get 
		{
			// AppManager.init copies this into isNoAdsBought once, so a later write here does not
			// change that copy.
			return PlayerPrefs.GetInt(NO_ADS, 0) == 1; 
		}
		set 
		{
			PlayerPrefs.SetInt(NO_ADS, (value ? 1 : 0));
		}
	}

	public static int totalFigures
	{
		get { return PlayerPrefs.GetInt(TOTAL_FIGURES, 0); }
		set { PlayerPrefs.SetInt(TOTAL_FIGURES, value); }
	}

	public static int nextHundred
	{
		// Defaults to 100 when unset, unlike the zero defaults around it.
		get { return PlayerPrefs.GetInt(HUNDRED_FIGURES, 100); }
		set { PlayerPrefs.SetInt(HUNDRED_FIGURES, value); }
	}
	

	public static bool isBoughtCube
	{
		get {
			return PlayerPrefs.GetInt (CUBE_BOUGHT, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (CUBE_BOUGHT, (value ? 1 : 0));
		}
	}

	public static int tutorialLaunched {
		get {
            return PlayerPrefs.GetInt (TUTOR_LAUNCHED, 0);
        }
		set {
			PlayerPrefs.SetInt (TUTOR_LAUNCHED, value);
		}
	}

    public static bool giftRecieved {
        get {
            return PlayerPrefs.GetInt(GIFT_RECIEVED, 0) == 1;
        }
        set {
            PlayerPrefs.SetInt(GIFT_RECIEVED, (value?1:0));
        }
    }


	public static int lastPlayedDate {
		get {
			return PlayerPrefs.GetInt (LAST_PLAYED_DATE, -1);
		}
		set {
			PlayerPrefs.SetInt (LAST_PLAYED_DATE, value);
		}
	}

	public static int firstPlayedDate {
		get {
			// -1 means never set; AppManager.init treats -1 as the first run and then stores its
			// TODAY_DATE value, Year*1000+DayOfYear, here.
			return PlayerPrefs.GetInt (FIRST_PLAYED_DATE, -1);
		}
		set {
			PlayerPrefs.SetInt (FIRST_PLAYED_DATE, value);
		}
	}

	public static int bigHiscoreCount {
		get {
			return PlayerPrefs.GetInt (BIG_HISCORE_COUNT, 0);
		}
		set {
			PlayerPrefs.SetInt (BIG_HISCORE_COUNT, value);
		}
	}

	public static int todayGameovers {
		// Holds whatever count callers write; nothing in this class resets it per day.
		get {
			return PlayerPrefs.GetInt (TODAY_GAMEOVERS_COUNT, 0);
		}
		set {
			PlayerPrefs.SetInt (TODAY_GAMEOVERS_COUNT, value);
		}
	}
		

	/// <summary>
	/// Static initializers run before any UserData member is used, so keys declared below the
	/// properties are ready when a getter first reads them.
	/// </summary>
	private static string BEST_SCORE = ("UserData.PlayerPref.BEST_SCORE");
	private static string LAST_SCORE = ("UserData.PlayerPref.LAST_SCORE");
	private static string MID_SCORE = ("UserData.PlayerPref.MID_SCORE");
	private static string COINS = ("UserData.PlayerPref.COINS");
	private static string SKINS_AMOUNT = ("UserData.PlayerPref.SKINS_AMOUNT");
	/// <summary>
	/// A prefix, not a full key: unlockSkin and isSkinUnlocked append the skin id to it.
	/// </summary>
	private static string SKIN_UNLOCKED = ("UserData.PlayerPref.SKIN_UNLOCKED_");
	private static string SKIN_SELECTED = ("UserData.PlayerPref.SKIN_SELECTED");
	private static string FIRST_TUTORIAL_PASSED = ("UserData.PlayerPref.FIRST_TUTORIAL");

	/// <summary>
	/// Keys from here on use the AppManager.PlayerPref prefix although UserData owns them; the
	/// prefix is part of each stored key, so it has to stay as written.
	/// </summary>
	private static string TOTAL_TAPS = ("AppManager.PlayerPref.TOTAL_TAPS");
	private static string TUTORIAL_COINS_GIVEN = ("AppManager.PlayerPref.TUTORIAL_COINS_GIVEN");
    private static string COINS_GIVEN_AT_START = ("AppManager.PlayerPref.COINS_GIVEN_AT_START");
    private static string CONTINUE_GIVEN_FREE = ("AppManager.PlayerPref.CONTINUE_GIVEN_FREE");
    private static string REWARDABLE_CONTINUE_COUNTER = ("AppManager.PlayerPref.REWARDABLE_CONTINUE_COUNTER");

    private static string HIGHSCORE_INDEX = ("AppManager.PlayerPref.HIGHSCORE_INDEX");

    private static string TUTOR_SHOWN = ("AppManager.PlayerPref.TUTOR_SHOWN");

    private static string CLOSE_RATEUS_WINDOW = ("AppManager.PlayerPref.CLOSE_RATEUS_WINDOW");
    private static string FIRST_RATEUS_DATE = ("AppManager.PlayerPref.FIRST_RATEUS_DATE");

	private static string SELECTED_MATERIAL = ("AppManager.PlayerPref.SELECTED_MATERIAL");
	private static string UNLOCKED_MATERIAL = ("AppManager.PlayerPref.UNLOCKED_MATERIAL_");
	
	private static string TOTAL_FIGURES = ("AppManager.PlayerPref.TOTAL_FIGURES");
	private static string HUNDRED_FIGURES = ("AppManager.PlayerPref.HUNDRED_FIGURES");
	private static string CUBE_BOUGHT = ("AppManager.PlayerPref.CUBE_BOUGHT");
	private static string GIFT_RECIEVED = ("AppManager.PlayerPref.GIFT_RECIEVED");
	private static string TUTOR_LAUNCHED = ("AppManager.PlayerPref.TUTOR_LAUNCHED");

	private static string LAST_PLAYED_DATE = ("AppManager.PlayerPref.LAST_PLAYED_DATE");
	private static string FIRST_PLAYED_DATE = ("AppManager.PlayerPref.FIRST_PLAYED_DATE");
	private static string BIG_HISCORE_COUNT = ("AppManager.PlayerPref.BIG_HISCORE_COUNT");
	private static string TODAY_GAMEOVERS_COUNT = ("AppManager.PlayerPref.TODAY_GAMEOVERS_COUNT");
	

	private static string HIGHSCORE = ("AppManager.PlayerPref.HIGHSCORE");
	private static string NO_ADS = ("AppManager.PlayerPref.NO_ADS");
	private static string BOUGHT_ITEM = ("AppManager.PlayerPref.BOUGHT_ITEM_");
	private static string SELECTED_ITEM = ("AppManager.PlayerPref.SELECTED_ITEM");
	private static string HISCORE_NUM = ("AppManager.PlayerPref.HISCORE_NUM");
	private static string SHOW_RATE = ("AppManager.PlayerPref.SHOW_RATE");
	private static string RATE_TIMEOUT = ("AppManager.PlayerPref.RATE_TIMEOUT");
}
