/*
 * Runs the transition between the main screen and the shop. Showing the shop drops the visible
 * game platforms and every shop platform; hiding it lifts them back. Each direction sets
 * GameScene.LockedForAnimation, gives each animated shop platform a completion callback and counts
 * those callbacks down. When the count reaches zero, it swaps whether the player's skin or the
 * shop platform shows the selected skin, unlocks, and moves AppManager to the shop or main state.
 * The hide path can reuse the platform found by ShowShop, so ShowShop is expected to run first.
 */
using UnityEngine;

public class ShopAnimationManager
{
    GameScene _game;
    ShopController _shop;

    /// <summary>
    /// Number of shop-platform callbacks still outstanding for the current transition; only shop
    /// platforms are counted, never game platforms.
    /// </summary>
    int _platformsToAnimateCounter;
    /// <summary>
    /// Its wrapper is hidden while platforms fall and shown once the shop is open, so the selected
    /// skin appears there instead of on the player.
    /// </summary>
    ShopPlatform _shopPlatformWithCurrentSkin;

    /// <summary>
    /// Set in HideShop by comparing the centered shop skin with the selected one; it decides
    /// whether that platform stays put.
    /// </summary>
    bool _shopSkinEqualsUserSelected;

    /// <summary>
    /// A plain class rather than a component, so the game scene must construct it with both
    /// references.
    /// </summary>
    public ShopAnimationManager(GameScene g,ShopController s)
    {
        _game = g;
        _shop = s;
    }


    /// <summary>
    /// Вызывается нажатием на кнопку магазина
    /// </summary>
    public void ShowShop()
    {
        _game.LockedForAnimation = true;
        // Определяем, какие из платформ попадают в поле зрения камеры, и опускаем их
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(AppManager.instance.mainCamera);

        for (int i = 0; i < _game.Platforms.Count; i++)
        {
            // Не трогаем текущую платформу
            if (_game.Platforms[i] == _game.CurrentPlatform) continue;
            if (GeometryUtility.TestPlanesAABB(planes, _game.Platforms[i].platformRenderer.bounds))
            {
                _game.Platforms[i].FallDownWithRandomDelay();
            }
            else
            {
                _game.Platforms[i].gameObject.SetActive(false);
            }
        }


        _game.assets.logoAnimator.Play("ScoreBestDown");
		_game.assets.leaderboardButtonAnimator.Play("Down");
		_game.assets.tutorialButtonAnimator.Play("Down");
		_game.assets.playButtonAnimator.Play("Down");
        _game.assets.soundAnimator.Play("Down");
        _game.assets.shopPlainBackButton.gameObject.SetActive(true);
        _shop.gameObject.SetActive(true);
        _shop.Animator.Play("AnimatedShow");
        // Перематываем магазин до текущего выбранного скина
        _shop.Rewind(UserData.selectedSkin);

        // Every shop platform falls and calls back, the one holding the selected skin included.
        _platformsToAnimateCounter = _shop.Platforms.Count;
        // Находим платформу с текущим скином и опускаем все платформы магазина
        for (int i = 0; i < _shop.Platforms.Count; i++)
        {
            // The matching platform still falls and is counted; only its wrapper is hidden.
            if (_shop.Platforms[i].HasSkin && _shop.Platforms[i].skinIndex == UserData.selectedSkin)
            {
                _shopPlatformWithCurrentSkin = _shop.Platforms[i];
                _shopPlatformWithCurrentSkin.wrapper.SetActive(false);
            }
            _shop.Platforms[i].OnAnimationCompleteEvent = OnShopPlatformDown;
            _shop.Platforms[i].FallDownWithRandomDelay();
        }
    }

