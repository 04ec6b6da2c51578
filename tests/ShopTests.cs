/*
 * Drives the shop screen from the main screen: opening it, swiping the skin strip, unlocking and
 * selecting skins, and going back. OpenShop clicks the shop button and waits 0.6 s so the
 * transition can finish, checking along the way that the game is locked for the animation and then
 * released. The Shop property reads the controller from Game.assets each time. The tests follow
 * which skin is centred, what coins and UserData hold after an unlock, and which animator state
 * each shop platform ends in.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The shop: open, swipe, unlock, select, back, and the rules of its strip and animations.</summary>
public class ShopTests : EngineTest
{
    ShopController Shop { get { return Game.assets.shop; } }

    /// <summary>
    /// Opening locks the game while the logo plays ScoreBestDown. Once 0.6 s have passed, the state
    /// is Shop, the lock is off, the game platform is hidden and every shop platform is in the Down
    /// state.
    /// </summary>
    void OpenShop()
    {
        Run("click shopBtn");
        Assert.True(Game.LockedForAnimation);
        Assert.Equal("ScoreBestDown", Game.assets.logoAnimator.currentState);
        Run("wait 0.6");
        Assert.True(IsState(State.Shop));
        Assert.False(Game.LockedForAnimation);
        Assert.False(Game.CurrentPlatform.gameObject.activeSelf);
        Assert.All(Shop.Platforms, p => Assert.Equal("Down", p.animator.currentState));
    }

    [Fact]
    public void UnlockAndSelectASkinThatTheNextStartShows()
    {
        UserData.coins = 150;
        StartMain();
        OpenShop();
        Assert.Equal(0, Shop.CenteredSkinIndex);
        Assert.Equal("Jumping", Shop.Platforms[0].skinAnimator.currentState);
        Assert.True(Shown("selectButton"));
        // A drag of -450 moves the strip by one skin, from index 0 to index 1.
        Run("drag ShopSwipeCanvas -450");
        Assert.Equal(1, Shop.CenteredSkinIndex);
        Assert.True(Shown("unlockButton") && !Shown("selectButton") && !Shown("disabledButton"));
        Run("click unlockButton");
        // Unlocking costs 100 coins, taking 150 down to 50, and raises the unlocked count to 2.
        Assert.Equal(50, UserData.coins);
        Assert.True(UserData.isSkinUnlocked(1));
        Assert.Equal(2, UserData.unlockedSkins);
        // The skin 1 clone sits on the platform at list position 3, so positions in Platforms are
        // not skin indices.
        Assert.Equal("Skin1(Clone)", Shop.Platforms[3].skinRoll.GetChild(0).name);
        Assert.True(Shown("selectButton"));
        Run("click selectButton", "wait 0.6");
        Assert.True(IsState(State.Main));
        Assert.Equal(1, UserData.selectedSkin);
        Assert.Equal("Skin1(Clone)", Cube.skinContainer.GetChild(0).name);
        Assert.True(Game.CurrentPlatform.gameObject.activeSelf);
        // Skin 1 turns colorize off on the cube.
        Assert.False(Cube.colorize);
        host.Stop();
        StartMain();
        // After the restart, the test expects the last child of the container to be the clone of
        // the saved skin.
        Assert.Equal("Skin1(Clone)", Cube.skinContainer.Cast<Transform>().Last().name);
    }

    [Fact]
    public void NinetyNineCoinsUnlockNothingAndBackChangesNothing()
    {
        UserData.coins = 99;
        StartMain();
        OpenShop();
        // A drag of +450 from index 0 wraps round to index 3.
        Run("drag ShopSwipeCanvas 450");
        Assert.Equal(3, Shop.CenteredSkinIndex);
        Assert.True(Shown("disabledButton") && !Shown("unlockButton") && !Shown("selectButton"));
        Run("click disabledButton");
        // Calling UnlockSkin directly with 99 coins changes nothing either, so the price check
        // happens inside UnlockSkin and not only through which button is shown.
        Shop.UnlockSkin();
        Assert.Equal(99, UserData.coins);
        Assert.False(UserData.isSkinUnlocked(3));
        // Going back returns to the main screen with selectedSkin still at 0 and the lock
        // released.
        Run("click shopPlainBackButton", "wait 0.6");
        Assert.True(IsState(State.Main));
        Assert.Equal(0, UserData.selectedSkin);
        Assert.False(Game.LockedForAnimation);
    }

    [Fact]
    public void TheStripWrapsAndReleasingNeverCentresAnEmptyPlatform()
    {
        StartMain();
        OpenShop();
        // After each of the nine small drags, the platform with a skin that lies nearest to x = 0
        // must sit exactly at 0, to 3 places, and must match CenteredSkinIndex. So a release
        // always snaps to a platform that carries a skin.
        for (int i = 0; i < 9; i++)
        {
            Run("drag ShopSwipeCanvas -40");
            var centred = Shop.Platforms.Where(p => p.HasSkin).OrderBy(p => Mathf.Abs(p.transform.position.x)).First();
            Assert.Equal(centred.skinIndex, Shop.CenteredSkinIndex);
            Assert.Equal(0, centred.transform.position.x, 3);
        }
        // Even after a very long drag, the wrapping keeps every platform between -5 and 8, and the
        // centred index stays between 0 and 3.
        Run("drag ShopSwipeCanvas -2000", "wait 0.1");
        Assert.All(Shop.Platforms, p => Assert.InRange(p.transform.position.x, -5f, 8f));
        Assert.InRange(Shop.CenteredSkinIndex, 0, 3);
    }

    [Fact]
    public void HidingCountsOnlyThePlatformsThatRise()
    {
        StartMain();
        OpenShop();
        // Halfway through hiding, after 0.3 s, the state is still Shop. It reaches Main only after
        // the full 0.6 s.
        Run("click shopPlainBackButton", "wait 0.3");
        Assert.True(IsState(State.Shop));
        Assert.Equal("Down", Shop.Platforms[0].animator.currentState);
        Run("wait 0.3");
        Assert.True(IsState(State.Main));
        UserData.coins = 200;
        // This run includes an unlock while the shop is open, and going back must still reach Main
        // with every platform ending in the Up state.
        Run("click shopBtn", "wait 0.6", "drag ShopSwipeCanvas -450", "click unlockButton", "click shopPlainBackButton", "wait 0.6");
        Assert.True(IsState(State.Main));
        Assert.All(Shop.Platforms, p => Assert.Equal("Up", p.animator.currentState));
    }
}
