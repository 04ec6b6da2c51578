/*
 * Starts the game through the shared test host and checks which screen opens and what it shows,
 * depending on what UserData holds at start. The first test starts once with nothing set, then
 * sets UserData, stops the host and starts again, so the second start has to read those values.
 * The second test writes UserData, saves PlayerPrefs and sets the prefs path again, expecting the
 * same values to come back, then checks what reset restores.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests : EngineTest
{
    [Fact]
    public void FirstStartOpensTheTutorialAndLaterStartsTheMainScreen()
    {
        Start();
        Assert.True(Shown("Wrapper"));
        Assert.False(Shown("gameOverUI"));
        Assert.Equal("THE CUBE ROLLS BY ITSELF.\nTAP TO START THE JOURNEY", Find<Text>("Message").text);

        // With the tutorial marked as passed, the next start goes straight to the main screen
        // instead of the tutorial.
        UserData.firstTutorialPassed = true;
        UserData.bestScore = 12;
        UserData.lastScore = 7;
        UserData.totalTaps = 40;
        UserData.coins = 9;
        // The host is stopped so the following Start builds the scene again from the saved
        // UserData.
        host.Stop();
        Start();
        Assert.True(Shown("gameOverUI"));
        Assert.False(Shown("Wrapper"));
        Assert.Equal("BEST 12", Find<Text>("TitleScren_best").text);
        // The score label reads 0 on a fresh start even though lastScore was set to 7.
        Assert.Equal("SCORE 0", Find<Text>("TitleScren_score").text);
        Assert.Equal("40", Find<Text>("totalTaps").text);
        Assert.Equal("9", Find<Text>("coinsTextGameOver").text);
        Assert.Equal("CUBE\nROAD", Find<Text>("TitleScren_gameLogo10KTaps").text);
        Assert.True(Shown("soundOnBtn"));
        Assert.False(Shown("soundOffBtn"));
    }

    [Fact]
    public void UserDataSurvivesARestartAndSkinZeroIsAlwaysUnlocked()
    {
        UserData.coins = 42;
        UserData.bestScore = 17;
        UserData.firstTutorialPassed = true;
        // Only skin 2 is unlocked here, so skin 1 stays locked: unlocks are kept per index.
        UserData.unlockSkin(2);
        Assert.True(UserData.isSkinUnlocked(0));
        Assert.False(UserData.isSkinUnlocked(1));
        PlayerPrefs.Save();
        // The asserts after this line expect the values written before Save to be read back once
        // the path is set again.
        PlayerPrefs.path = prefs;
        Assert.Equal(42, UserData.coins);
        Assert.Equal(17, UserData.bestScore);
        Assert.True(UserData.firstTutorialPassed);
        Assert.True(UserData.isSkinUnlocked(2));
        UserData.reset();
        Assert.Equal(0, UserData.coins);
        // After reset the unlocked count is 1, because skin 0 still counts as unlocked.
        Assert.Equal(1, UserData.unlockedSkins);
        Assert.True(UserData.isSkinUnlocked(0));
    }
}
