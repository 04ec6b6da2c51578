using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The engine stand-in at work through the project's own components, and UserData's saved values.</summary>
public class EngineTests : EngineTest
{
    [Fact]
    public void UserDataSurvivesARestartAndSkinZeroIsAlwaysUnlocked()
    {
        UserData.coins = 42;
        UserData.bestScore = 17;
        UserData.firstTutorialPassed = true;
        UserData.unlockSkin(2);
        Assert.True(UserData.isSkinUnlocked(0));
        Assert.False(UserData.isSkinUnlocked(1));
        PlayerPrefs.Save();
        PlayerPrefs.path = prefs;
        Assert.Equal(42, UserData.coins);
        Assert.Equal(17, UserData.bestScore);
        Assert.True(UserData.firstTutorialPassed);
        Assert.True(UserData.isSkinUnlocked(2));
        UserData.reset();
        Assert.Equal(0, UserData.coins);
        Assert.Equal(1, UserData.unlockedSkins);
        Assert.True(UserData.isSkinUnlocked(0));
        Assert.Equal(new Color(0x1d / 255f, 0x3a / 255f, 0x53 / 255f), GameUtil.blueColors[0]);
    }

    [Fact]
    public void CoroutinesWaitTheirSecondsAndTheWipeResetsOnce()
    {
        StartMain();
        var effect = Game.assets.effect;
        Run("click playBtn");
        Game.assets.preloadContainer.SetActive(true);
        effect.play();
        Run("wait 0.1");
        Assert.True(effect.img.fillAmount > 0 && effect.img.fillAmount < 1);
        Run("wait 0.2");
        Assert.True(IsState(State.Main));
        Assert.True(effect.img.fillAmount >= 1);
        Assert.False(effect.img.fillClockwise);
        Run("click playBtn", "wait 0.1");
        Assert.True(effect.img.fillAmount >= 1);
        Run("wait 0.7");
        Assert.True(effect.img.fillAmount <= 0);
        Assert.True(IsState(State.Play));
    }

    [Fact]
    public void LateUpdateCarriesTheCameraToItsTarget()
    {
        StartMain();
        Game.cameraMovement.setTarget(new Vector3(3, 0, 1));
        Run("wait 0.2");
        Assert.NotEqual(Vector3.zero, Game.cameraMovement.transform.position);
        Run("wait 5");
        Assert.Equal(new Vector3(3, 0, 1), Game.cameraMovement.transform.position);
    }

    [Fact]
    public void SoundPlayersAreClonedAndGoBackToThePoolAfterTheirClip()
    {
        StartMain();
        var playing = MySoundManager.instance.transform.Cast<Transform>().Single(t => t.name == "playingContainer");
        var idle = MySoundManager.instance.transform.Cast<Transform>().Single(t => t.name == "nonPlayingContainer");
        Assert.Equal(5, idle.childCount);
        for (int i = 0; i < 6; i++) MySoundManager.instance.playCoin();
        Assert.Equal(6, playing.childCount);
        Assert.Equal(0, idle.childCount);
        var player = playing.GetChild(0).GetComponent<SfxPlayer>();
        Assert.NotSame(MySoundManager.instance.sfxPlayePrefab, player);
        Assert.Equal("coin", player.GetName());
        Run("wait 0.4");
        Assert.Equal(0, playing.childCount);
        Assert.Equal(6, idle.childCount);
    }

    [Fact]
    public void ClipEventsReachTheirHandlers()
    {
        StartMain();
        int rolled = 0;
        Cube.animHandler.onRollCompleteEvent = () => rolled++;
        Cube.anim.Play("Roll");
        Run("wait 0.2");
        Assert.Equal(0, rolled);
        Run("wait 0.1");
        Assert.Equal(1, rolled);
        Game.assets.shop.gameObject.SetActive(true);
        var platform = Game.assets.shop.Platforms[0];
        int ended = 0;
        platform.OnAnimationCompleteEvent = () => ended++;
        platform.FallDownWithRandomDelay();
        Run("wait 0.6");
        platform.MoveUpWithRandomDelay();
        Run("wait 0.6");
        Assert.Equal(2, ended);
    }

    [Fact]
    public void AnInactiveObjectWakesWhenActivatedAndClonesShareNothing()
    {
        StartMain();
        var go = new GameObject("sleeper");
        go.SetActive(false);
        var z = go.AddComponent<ZAnimController>();
        z.anim = go.AddComponent<Animator>();
        Run("wait 2.5");
        Assert.Equal("", z.anim.currentState);
        go.SetActive(true);
        Run("wait 2.5");
        Assert.Equal("ZZAnim", z.anim.currentState);

        var clone = Object.Instantiate(Cube);
        Assert.NotSame(Cube._gradient, clone._gradient);
        Assert.Same(clone.anim.gameObject, clone.animHandler.gameObject);
        Assert.NotSame(Cube.anim, clone.anim);
        Assert.Same(Game, clone.game);
        Object.Destroy(clone.gameObject);
        Assert.True(clone != null);
        Run("wait 0.1");
        Assert.True(clone == null);
    }
}
