/*
 * Holds one language's font, button text size and UI strings as a ScriptableObject asset.
 * LocaleController loads it by path and copies the fields into scene texts.
 */
using UnityEngine;

[System.Serializable]
public class LocaleSetting : ScriptableObject 
{
	public LocaleID localeID;
	public Font font;
	/// <summary>
	/// Applied only to FontControllers flagged as button text.
	/// </summary>
	public int buttonTextSize;
    
    
	[Header("------ Title screen ------")]
	[Space]

	public string TitleScren_play;
	public string TitleScren_score;		// SCORE
	public string TitleScren_best;		// BEST
	public string TitleScren_gameLogo10K;
	public string TitleScren_gameLogoTaps;	// Taps
	public string TitleScren_youMade;
	public string TitleScren_of;

	[Header("------ Shop screen ------")]
	[Space]
	public string Shop_select;
	public string Shop_title;

	[Header("------ Game screen ------")]
	[Space]
	// road markers
	[TextArea(2,2)]
	public string GameScreen_lastScore;
	[TextArea(2,2)]
	public string GameScreen_bestScore;
	[TextArea(2,2)]
	public string GameScreen_averageScore;

	public string ContinueScreen_continue;
	
	/// <summary>
	/// Shown on both the pause screen's continue button and the back-confirm continue button.
	/// </summary>
	public string Other_continue;

	[TextArea(2,2)]
	public string HighScore_wallText;
	[TextArea(2,2)]
	public string Coins_wallText;
	public string Coins_x2_buttonText;
	/// <summary>
	/// Also used as the rate dialog's decline text.
	/// </summary>
	public string No_thanks;
	public string Like_game;
	public string yes;
	/// <summary>
	/// Shared by the high-score restart button and the back-confirm restart button.
	/// </summary>
	public string restart;

	[Header("------ Tutorial ------")]
	[Space]
    public string Tutorial_0_tapNow;
	[TextArea(2,2)]
    public string Tutorial_1_journey;
	[TextArea(2,2)]
    public string Tutorial_2_tap3times;
	[TextArea(2,2)]
    public string Tutorial_3_tap2times;
	[TextArea(2,2)]
    public string Tutorial_4_coins;
	[TextArea(2,2)]
	public string Tutorial_5_youReady;
	/// <summary>
	/// Returned for tutorial id 6, after Tutorial_5_youReady for id 5.
	/// </summary>
	[TextArea(2,2)]
	public string Tutorial_5_journey;

	public string pause;
	public string quit_game;
	public string keep_tapping;
}
