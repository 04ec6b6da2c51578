/*
 * Runs the skin shop. Init builds a looping strip of platforms under wrapper: for each roster
 * entry, one skin platform followed by empty spacer platforms. It then centers the selected skin.
 * Drag input goes through OnScrollBegin, OnScroll and OnScrollEnd, which stop the jump animation,
 * slide the wrapper and snap to the nearest skin platform through Rewind. Rewind records the
 * centered skin index, which the buy and select actions and the button state all read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KHD;

public class ShopController : MonoBehaviour
{
    /// <summary>
    /// Price of every skin in coins; Awake writes it onto both price buttons, and the unlock checks
    /// compare coins against it.
    /// </summary>
    public const int SkinPrice = 100;
    public Transform wrapper;
    public GameObject shopPlatformPrefab;

    private GameScene _game;
    private List<Transform> _skins;
    private int _centeredSkinIndex;
    private Plane[] planes;

    private Animator _animator;

    public Button selectButton;
    public Button unlockButton;
    public Image disabledButton;

    private List<ShopPlatform> _platforms;
    /// <summary>
    /// Maps a skin index to its platform. Spacer platforms are only in _platforms, so the indexer
    /// throws for any index outside the roster.
    /// </summary>
    private Dictionary<int, ShopPlatform> _skinToPlatform;

    /// <summary>
    /// Slots per skin: one skin platform plus _platformLength - 1 spacers, each one unit apart.
    /// </summary>
    private float _platformLength = 3f;
    public int CenteredSkinIndex
    {
        get { return _centeredSkinIndex; }
    }

    public Animator Animator
    {
        get
        {
            if (_animator == null)
            {
                _animator = GetComponent<Animator>();
            }

            return _animator;
        }
    }

    public List<ShopPlatform> Platforms
    {
        get { return _platforms; }
    }

    // Use this for initialization
    void Awake()
    {
        _animator = GetComponent<Animator>();

        disabledButton.GetComponentInChildren<Text>().text = SkinPrice.ToString();
        unlockButton.GetComponentInChildren<Text>().text = SkinPrice.ToString();
    }


    void Start()
    {
    }

    void Update()
    {
    }

    public void Init(GameScene g)
    {
        _game = g;

        _platforms = new List<ShopPlatform>();
        _skinToPlatform = new Dictionary<int, ShopPlatform>();

        // Each skin takes _platformLength units; stripWidth is the strip's total width and the
        // distance a platform jumps when it wraps around. For example, 5 skins give stripWidth = 15,
        // maxX = 10, minX = -5.
        float stripWidth = _game.skinsRoster.Length * _platformLength;
        float maxX = _game.skinsRoster.Length * (_platformLength - 1);
        float minX = -_game.skinsRoster.Length;

        ShopPlatform selectedPlatform = null;

        // Platforms start at local x 0 and step by 1. With 5 skins, the skin platforms sit at x 0,
        // 3, 6, 9 and 12, and the strip ends at 14.
        Vector3 nextPosition = new Vector3(0, 20, 0);
        for (int i = 0; i < _game.skinsRoster.Length; i++)
        {
            ShopPlatform p = Instantiate(shopPlatformPrefab).GetComponent<ShopPlatform>();
            p.shop = this;
            p.transform.SetParent(wrapper);
            p.transform.localPosition = nextPosition;
            if (UserData.isSkinUnlocked(i))
            {
                p.SetSkin(Instantiate(_game.skinsRoster[i].commonView), i);
            }
            else
            {
                p.SetSkin(Instantiate(_game.skinsRoster[i].lockedView), i);
            }

            p.minX = minX;
            p.maxX = maxX;
            p.togglePositionOffset = stripWidth;

            _platforms.Add(p);
            _skinToPlatform.Add(i, p);

            // If selectedSkin matches no index, selectedPlatform stays null and Rewind will fail on
            // it.
            if (i == UserData.selectedSkin)
            {
                selectedPlatform = p;
            }

            nextPosition.x += 1f;
            // Adds the spacers after each skin platform. They keep HasSkin false and skinIndex -1,
            // so OnScrollEnd never snaps to them.
            for (int j = 0; j < _platformLength - 1; j++)
            {
                ShopPlatform emptyPlatform = Instantiate(shopPlatformPrefab).GetComponent<ShopPlatform>();
                emptyPlatform.shop = this;
                emptyPlatform.transform.SetParent(wrapper);
                emptyPlatform.transform.localPosition = nextPosition;
                emptyPlatform.minX = minX;
                emptyPlatform.maxX = maxX;
                emptyPlatform.togglePositionOffset = stripWidth;
                _platforms.Add(emptyPlatform);

                nextPosition.x += 1f;
            }

        }

        Rewind(selectedPlatform);
    }

    public void OnScrollBegin()
    {
        StopCurrentSkinAnimation();
    }

    public void OnScroll(float delta)
    {
        //without it skins can go too far
        if (delta > 0f && wrapper.transform.localPosition.x > 10000f ||
             (delta < 0f && wrapper.transform.localPosition.x < -10000f))
            return;
        // The limit only blocks movement further outward, so once the wrapper is past ±10000 a
        // drag back toward zero still applies.
        wrapper.transform.Translate(delta, 0, 0);
    }

    public void OnScrollEnd()
    {
        // Seeds the search with the first platform, which Init adds as skin 0's platform. It then
        // keeps the skin platform whose world x is closest to 0; for example, world x values of
        // 2.6 and -0.4 pick the -0.4 one.
        ShopPlatform minPlatform = _platforms[0];
        float minX = Mathf.Abs(_platforms[0].transform.position.x);

        for (int i = 1; i < _platforms.Count; i++)
        {
            if (_platforms[i].HasSkin)
            {
                if (Mathf.Abs(_platforms[i].transform.position.x) < minX)
                {
                    minPlatform = _platforms[i];
                    minX = Mathf.Abs(_platforms[i].transform.position.x);
                }
            }
        }
        Rewind(minPlatform);
    }

    public void Rewind(int id)
    {
        // The dictionary indexer throws KeyNotFoundException when id has no platform.
        Rewind(_skinToPlatform[id]);
    }

    public void Rewind(ShopPlatform p)
    {
        _centeredSkinIndex = p.skinIndex;
        Vector3 pos = wrapper.transform.localPosition;
        // Sets the wrapper x to the negative of the platform's local x, so the platform lands at x
        // 0 of the wrapper's parent; a platform at local x 6 gives wrapper x -6.
        pos.x = -p.transform.localPosition.x;
        wrapper.transform.localPosition = pos;
        UpdateButtons();
        StartCurrentSkinAnimation();
    }

    
    // Game Scene actions
    public void SelectSkinAndBackToGame()
    {
        _game.SelectSkinInShop(_centeredSkinIndex);
    }

    public void UnlockSkin()
    {
        // Does nothing for a skin that is already unlocked. Otherwise it either completes the
        // purchase or only plays the no-money sound.
        if (!UserData.isSkinUnlocked(_centeredSkinIndex))
        {
            if (UserData.coins >= SkinPrice)
            {
                UserData.unlockSkin(_centeredSkinIndex);
                UserData.coins -= SkinPrice;
                UserData.unlockedSkins += 1;
                // Replaces the locked view with the common view on the same platform, then
                // refreshes the buttons, the coin display and the jump animation for the new
                // state.
                _skinToPlatform[_centeredSkinIndex].SetSkin(Instantiate(_game.skinsRoster[_centeredSkinIndex].commonView),
                    _centeredSkinIndex);
                UpdateButtons();
                _game.updateMoneyData();
                StartCurrentSkinAnimation();
                MySoundManager.instance.playUnlock();
                FlurryAnalytics.Instance.LogEventWithParameters("SkinBuy",
                    new Dictionary<string, string>
                    {
                        {"unlockedSkinsAmount", UserData.unlockedSkins.ToString()},
                        {"skin", _centeredSkinIndex.ToString()}
                    });
            }
            else
            {
                MySoundManager.instance.playNoMoney();
            }

        }
    }

    void UpdateButtons()
    {
        // Hides all three buttons first so exactly one ends up visible: select for an unlocked
        // skin, unlock when coins reach the price, otherwise the disabled price button. For
        // example, a locked skin with 99 coins shows the disabled one.
        disabledButton.gameObject.SetActive(false);
        selectButton.gameObject.SetActive(false);
        unlockButton.gameObject.SetActive(false);

        if (UserData.isSkinUnlocked(_centeredSkinIndex))
        {
            selectButton.gameObject.SetActive(true);
        }
        else
        {
            if (UserData.coins >= SkinPrice)
            {
                unlockButton.gameObject.SetActive(true);
            }
            else
            {
                disabledButton.gameObject.SetActive(true);
            }
        }
    }

    public void StartCurrentSkinAnimation()
    {
        _skinToPlatform[_centeredSkinIndex].StartSkinRollAnimation();
    }

    public void StopCurrentSkinAnimation()
    {
        //if no platform for current skin remove current skin animation manually
        if (_skinToPlatform[_centeredSkinIndex] != null)
        {
            _skinToPlatform[_centeredSkinIndex].StopSkinRollAnimation();
        }
    }

    public void PlayUnableToUnlock()
    {
        MySoundManager.instance.playUnableToUnlock();
    }
}
