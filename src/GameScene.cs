/*
 * Builds an endless path of pooled road blocks that alternates between running along +x and +z,
 * puts numbered gates, coins and score markers on it, and switches the menu, tutorial, play,
 * continue, options and shop screens through AppManager. InitLevel lays 40 blocks with
 * AddPlatform. After each move, playerMoveComplete advances the current and target blocks. When
 * the target block has a gate, hitPlatform checks the player's tap count against the gate number:
 * a match collects the gate and a miss crashes the player. After a crash the player either gets
 * one rewarded-ad continue or showGameOver, which updates the saved scores and schedules an
 * interstitial or a rate-us prompt. The _levelInitialized flag is cleared on a crash, on leaving a
 * run and at the end of the tutorial, so the next StateMain rebuilds the path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KHD;

public class GameScene : BaseScene
{
    public const float DISTANCE_BETWEEN_PLATFORMS = 1.5f;

    private AppManager _app;
    /// <summary>
    /// Filled from colors in Awake. getRandomColor reorders it so the color it last returned sits
    /// at index 0.
    /// </summary>
    private List<Color> colorsList = new List<Color>();

    public GameSceneAssets assets;
    public Player player;
    public CameraFollow cameraMovement;
    public Color[] colors;

    /// <summary>
    /// Tail of the block chain; AddPlatform links each new block after it.
    /// </summary>
    RoadBlock _lastPlatform;
    /// <summary>
    /// Block the player is heading to; gate checks run against this block.
    /// </summary>
    RoadBlock _targetPlatform;
    /// <summary>
    /// Block the player stands on, marked visited.
    /// </summary>
    RoadBlock _currentPlatform;

    /// <summary>
    /// Live blocks in path order; playerMoveComplete drops the head and appends at the tail.
    /// </summary>
    List<RoadBlock> _platforms = new List<RoadBlock>();
    /// <summary>
    /// Uncollected gates in spawn order, which is path order, so the next gate to reach is always
    /// at index 0.
    /// </summary>
    List<CubeGate> _gates = new List<CubeGate>();

    int[] colorIndexes;

    int _prevGateNumber = 1;
    int _curPlatformIndex = 0;
    int lastColorIndex = 0;
    /// <summary>
    /// Blocks still to lay before the next gate; the block laid when this reaches 0 gets the gate.
    /// Coins only go on blocks laid while it is above 0.
    /// </summary>
    int _skipBeforeGates = 0;
    /// <summary>
    /// Blocks left in the current straight run before the direction flips.
    /// </summary>
    int _blockSize = 50;
    /// <summary>
    /// Pitch step of the tap sound: rises by one per tap up to 9 and drops back to 0 when a gate is
    /// collected.
    /// </summary>
    int _tapSound = 0;

    int _spawnedGatesCounter = 0;
    int _collectedGatesCounter = 0;
    /*Gates logic*/
    bool _isRightDirection = true;
    /*Sound logic*/
    bool tapSoundUp = true;

    public Skin[] skinsRoster;
    CubeGate _gateToBreak;

    GameObject _gatePrefab;

    int _lastCollectedGateNumber = 0;

    /// <summary>
    /// Number the next spawned gate will carry; _prevGateNumber holds the number of the gate
    /// spawned last.
    /// </summary>
    int _nextGateNumber = 0;

    bool _showLastscore = false;
    bool _showAverageScore = false;
    bool _showHighscore = false;
    /// <summary>
    /// A value of -1 or 0 leaves the marker inactive; AddPlatform counts it down only while it is
    /// above 0 and shows the marker on the block where it reaches 0.
    /// </summary>
    int _skipToLastscore = -1;
    int _skipToAveragescore = -1;
    int _skipToHighscore = -1;
    int _segIndex = 0;
    /// <summary>
    /// Lengths of the first four straight runs; after these, each run is 1 to 6 blocks long.
    /// </summary>
    int[] predfinedSegmentLengths = new int[] { 5, 4, 5, 5 };

    /// <summary>
    /// Only skin 0 turns on player colorizing. The chosen id is saved as the selected skin.
    /// </summary>
    public void useSkin(int id)
    {
        GameObject skinObj = Instantiate(skinsRoster[id].commonView);
        player.colorize = id == 0;
        player.setSkin(skinObj);
        UserData.selectedSkin = id;
    }

    public void SelectSkinInShop(int id)
    {
        useSkin(id);
        onBackFromShopClick();
    }

    /// <summary>
    /// With the fields below, controls coin spawning: after skipBeforeCoin blocks, each eligible
    /// block gets a coin with chance (step/max)^2. Example with max 10: step 1 gives 0.01 and step
    /// 5 gives 0.25. At step 10 the chance is 1, so a coin is certain by then.
    /// </summary>
    private int _coinChanceStep = 1;
    private int _coinChanceStepsMax = 10;
    private int skipBeforeCoin = 10;
    public int coinRandMin = 10;
    public int coinRandMax = 20;

    float _startAngle;

    public List<RoadBlock> Platforms
    {
        get
        {
            return _platforms;
        }
    }

    public RoadBlock CurrentPlatform
    {
        get
        {
            return _currentPlatform;
        }
    }

    /// <summary>
    /// Number of ordinary (non-highscore) game overs between interstitial attempts.
    /// </summary>
    private int SKIP_INTERSTITIAL_GAMES = 2;
    private int _interstitialCounter = 0;
    private bool _allowToStartGame = true; 
    /// <summary>
    /// Counts game overs down; rate-us is offered once it drops below 0.
    /// </summary>
    private int _rateUsCounter = 10;

    /// <summary>
    /// Set after a rewarded continue so that a second crash in the same run goes straight to game
    /// over; StateMain clears it.
    /// </summary>
    bool isContinued = false;

    Coroutine continueCounterCoroutine = null;

    bool _levelInitialized = false;
    public bool LockedForAnimation { get; set; }
    private ShopAnimationManager _shopAnimationManager;

    /// <summary>
    /// Starts the interstitial countdown full, so the first game over can't show an ad. The shop is
    /// initialised before its animation manager is built from it.
    /// </summary>
    void Awake()
    {
        _app = AppManager.instance;
        _app.currentScene = this;
        _interstitialCounter = SKIP_INTERSTITIAL_GAMES;

        ScreenUtils.init(7);

        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;
        QualitySettings.antiAliasing = 2;

        for (var i = 0; i < colors.Length; i++)
        {
            colorsList.Add(colors[i]);
        }
        _play10KEffect = false;

        _gatePrefab = Resources.Load<GameObject>("Prefabs/Cube");

        UserData.lastScore = 0;

        setDelegates();
        updateMoneyData();
        LocaleController.instance.updateTitleScoreValues();
        
        assets.shop.Init(this);
        _shopAnimationManager = new ShopAnimationManager(this, assets.shop);
    }

    /// <summary>
    /// Runs only when AppManager did not restore a state of its own. It applies the saved skin and
    /// opens the main screen, or the tutorial if it has never been passed.
    /// </summary>
    void Start()
    {
        if (!_app.setStateAfterStart())
        {
            useSkin(UserData.selectedSkin);
            if (UserData.firstTutorialPassed)
            {
                _app.StateMain();
            }
            else
            {
                _app.StateTutorial();
            }
        }
    }

    /// <summary>
    /// Escape opens the back confirmation during an unpaused run, or the quit window on the main
    /// screen.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (_app.isState(State.Play) && !_paused)
                ShowBackConfirm();

            if (_app.isState(State.Main))
                ShowQuitConfirm();
        }
    }

    private void ShowQuitConfirm()
    {
        assets.quitWindow.SetActive(true);
    }

    public void returnToGameFromQuit()
    {
        assets.quitWindow.SetActive(false);
    }

    public void quit()
    {
        Application.Quit();
    }    

    private bool _paused = false;
    /// <summary>
    /// Pauses only a running game or tutorial that is not already paused, so this and the focus
    /// callback can't stack pauses.
    /// </summary>
    void OnApplicationPause(bool p)
    {
        if (p && !_paused)
        {
            if (_app.isState(State.Play) || _app.isState(State.Tutorial))
                pauseGame(true);
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus && !_paused)
        {
            if (_app.isState(State.Play) || _app.isState(State.Tutorial))
                pauseGame(true);
        }
    }

    /// <summary>
    /// Three buttons (on, off and the options button) share the same sound toggle.
    /// </summary>
    void setDelegates()
    {
        assets.playBtn.OnClickEvent = onPlayClick;
        assets.shopBtn.OnClickEvent = onShopClick;
        assets.shopBackBtn.OnClickEvent = onBackFromShopClick;
        
        assets.soundOnBtn.OnClickEvent = onSoundToggle;
        assets.soundOffBtn.OnClickEvent = onSoundToggle;
        assets.optionsBtn.OnClickEvent = onOptionsClick;
        assets.optionsBackBtn.OnClickEvent = onBackFromOptionsClick;
        assets.optionsSoundBtn.OnClickEvent = onSoundToggle;

        assets.tutorialBtn.OnClickEvent = onTutorialButtonClick;
        assets.leaderboardBtn.OnClickEvent = onLeaderboardClick;
    }

    private void onLeaderboardClick()
    {
        _app.social.showLeaderboard();
    }

    /// <summary>
    /// Exactly one of the two buttons is visible, matching the current mute state.
    /// </summary>
    void SetSoundButtons()
    {
        assets.soundOnBtn.gameObject.SetActive(!_app.sounds.isSoundMuted);
        assets.soundOffBtn.gameObject.SetActive(_app.sounds.isSoundMuted);
    }

    void onSoundToggle()
    {
        _app.sounds.ToggleSFX();
        SetSoundButtons();
    }

    /// <summary>
    /// Every state method starts from this blank slate and then enables only its own screens.
    /// </summary>
    void hideAll()
    {
        assets.rateUsWindow.SetActive(false);
        assets.gameUI.SetActive(false);
        assets.gameOverUI.SetActive(false);
        assets.clickCanvas.SetActive(false);
        assets.continueScreen.SetActive(false);
        assets.shop.gameObject.SetActive(false);
        assets.options.gameObject.SetActive(false);
        assets.highscoreTapCanvas.SetActive(false);
        assets.pauseScreen.SetActive(false);
        assets.tutorial.Wrapper.gameObject.SetActive(false);
        assets.gameCountdownCanvas.gameObject.SetActive(false);
        assets.backConfirmScreen.SetActive(false);
        assets.quitWindow.SetActive(false);
    }

    public override void StateMain()
    {
        hideAll();

        SetSoundButtons();

        assets.gameOverUI.SetActive(true);

        isContinued = false;
        
        _collectedCoins = 0;
        // Only acts if showGameOver did not already fold this score in and zero it; zeroes it too,
        // so a run left through the back confirmation is folded in once.
        if (_lastCollectedGateNumber > 0)
        {
            UserData.averageScore = (UserData.averageScore + _lastCollectedGateNumber) / 2;
            _lastCollectedGateNumber = 0;
        }
        LocaleController.instance.updateTitleScoreValues();

        // The "you made" label is shown only once any total has been recorded.
        assets.youMade.SetActive(UserData.totalTaps > 0);
        assets.totalTaps.text = UserData.totalTaps.ToString();
        // showGameOver raises _play10KEffect on the run that pushes the total past 10000.
        if (_play10KEffect)
            StartCoroutine(waitAndShow10kEffect());
        else
            LocaleController.instance.updateLogo();


        // The path is rebuilt only after something cleared _levelInitialized. Otherwise the
        // existing path is kept and only the camera returns to the origin.
        if (!_levelInitialized)
            InitLevel();
        cameraMovement.setPosition(Vector3.zero);
    }

    public override void StateTutorial()
    {
        hideAll();
        assets.tutorial.Wrapper.gameObject.SetActive(true);
        assets.tutorial.Init(this);
        assets.tutorial.StateEntry();
    }

    public void OnTutorialOver()
    {
        // Clearing the flag makes StateMain rebuild the path the tutorial used. Setting
        // tutorialCoinsGiven stops later tutorial coins from counting in collectCoin.
        _levelInitialized = false;
        UserData.firstTutorialPassed = true;
        UserData.tutorialCoinsGiven = true;
        _app.StateMain();
    }

    public override void StatePlay()
    {
        hideAll();

        assets.gameUI.SetActive(true);

        assets.clickCanvas.SetActive(true);
        // The player turns toward the target block set by InitLevel or
        // ContinueAfterRewardableWatched before play starts.
        player.rotateThenStartPlay(_targetPlatform);
    }

    /// <summary>
    /// Only releases the input lock; ShopAnimationManager handles the shop visuals.
    /// </summary>
    public override void StateShop()
    {
        LockedForAnimation = false;
    }

    public override void StateOptions()
    {
        hideAll();

        assets.options.SetActive(true);


        // The camera drop and the hiding of the game-over UI happen only when the app is not
        // already in Options.
        if (!_app.isState(State.Options))
        {
            Vector3 targetPos = new Vector3(0, -20, 0);
            cameraMovement.setTarget(targetPos);
            assets.gameOverUI.SetActive(false);
        }
    }

    public override void StateContinue()
    {
        assets.gameUI.SetActive(false);        
        assets.continueScreen.gameObject.SetActive(true);
        // The continue screen repeats the tap count shown in the game UI.
        assets.continueResult.text = assets.tapsCountText.text;

        assets.continueAnimator.Play("Show");

        // The continue button also appears later, when a rewarded ad finishes loading while this
        // screen is open.
        _app.ads.onRewardableLoadedListener = updateContinueButton;
        updateContinueButton();
    }

    void updateContinueButton()
    {
        assets.continueButton.gameObject.SetActive(_app.ads.isRewardableLoaded());
    }

    public void onPlayClick()
    {
        _app.StatePlay();
    }

    public void onTutorialButtonClick()
    {
        if (!LockedForAnimation && _app.isState(State.Main))
        {
            hideAll();
            _app.StateTutorial();
        }
    }

    /// <summary>
    /// Where the in-game popup is used, it is shown only if the user has never clicked rate-us;
    /// otherwise RateUsButton handles the request.
    /// </summary>
    public void showRateUs()
    {
        if (RateUsButton.showPopupAonAndroidOrOldIOs())
        {
            if (UserData.rateUsClicked == 0)
            {
                assets.rateUsWindow.SetActive(true);
            }
        }
        else
        {
            RateUsButton.showRateUs();
        }
    }

    public void hideRateUs()
    {
        assets.rateUsWindow.SetActive(false);
    }

    public void onShopClick()
    {
        if (!LockedForAnimation && _app.isState(State.Main))
        {
            hideAll();
            _shopAnimationManager.ShowShop();
        }
    }

    public void onBackFromShopClick()
    {
        if (!LockedForAnimation && _app.isState(State.Shop))
        {
            _shopAnimationManager.HideShop();
        }
    }

    public void onOptionsClick()
    {
        if (!LockedForAnimation && _app.isState(State.Main))
        {
            _app.StateOptions();
        }
    }

    public void onBackFromOptionsClick()
    {
        if (_app.isState(State.Options))
        {
            _app.StateMain();
        }
    }

    /// <summary>
    /// The index is drawn from 1 to Count-1 because the int overload of Random.Range excludes its
    /// maximum. The picked color then moves to the front. Example: [A,B,C] with index 2 returns C
    /// and leaves [C,A,B], so C can't be picked next time.
    /// </summary>
    public Color getRandomColor()
    {
        var i = Random.Range(1, colorsList.Count);
        var c = colorsList[i];
        colorsList.RemoveAt(i);
        colorsList.Insert(0, c);
        return c;
    }

    /// <summary>
    /// Resets all generation state and lays the first 40 blocks. Starting _skipBeforeGates at 7
    /// puts the first gate on the eighth block, numbered 1 to 3.
    /// </summary>
    void InitLevel()
    {
        if (_levelInitialized) return;
        
        // Blocks from the previous path go back to the pool before new ones are taken.
        assets.pool.ReturnItems(assets.platformsContainer);

        player.reset();
        _tapSound = 0;
        _isHighscoreRecieved = false;

        _platforms = new List<RoadBlock>();
        _gates = new List<CubeGate>();
        _prevGateNumber = 0;
        _skipBeforeGates = 7;
        _nextGateNumber = Random.Range(_prevGateNumber + 1, 4);
        _spawnedGatesCounter = 0;
        _collectedGatesCounter = 0;
        _curPlatformIndex = 0;
        _isRightDirection = true;

        _segIndex = 0;
        _blockSize = predfinedSegmentLengths[_segIndex];

        skipBeforeCoin = 10;
        _coinChanceStep = 1;
        _coinChanceStepsMax = Random.Range(coinRandMin, coinRandMax);
        RoadBlock firstPlatform = AddPlatform();
        _lastPlatform = firstPlatform;
        while (_platforms.Count < 40)
        {
            _lastPlatform = AddPlatform(_lastPlatform);
        }
        _currentPlatform = firstPlatform;
        _currentPlatform.visited(true);
        // The player starts on the first block, and the second block is its first target.
        _targetPlatform = _currentPlatform.nextPlatform;

        player.transform.position = Vector3.zero;

        player.tapsNumber = 0;
        updateTapsCount();
        // Hands the player the gate list built while the blocks were laid.
        player.nextGate(_gates);
        player.rotateContainer.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));

        _levelInitialized = true;
    }

    /// <summary>
    /// Places the new block one grid step after prevBlock: +x on a right run, otherwise +y, which
    /// maps to world z. With no prevBlock it goes at the origin. Callers pass _lastPlatform as
    /// prevBlock, so the back link and the forward link join the same pair.
    /// </summary>
    public RoadBlock AddPlatform(RoadBlock prevBlock = null)
    {
        int x = 0, y = 0;
        if (prevBlock != null)
        {
            if (_isRightDirection)
            {
                x = prevBlock.x + 1; y = prevBlock.y;
            }
            else
            {
                x = prevBlock.x; y = prevBlock.y + 1;
            }
        }
        RoadBlock rbc = assets.pool.GetItem<RoadBlock>();
        rbc.transform.SetParent(assets.platformsContainer);
        rbc.transform.position = new Vector3(x, 0, y);
        rbc.init(x, y, _curPlatformIndex);
        rbc.prevPlatform = prevBlock;

        if (_lastPlatform != null)
        {
            _lastPlatform.nextPlatform = rbc;
        }

        bool scoreAdded = false;

        // Each pending score marker counts down one block per call and shows on the block where it
        // reaches 0. scoreAdded keeps a coin off that block.
        if (_showAverageScore && _skipToAveragescore > 0)
        {
            _skipToAveragescore--;
            if (_skipToAveragescore <= 0)
            {
                rbc.showLastScore(UserData.averageScore, 2);
                scoreAdded = true;
            }
        }

        if (_showLastscore && _skipToLastscore > 0)
        {
            _skipToLastscore--;
            if (_skipToLastscore <= 0)
            {
                rbc.showLastScore(UserData.lastScore, 1);
                scoreAdded = true;
            } 
        }

        if (_showHighscore && _skipToHighscore > 0)
        {
            _skipToHighscore--;
            if (_skipToHighscore <= 0)
            {
                rbc.showLastScore(UserData.bestScore, 0);
                scoreAdded = true;
            }
        }

        /*coins logic*/
        skipBeforeCoin--;
        // Coins are skipped while the cooldown runs, on gate blocks (where _skipBeforeGates is 0)
        // and on score-marker blocks.
        if (skipBeforeCoin <= 0 && _skipBeforeGates > 0 && !scoreAdded)
        {
            float cur = _coinChanceStep / (float)_coinChanceStepsMax;
            float rnd = Random.value;
            cur = cur * cur;

            if (rnd <= cur)
            {
                rbc.haveCoin = true;
                _coinChanceStepsMax = Random.Range(coinRandMin, coinRandMax);
                // After a coin, the next three blocks can't get one, and the chance restarts from
                // a new random maximum.
                skipBeforeCoin = 3;
                _coinChanceStep = 1;
            }
            else
            {
                _coinChanceStep++;
            }
        }
        /*gates logic*/

        if (_skipBeforeGates <= 0)
        {
            float rand = UnityEngine.Random.value;
            CubeGate cube = rbc.addGate();
            _gates.Add(cube);
            cube.number = _nextGateNumber;
            _spawnedGatesCounter++;
            cube.color = getRandomColor();

            int inc = generateIncNumber(rand, _spawnedGatesCounter);
            _skipBeforeGates = generateSkipGates(inc);

            _prevGateNumber = _nextGateNumber;
            _nextGateNumber = _prevGateNumber + inc;

            // Runs after both numbers are updated, so the markers cover the scores between this
            // gate and the next one.
            fillScoreMarkersFlags();
        }
        else
        {
            _skipBeforeGates--;
        }

        _curPlatformIndex++;

        // When a run ends, the next length is taken and the direction flips, so the path turns one
        // way and then the other.
        _blockSize--;
        if (_blockSize <= 0)
        {
            _segIndex++;
            if (_segIndex < predfinedSegmentLengths.Length)
            {
                _blockSize = predfinedSegmentLengths[_segIndex];
            }
            else
            {
                _blockSize = Random.Range(1, 7);
            }

            _isRightDirection = !_isRightDirection;
        }
        _platforms.Add(rbc);

        return rbc;
    }

    /// <summary>
    /// A marker qualifies only past block 19 and for a score above 3. The last and average scores
    /// must also trail the best by more than 5, and the average must differ from the last by more
    /// than 5. A marker whose score lies in (prev, next] is placed halfway through the gap.
    /// Example: gates 10 and 14, gap 5, best 12 gives a countdown of 2, so the marker shows on the
    /// second block after the gate.
    /// </summary>
    private void fillScoreMarkersFlags()
    {
        _showHighscore = UserData.bestScore > 3 && _curPlatformIndex > 19;
        _showLastscore = UserData.lastScore > 3 && UserData.bestScore - UserData.lastScore > 5 && _curPlatformIndex > 19;
        _showAverageScore = UserData.averageScore > 3 && UserData.bestScore - UserData.averageScore > 5 && Mathf.Abs(UserData.averageScore - UserData.lastScore) > 5 && _curPlatformIndex > 19;

        if (_showHighscore && UserData.bestScore > _prevGateNumber && UserData.bestScore <= _nextGateNumber)
            _skipToHighscore = _skipBeforeGates / 2;

        if (_showLastscore && UserData.lastScore > _prevGateNumber && UserData.lastScore <= _nextGateNumber)
            _skipToLastscore = _skipBeforeGates / 2;

        if (_showAverageScore && UserData.averageScore > _prevGateNumber && UserData.averageScore <= _nextGateNumber)
            _skipToAveragescore = _skipBeforeGates / 2;

    }

    /// <summary>
    /// Maps the number step to blocks between gates: 1 gives 2, 2 gives 3, 3 or 4 gives 4 or 5, and
    /// 5 or more gives inc-2 to inc+1. So a bigger tap count gets a longer approach. Every result
    /// is at least 2, so a marker countdown of gap/2 is at least 1.
    /// </summary>
    int generateSkipGates(int inc)
    {
        if (inc == 1)
            return 2;
        if (inc == 2)
            return 3;

        if (inc < 5)
            return UnityEngine.Random.Range(4, 6);
        else
        {
            return Random.Range(inc - 2, inc + 2);
        }
    }

    /// <summary>
    /// spawned counts gates including the one just placed. The step after the first gate is 1 to 3,
    /// and the steps after the second and third are 2 to 5. Later steps use rand: 15% give 1, 20%
    /// give 2 to 3, 35% give 4 to 5, 15% give 6 to 7 and 15% give 8 to 9.
    /// </summary>
    int generateIncNumber(float rand, int spawned)
    {
        if (spawned == 1)
        {
            return UnityEngine.Random.Range(1, 4);
        }
        if (spawned == 2 || spawned == 3)
        {
            return UnityEngine.Random.Range(2, 6);
        }
        if (rand < 0.15f)
        {
            return 1;
        }
        if (rand < 0.35f)
        {
            return UnityEngine.Random.Range(2, 4);
        }
        if (rand < 0.7f)
        {
            return UnityEngine.Random.Range(4, 6);
        }
        if (rand < 0.85f)
        {
            return UnityEngine.Random.Range(6, 8);
        }
        return UnityEngine.Random.Range(8, 10);
    }

    /// <summary>
    /// The tutorial handles its own moves. Otherwise the player advances one block. A new target
    /// with a gate goes to hitPlatform instead of a move.
    /// </summary>
    public void playerMoveComplete()
    {
        if (_app.isState(State.Tutorial))
        {
            assets.tutorial.OnPlayerMoveComplete();
            return;
        }

        if (_targetPlatform.nextPlatform != null)
        {
            _currentPlatform = _targetPlatform;
            _currentPlatform.visited(true);
            _targetPlatform = _targetPlatform.nextPlatform;

            if (_targetPlatform.gate != null)
            {
                hitPlatform(_targetPlatform);
            }
            else
            {
                player.moveTo(_targetPlatform);
                cameraMovement.setTarget(_targetPlatform.transform.position);
            }

            // Once the target is at index 17 or later, the oldest block goes back to the pool and
            // one is appended. This keeps the block count the same and the player near the front
            // of the list.
            if (_platforms.IndexOf(_targetPlatform) >= 17)
            {
                var p = _platforms[0];
                _platforms.Remove(p);
                assets.pool.ReturnItem(p.gameObject);
                _lastPlatform = AddPlatform(_lastPlatform);

            }
        }
    }

    public void updateTapsCount()
    {
        assets.tapsCountText.text = player.tapsNumber.ToString("F0");
    }

    public void OnTap()
    {
        // The index only grows to 9, so it selects sounds 0 to 9 and stays on 9 after the ninth
        // tap.
        MySoundManager.instance.playTap(_tapSound % 10);
        _tapSound++;
        if (_tapSound >= 9)
            _tapSound = 9;

        player.tap();
        updateTapsCount();
    }

    /// <summary>
    /// The player needs exactly the gate's number of taps. RemoveAt(0) removes this gate because
    /// gates are hit in path order. A mismatch disables input and clears _levelInitialized, so the
    /// next main screen rebuilds the path.
    /// </summary>
    public void hitPlatform(RoadBlock road)
    {
        if (player.tapsNumber == road.gate.number)
        {
            MoveAllCloseToOrigin();
            _tapSound = 0;
            MySoundManager.instance.playCollect();
            player.collectGate(road);
            _collectedGatesCounter++;
            _lastCollectedGateNumber = road.gate.number;
            _gates.RemoveAt(0);
            player.nextGate(_gates);

        }
        else
        {
            assets.clickCanvas.SetActive(false);
            MySoundManager.instance.playFail();
            _levelInitialized = false;
            player.crash(road);
        }
    }

    /// <summary>
    /// Runs on each gate collection. When the player is more than 30 units out on x or z, it shifts
    /// the player, every block (transform and grid coordinate), the camera and the camera target
    /// back 10 units on that axis. Example: x 31 becomes 21. This keeps positions bounded on an
    /// endless path.
    /// </summary>
    void MoveAllCloseToOrigin()
    {
        int offset = -10;
        if (player.transform.position.x > 30)
        {
            Vector3 offsetVector = new Vector3(offset, 0, 0);

            player.transform.Translate(offsetVector);
            for (int i = 0; i < _platforms.Count; ++i)
            {
                _platforms[i].transform.Translate(offsetVector);
                _platforms[i].x += offset;
            }

            cameraMovement.transform.Translate(offsetVector);
            cameraMovement.setTarget(cameraMovement.Target + offsetVector);
        }
        if (player.transform.position.z > 30)
        {
            Vector3 offsetVector = new Vector3(0, 0, offset);

            player.transform.Translate(offsetVector);
            for (int i = 0; i < _platforms.Count; ++i)
            {
                _platforms[i].transform.Translate(offsetVector);
                _platforms[i].y += offset;
            }

            cameraMovement.transform.Translate(offsetVector);
            cameraMovement.setTarget(cameraMovement.Target + offsetVector);
        }
    }

    /// <summary>
    /// A continue is offered once per run and only when a rewarded ad is loaded; otherwise the
    /// game-over flow runs.
    /// </summary>
    public void OnPlayerFailAnimationOver()
    {
        if (isContinued || !_app.ads.isRewardableLoaded())
            showGameOver();
        else
            _app.StateContinue();
    }

    /// <summary>
    /// Same choice as OnPlayerFailAnimationOver, made after disabling input and waiting one second.
    /// </summary>
    IEnumerator loose()
    {
        Debug.Log("loose ienumerator start");
        assets.clickCanvas.SetActive(false);
        yield return new WaitForSeconds(1f);
        Debug.Log("loose ienumerator fater 1 second wait");
        if (isContinued || !_app.ads.isRewardableLoaded())
            showGameOver();
        else
            _app.StateContinue();
    }

    bool _isHighscoreRecieved = false;
    /// <summary>
    /// Flags the run so waitAndCheckInterstitial skips ads, and reports the score. With coins
    /// collected, it offers double coins if an ad is loaded, otherwise a resume, and lowers the
    /// camera. With no coins, it skips on its own after 7 seconds.
    /// </summary>
    void highscore()
    {
        _isHighscoreRecieved = true;
        MySoundManager.instance.playGuitarHighscore();
        assets.highscoreTapCanvas.SetActive(true);
        assets.gameUI.SetActive(false);

        player.highscoreHappinessJump();
        _app.social.reportScore(_lastCollectedGateNumber);

        if (_collectedCoins > 0)
        {
            assets.highScoreResume.SetActive(!_app.ads.isRewardableLoaded());
            assets.highScoreDoubleCoins.SetActive(_app.ads.isRewardableLoaded());
            assets.highscoreAnimator.Play("Show");
            cameraMovement.setTarget(cameraMovement.transform.position + new Vector3(0, -3, 0));
        }
        else
        {
            assets.highScoreResume.SetActive(true);
            assets.highScoreDoubleCoins.SetActive(false);
            highscoreCoroutine = StartCoroutine(HighscoreEffectWait());
        }
    }

    Coroutine highscoreCoroutine = null;
    IEnumerator HighscoreEffectWait()
    {
        yield return new WaitForSeconds(7);
        OnHiscoreSkip();
    }

    public void overtap()
    {
    }

    bool _play10KEffect = false;
    int _collectedCoins = 0;
    int _animatedCoins = 0;
    /// <summary>
    /// In the tutorial a coin counts only until tutorialCoinsGiven is set. Outside the tutorial it
    /// always counts. The coin leaves the block either way.
    /// </summary>
    public void collectCoin(RoadBlock target)
    {
        bool colect = true;
        if (_app.isState(State.Tutorial))
            colect = !UserData.tutorialCoinsGiven;

        if (colect)
        {
            _collectedCoins++;
            UserData.coins++;
        }

        updateMoneyData();
        target.haveCoin = false;
        MySoundManager.instance.playCoin();
    }

    /// <summary>
    /// Subtracts the coins still counting up, so the label can tick toward the real total.
    /// </summary>
    public void updateMoneyData()
    {
        assets.coinsTextGameOver.text = (UserData.coins - _animatedCoins).ToString();
    }

    public void reset()
    {
        _app.StateMain();
    }

    /// <summary>
    /// Clears gates from the current block and the next nine, then renumbers the remaining gates so
    /// the first is 3 above the player's taps. Example: first gate 40 and taps 25 give diff 12, so
    /// the gate becomes 28. _nextGateNumber is shifted by the same amount so gates spawned later
    /// keep the same spacing. At least one gate must remain in _gates.
    /// </summary>
    public void ContinueAfterRewardableWatched()
    {
        isContinued = true;

        RoadBlock rb = _currentPlatform;

        for (int i = 10; i > 0; --i)
        {
            if (rb.gate != null)
            {
                _gates.Remove(rb.gate);
                rb.removeGate();
            }
            rb = rb.nextPlatform;
        }

        int diff = _gates[0].number - player.tapsNumber - 3;

        for (int i = 0; i < _gates.Count; i++)
        {
            _gates[i].number = _gates[i].number - diff;
        }

        _nextGateNumber -= diff;

        _tapSound = 0;
        player.nextGate(_gates);
        _app.StatePlay();
    }

    /// <summary>
    /// Continuing happens only in the ad's shown callback, not here.
    /// </summary>
    public void OnContinueYesClick()
    {
        if (_app.ads.isRewardableLoaded())
        {
            _app.ads.onRewardableShownListener = ContinueAfterRewardableWatched;
            _app.ads.showRewardable();
        }
    }

    public void OnContinueNoClick()
    {
        hideAll();
        assets.continueAnimator.Play("Idle");
        assets.continueScreen.gameObject.SetActive(false);
        showGameOver();
    }

    public void DoubleCoinsClick()
    {
        if (_app.ads.isRewardableLoaded())
        {
            _app.ads.onRewardableShownListener = onDoubleCoins;
            _app.ads.showRewardable();
        }
    }

    /// <summary>
    /// Adds the run's coins a second time and holds that many back from the label. Example: 5 coins
    /// and a total of 105 show 100 first, then count up to 105.
    /// </summary>
    void onDoubleCoins()
    {
        UserData.coins += _collectedCoins;
        _animatedCoins = _collectedCoins;
        _app.StateMain();
        StartCoroutine(animateCoinsIncrease());
    }

    /// <summary>
    /// Releases one held-back coin every 0.1 seconds with a sound until the label matches the
    /// total.
    /// </summary>
    IEnumerator animateCoinsIncrease()
    {
        while (_animatedCoins > 0)
        {
            _animatedCoins--;
            updateMoneyData();
            MySoundManager.instance.playCoin();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// highscore runs while _lastCollectedGateNumber is still set, before it is folded and zeroed
    /// below, so the reported score is the run's score.
    /// </summary>
    public void showGameOver()
    {
        Debug.Log("SHOW GAME OVER\n\n\n!!!!!!");
        if (_lastCollectedGateNumber > UserData.bestScore)
        {
            highscore();
        }
        else
        {
            assets.preloadContainer.SetActive(true);
            assets.effect.play();
        }

        // True only for the run that crosses 10000: 9990 plus 15 sets it, and any later run from
        // 10005 does not.
        _play10KEffect = UserData.totalTaps < 10000 && !(UserData.totalTaps + _lastCollectedGateNumber < 10000);
        UserData.totalTaps += _lastCollectedGateNumber;

        assets.highscoreEffectValueBase.text = _lastCollectedGateNumber.ToString();
        assets.highscoreEffectValueShadow.text = _lastCollectedGateNumber.ToString();
        assets.coinsEffectValueBase.text = _collectedCoins.ToString();
        assets.coinsEffectValueShadow.text = _collectedCoins.ToString();
        UserData.lastScore = _lastCollectedGateNumber;
        UserData.bestScore = Mathf.Max(_lastCollectedGateNumber, UserData.bestScore);

        // Halves toward the new score, e.g. an average of 10 and a score of 20 give 15. Zeroing
        // the score stops StateMain from folding it in again.
        if (_lastCollectedGateNumber > 0)
        {
            UserData.averageScore = (UserData.averageScore + _lastCollectedGateNumber) / 2;
            _lastCollectedGateNumber = 0;
        }


        FlurryAnalytics.Instance.LogEventWithParameters("GameOver", new Dictionary<string, string>
        {
            {"averageScore", UserData.averageScore.ToString()},
            {"money", UserData.coins.ToString()},
            {"tapsMadeForLevel", player.tapsNumber.ToString()}
        });

        _allowToStartGame = false;
        StartCoroutine(waitAndCheckInterstitial());
    }

    /// <summary>
    /// Highscore runs never show an ad or touch the countdown. Otherwise the countdown drops, and
    /// after one second an interstitial is shown once it reaches 0, which refills it. If no ad is
    /// available, the count stays at or below 0 and the next game over tries again. Rate-us is
    /// considered only when no interstitial was shown.
    /// </summary>
    IEnumerator waitAndCheckInterstitial()
    {
        bool interstitialShown = false;
        if (_isHighscoreRecieved)
        {
            _allowToStartGame = true;
            yield return null;
        }
        else
        {
            _interstitialCounter--;

            yield return new WaitForSeconds(1);
            if (_interstitialCounter <= 0)
            {
                if (_app.ads.isInterstitialAvailable())
                {
                    interstitialShown = true;
                    _app.ads.onInterstitialFailListener = onInterstitialCallback;
                    _app.ads.onInterstitialShowListener = onInterstitialCallback;
                    _app.ads.showInterstitial();
                    _interstitialCounter = SKIP_INTERSTITIAL_GAMES;
                }
                else
                {
                    _allowToStartGame = true;
                }
            }
            else
            {
                _allowToStartGame = true;
            }
        }

        _rateUsCounter--;
        if (!interstitialShown)
        {
            if (_rateUsCounter < 0)
            {
                showRateUs();
                // Rate-us is offered again only after the counter runs below 0 once more.
                _rateUsCounter = 10;
            }
        }
    }

    void onInterstitialCallback()
    {
        _allowToStartGame = true;
        _interstitialCounter = SKIP_INTERSTITIAL_GAMES;
    }

    public void ShowBackConfirm()
    {
        _paused = true;
        player.pause(true);
        assets.backConfirmScreen.SetActive(true);
    }

    /// <summary>
    /// Abandons the run. Clearing _levelInitialized makes StateMain rebuild the path.
    /// </summary>
    public void OnBackConfirm()
    {
        player.reset();
        _paused = false;
        player.pause(false);
        _levelInitialized = false;
        _app.StateMain();
    }

    /// <summary>
    /// Any countdown already running is stopped, so only one resume sequence runs.
    /// </summary>
    public void OnBackCancel()
    {
        assets.backConfirmScreen.SetActive(false);
        if (_gameResumeCountdown != null)
            StopCoroutine(_gameResumeCountdown);

        _gameResumeCountdown = ResumeCountdown();
        StartCoroutine(_gameResumeCountdown);
    }

    /// <summary>
    /// Resuming never unpauses directly; it goes through the three-second countdown.
    /// </summary>
    public void pauseGame(bool pauseGame)
    {
        if (pauseGame)
        {
            _paused = true;
            assets.pauseScreen.SetActive(true);
            player.pause(true);

        }
        else
        {
            assets.pauseScreen.SetActive(false);
            if (_gameResumeCountdown != null)
                StopCoroutine(_gameResumeCountdown);

            _gameResumeCountdown = ResumeCountdown();
            StartCoroutine(_gameResumeCountdown);
        }
    }

    /// <summary>
    /// Kept so a new resume request can stop the countdown already running.
    /// </summary>
    System.Collections.IEnumerator _gameResumeCountdown;
    /// <summary>
    /// Shows 3, 2, 1 one second apart, then unpauses. _paused stays true until the end, so Escape
    /// and the pause callbacks do nothing during the countdown.
    /// </summary>
    System.Collections.IEnumerator ResumeCountdown()
    {
        assets.gameCountdownCanvas.gameObject.SetActive(true);
        int counter = 3;

        for (int i = 0; i < counter; i++)
        {
            assets.gameCountdownText.text = (counter - i).ToString();
            yield return new WaitForSeconds(1);
        }

        assets.gameCountdownCanvas.gameObject.SetActive(false);
        assets.pauseScreen.SetActive(false);
        player.pause(false);
        _paused = false;
        yield return null;
    }

    IEnumerator waitAndShow10kEffect()
    {
        yield return new WaitForSeconds(1f);
        MySoundManager.instance.play10K();
        LocaleController.instance.updateLogo();
    }

    /// <summary>
    /// Called by a tap or by the 7-second timer; stopping the timer keeps a tap skip from running
    /// twice. It then plays the same preload effect as an ordinary game over.
    /// </summary>
    public void OnHiscoreSkip()
    {
        if (highscoreCoroutine != null)
            StopCoroutine(highscoreCoroutine);
        player.reset();
        assets.highscoreTapCanvas.SetActive(false);
        assets.preloadContainer.SetActive(true);
        assets.effect.play();
    }
}
