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

        UserData.firstTutorialPassed = true;
        UserData.bestScore = 12;
        UserData.lastScore = 7;
        UserData.totalTaps = 40;
        UserData.coins = 9;
        host.Stop();
        Start();
        Assert.True(Shown("gameOverUI"));
        Assert.False(Shown("Wrapper"));
        Assert.Equal("BEST 12", Find<Text>("TitleScren_best").text);
        Assert.Equal("SCORE 0", Find<Text>("TitleScren_score").text);
        Assert.Equal("40", Find<Text>("totalTaps").text);
        Assert.Equal("9", Find<Text>("coinsTextGameOver").text);
        Assert.Equal("CUBE\nROAD", Find<Text>("TitleScren_gameLogo10KTaps").text);
        Assert.True(Shown("soundOnBtn"));
        Assert.False(Shown("soundOffBtn"));
    }
}
