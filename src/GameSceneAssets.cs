/*
 * Groups the scene objects, texts, buttons and animators that the game scene and its helpers drive
 * into one inspector-editable container. Headers only group the fields in the inspector. The shop
 * transition code reaches these through the game's assets field: it plays the Down and Up states
 * on the button, logo and sound animators, and toggles the plain shop back button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// Marking the class serializable lets Unity store and show these fields inside the component that
/// owns an instance.
/// </summary>
[System.Serializable]
public class GameSceneAssets  {
	[Header("Lobby")]
	public GameObject gameOver;
	public Text coinsTextGameOver;
	public GameObject youMade;
	public Text totalTaps;

    [Header("Game")]
    public GameObject game;
    
    public GameObject gameUI;
    public GameObject gameOverUI;
    public GameObject clickCanvas;
    public Text tapsCountText;
    public GameObject highscoreTapCanvas;
    /// <summary>
    /// The Base and Shadow texts come in pairs, one layered over the other for a drop-shadow look.
    /// </summary>
    public Text highscoreEffectValueBase;
    public Text highscoreEffectValueShadow;
    public Text coinsEffectValueBase;
    public Text coinsEffectValueShadow;
   
    public Transform platformsContainer;

	public Pool pool;
	
	[Header("Continue")]
	public GameObject continueScreen;
	public Text continueCounter;
	public Text continueResult;

	public LevelEndEffect effect;

	public GameObject preloadContainer;

    public Button replayButton;

    [Header("Shop")]
    public ShopController shop;

    public Button3D shopBtn;
    public Button3D shopBackBtn;
    /// <summary>
    /// Activated when the shop opens and deactivated when it closes, alongside the 3D shop buttons.
    /// </summary>
    public Button shopPlainBackButton;

    [Header("Options")]
    public GameObject options;
    public Button3D optionsBtn;
    public Button3D optionsBackBtn;

    /*  Buttons  */
    public Button3D optionsSoundBtn;

    public Button3D leaderboardBtn;        // leaderboard button in 3d

	[Header("Tutorial")]
	public TutorialController tutorial;
	public Button3D tutorialBtn;
    
	[Header("Pause")]
	public GameObject pauseScreen;
	public Image pauseBackground;
	
	[Header("Other")]
    public Button3D playBtn;
    public Button3D soundOnBtn;
    public Button3D soundOffBtn;
    public GameObject buttons3DWrapper;

	public Text gameCountdownText;
	public Canvas gameCountdownCanvas;

	public GameObject backConfirmScreen;
    
    [Header("Animators")]
    public Animator leaderboardButtonAnimator;
    public Animator tutorialButtonAnimator;
    public Animator playButtonAnimator;
    public Animator logoAnimator;
    public Animator soundAnimator;
    public Animator continueAnimator;
    public Animator pauseAnimator;

    public SfxData touchSound;

	public Image continueButton;
	
	public GameObject highScoreDoubleCoins;
	public GameObject highScoreResume;
	public Animator highscoreAnimator;

	public GameObject rateUsWindow;
	public GameObject quitWindow;
}