    /// <summary>
    /// Коллбек на окончание анимации опускания одной из платформ магазина
    /// </summary>
    public void OnShopPlatformDown()
    {
        _platformsToAnimateCounter--;

        // Only the last callback does the swap and the state change, so they happen once after
        // every platform lands.
        if (_platformsToAnimateCounter == 0)
        {
            _game.CurrentPlatform.gameObject.SetActive(false);
            _game.player.skinContainer.gameObject.SetActive(false);
            _shopPlatformWithCurrentSkin.wrapper.SetActive(true);
            _shop.StartCurrentSkinAnimation();
            _game.LockedForAnimation = false;
            AppManager.instance.StateShop();
        }
    }
	private void HideShopPlatforms()
	{
		if(_shopSkinEqualsUserSelected)
		{
    	    // The platform holding the selected skin stays down and gets no callback, so one fewer
    	    // is counted: with 5 shop platforms, 4 rise and the counter starts at 4.
    	    _platformsToAnimateCounter = _shop.Platforms.Count - 1;
    	    for (int i = 0; i < _shop.Platforms.Count; i++)
    	    {
    	        if (_shop.Platforms[i].HasSkin && _shop.Platforms[i].skinIndex == UserData.selectedSkin)
    	        {
				
    	            _shopPlatformWithCurrentSkin = _shop.Platforms[i];
    	        }
    	        else
    	        {
    	            _shop.Platforms[i].OnAnimationCompleteEvent = OnShopPlatformUp;
    	            _shop.Platforms[i].MoveUpWithRandomDelay();
    	        }
    	    }
		}
		else
		{
			_shopSkinEqualsUserSelected = true;		// в следующий раз всех поднимать не нужно, т.к. select произошёл в этом
			// When the centered skin differs, every shop platform rises, including the one with
			// the selected skin, so all are counted.
			_platformsToAnimateCounter = _shop.Platforms.Count;
			for (int i = 0; i < _shop.Platforms.Count; i++)
    	    {
   	            _shop.Platforms[i].OnAnimationCompleteEvent = OnShopPlatformUp;
   	            _shop.Platforms[i].MoveUpWithRandomDelay();
    	    }
		}
	}
	
    public void HideShop()
    {
		// For example, if the user scrolled to skin 3 while skin 1 stays selected, this is false
		// and every shop platform rises.
		_shopSkinEqualsUserSelected = _shop.CenteredSkinIndex == UserData.selectedSkin;
        _game.LockedForAnimation = true;
        _shop.StopCurrentSkinAnimation();
        _shop.Animator.Play("AnimatedHide");
        _game.assets.shopPlainBackButton.gameObject.SetActive(false);
        for (int i = 0; i < _game.Platforms.Count; i++)
        {
            if (_game.Platforms[i].gameObject.activeSelf)
            {
                // Platforms that fell when the shop opened are raised again; ones deactivated as
                // off-screen just reappear without animation.
                _game.Platforms[i].MoveUpWithRandomDelay();
            }
            else
            {
                _game.Platforms[i].gameObject.SetActive(true);
            }
        }
        _game.assets.logoAnimator.Play("ScoreBestUp");
        _game.assets.leaderboardButtonAnimator.Play("Up");
		_game.assets.tutorialButtonAnimator.Play("Up");
		_game.assets.playButtonAnimator.Play("Up");
        _game.assets.soundAnimator.Play("Up");
		HideShopPlatforms();
    }

    /// <summary>
    /// Коллбек, когда закончилась анимация подъёма одной из платформ
    /// </summary>
    public void OnShopPlatformUp()
    {
        _platformsToAnimateCounter--;
        if (_platformsToAnimateCounter == 0)
        {
            _shopPlatformWithCurrentSkin.wrapper.SetActive(false);
            // The player's platform and skin are restored only when a current platform exists.
            if(_game.CurrentPlatform != null)
            {
                _game.CurrentPlatform.gameObject.SetActive(true);
                _game.player.skinContainer.gameObject.SetActive(true);
            }
            _game.LockedForAnimation = false;
            AppManager.instance.StateMain();
        }
    }


}
