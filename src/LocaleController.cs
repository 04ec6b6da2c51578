/*
 * Picks a LocaleSetting asset at startup and pushes its strings and font into the scene's UI
 * texts. If simulateLocale is Default, it follows the device language. The three Chinese system
 * languages load the CN asset and any other language loads EN. Otherwise it loads the asset named
 * after the chosen enum member. Other code reads the shared instance to fetch the current locale's
 * font, tutorial lines, road-marker labels, logo text and score lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocaleController : MonoBehaviour {

	/// <summary>
	/// The first instance to wake is kept; later ones only log an error and stay unregistered.
	/// </summary>
	static LocaleController _instance;
	/// <summary>
	/// A value other than Default forces a locale regardless of the device language.
	/// </summary>
	public LocaleCode simulateLocale;
	/// <summary>
	/// Read by FontController and every method here, so it must be loaded before they run.
	/// </summary>
	public LocaleSetting currentLocale;
	
	// title screen
	[Space]
	public Text TitleScren_play;
	public Text TitleScren_score;
	public Text TitleScren_best;
	public Text TitleScren_gameLogo10KTaps;
	public Text TitleScren_gameLogo10KTapsShadow;
	public Text TitleScren_youMade;
	public Text TitleScren_of;
	
	// high score
	public Text HighScore_wallText;
	public Text HighScore_wallTextShadow;
	public Text HighScore_Coinsx2;
	public Text HighScore_No_thanks;
	public Text HighScore_restart;
	public Text Coins_wallText;
	public Text Coins_wallTextShadow;

	// shop screen
	public Text Shop_select;
	public Text Shop_title;
	public Text Shop_titleShadow;
	
	// continue screen
	public Text ContinueScreen_continue;
	
	// rate screen
	public Text Rate_title;
	public Text Rate_yes;
	public Text Rate_no;
	
	// pause
	public Text Pause_title;
	public Text Pause_continue;
	
    public Text BackConfirmContinue;
    public Text BackConfirmRestart;
	public Text quit_yesbutton;
	public Text quit_nobutton;

	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}else
		{
			Debug.LogError("Locale controller allowed only one instance\n"+this.name);
		}
	}

	// Use this for initialization
	void Start () 
	{
		// find language
        if(simulateLocale == LocaleCode.Default)
        {
            if( 
                Application.systemLanguage == SystemLanguage.Chinese ||
                Application.systemLanguage == SystemLanguage.ChineseSimplified ||
                Application.systemLanguage == SystemLanguage.ChineseTraditional
                )
            {
                // Resources.Load resolves this path under a Resources folder in the project.
                currentLocale = Resources.Load<LocaleSetting>("Locale/Locale_CN");
            }else
            {
                currentLocale = Resources.Load<LocaleSetting>("Locale/Locale_EN");
            }
        }else
        {
            // The enum member's name completes the asset path, so a member named EN loads the same
            // asset as the English fallback.
            currentLocale = Resources.Load<LocaleSetting>("Locale/Locale_"+simulateLocale.ToString());
        }
		
		// update font (per object on scene)
		updateFonts();
		
		// update text (per object on scene)
		updateTexts();
	}
	
	void updateFonts()
	{
		// FindObjectsOfType returns only active objects; inactive ones pick up the font through
		// their own OnEnable when shown.
		FontController[] controllers = FindObjectsOfType<FontController>();
		for(int i=0; i<controllers.Length; i++)
		{
			controllers[i].RefreshFont();
		}
	}
	
	public static LocaleController instance
	{
		get
		{
			return _instance;
		}
	}
	
	public void updateTexts () {
		TitleScren_play.text = currentLocale.TitleScren_play;
		TitleScren_youMade.text = currentLocale.TitleScren_youMade;
		TitleScren_of.text = currentLocale.TitleScren_of;

		Shop_select.text = currentLocale.Shop_select;
		Shop_title.text = currentLocale.Shop_title;
		// Each shadow text gets the same string as the text it sits under.
		Shop_titleShadow.text = currentLocale.Shop_title;

		ContinueScreen_continue.text = currentLocale.ContinueScreen_continue;

		HighScore_wallText.text = currentLocale.HighScore_wallText;
		HighScore_wallTextShadow.text = currentLocale.HighScore_wallText;

		Coins_wallText.text = currentLocale.Coins_wallText;
		Coins_wallTextShadow.text = currentLocale.Coins_wallText;
		HighScore_Coinsx2.text = currentLocale.Coins_x2_buttonText;
		HighScore_No_thanks.text = currentLocale.No_thanks;
		HighScore_restart.text = currentLocale.restart;

		Rate_title.text = currentLocale.Like_game;
		Rate_yes.text = currentLocale.yes;
		// The rate dialog's no button reuses the No_thanks string from the high-score screen.
		Rate_no.text = currentLocale.No_thanks;

		Pause_title.text = currentLocale.pause;
		Pause_continue.text = currentLocale.Other_continue;
        BackConfirmContinue.text = currentLocale.Other_continue;
        BackConfirmRestart.text = currentLocale.restart;

		quit_yesbutton.text = currentLocale.quit_game;
        quit_nobutton.text = currentLocale.keep_tapping;
	}

	public void updateTitleScoreValues()
	{
		// The label and the stored score are joined by a space, e.g. a label of BEST and a best
		// score of 42 give "BEST 42".
		TitleScren_best.text = currentLocale.TitleScren_best + " " + UserData.bestScore.ToString();
		TitleScren_score.text = currentLocale.TitleScren_score + " " + UserData.lastScore.ToString();
	}

	public void updateLogo()
	{
		string text = string.Empty; 
		// The check is strictly greater, so exactly 10000 taps still gets the plain logo. Above
		// that, the first line is wrapped in a rich-text color tag, with a different color for the
		// shadow.
		if(UserData.totalTaps > 10000)
		{
			text = "<color=\"#FCD614\">" + currentLocale.TitleScren_gameLogo10K + "</color>\n"+currentLocale.TitleScren_gameLogoTaps;
			TitleScren_gameLogo10KTaps.text = text;
			
			text = "<color=\"#F6A539\">" + currentLocale.TitleScren_gameLogo10K + "</color>\n"+currentLocale.TitleScren_gameLogoTaps;
			TitleScren_gameLogo10KTapsShadow.text = text;
		}else
		{
			text = currentLocale.TitleScren_gameLogo10K+"\n"+currentLocale.TitleScren_gameLogoTaps;
			TitleScren_gameLogo10KTaps.text = text;
			TitleScren_gameLogo10KTapsShadow.text = text;
		}
	}

    public void localizePlatformHigh(RoadBlock road)
    {
		// Both side markers of a road block show the same label.
		road.markerLeftText.text = currentLocale.GameScreen_bestScore;
		road.markerRightText.text = currentLocale.GameScreen_bestScore;
    }
    public void localizePlatformLast(RoadBlock road)
    {
		road.markerLeftText.text = currentLocale.GameScreen_lastScore;
		road.markerRightText.text = currentLocale.GameScreen_lastScore;
    }
    public void localizePlatformAverage(RoadBlock road)
    {
		road.markerLeftText.text = currentLocale.GameScreen_averageScore;
		road.markerRightText.text = currentLocale.GameScreen_averageScore;
    }

	/// <summary>
	/// Ids 0 to 6 map to tutorial steps; id 6 returns Tutorial_5_journey.
	/// </summary>
	public string getTutorialMessage(int id)
	{
		switch(id)
		{
		case 0:
			return currentLocale.Tutorial_0_tapNow;
		case 1:
			return currentLocale.Tutorial_1_journey;
		case 2:
			return currentLocale.Tutorial_2_tap3times;
		case 3:
			return currentLocale.Tutorial_3_tap2times;
		case 4:
			return currentLocale.Tutorial_4_coins;
		case 5:
			return currentLocale.Tutorial_5_youReady;
		case 6:
			return currentLocale.Tutorial_5_journey;
		}
		// Any other id yields an empty string instead of an error.
		return string.Empty;
	}
}
