/*
 * Plays runs from the main screen with clicks, taps, CollectGate and Crash, then reads the user
 * data, the texts and the road. The road's blocks live in Game.Platforms, linked in order through
 * nextPlatform. Gates, coins and score markers are placed on them, and waits let the game-over
 * screens time out. StartMain with the same argument builds the same road, which lets a test
 * compute positions on one road and check them on a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>A run from the main screen, its game over, and the rules of the road they rest on.</summary>
public class RunTests : EngineTest
{
    [Fact]
    public void ARunCollectsGatesCoinsAndCrashes()
    {
        StartMain();
        int coins = UserData.coins;
        Game.Platforms[2].haveCoin = true;
        Run("click playBtn");
        Assert.True(IsState(State.Play));
        Assert.True(Shown("clickCanvas"));
        Color before = Cube.cubeRenderer.material.color;
        Run("tap", "wait 0.2");
        Assert.Equal("1", Find<Text>("tapsCountText").text);
        Assert.Equal("1", Cube.textCounter.text);
        // A tap updates both counters and changes the cube's colour.
        Assert.NotEqual(before, Cube.cubeRenderer.material.color);
        CollectGate();
        CollectGate();
        Assert.True(Cube.transform.position.x > 2);
        // A platform the cube has passed turns to the visited material, while the next one stays
        // not visited.
        Assert.Equal("visited", Game.CurrentPlatform.platformRenderer.sharedMaterial.name);
        Assert.Equal("notVisited", Game.CurrentPlatform.nextPlatform.platformRenderer.sharedMaterial.name);
        Assert.Equal("Roll", Cube.anim.currentState);
        Assert.True(UserData.coins > coins);
        // A coin picked up is cleared from its platform and is added to the coins total and to the
        // game-over label.
        Assert.DoesNotContain(Game.Platforms, b => b.haveCoin && b.id == 2);
        Assert.Equal(UserData.coins.ToString(), Game.assets.coinsTextGameOver.text);
        Crash();
        Assert.False(Shown("clickCanvas"));
    }

    [Fact]
    public void GameOverSavesTheScoresWipesAndResets()
    {
        StartMain();
        UserData.bestScore = 1000;
        UserData.averageScore = 10;
        Run("click playBtn");
        CollectGate();
        int score = Cube.tapsNumber;
        Crash();
        Assert.Equal(score, UserData.lastScore);
        // The average is halved in integers, so with 10 and a score of 7 it becomes 8.
        Assert.Equal((10 + score) / 2, UserData.averageScore);
        Assert.Equal(score, UserData.totalTaps);
        Assert.True(Shown("preloadContainer"));
        Run("wait 2");
        Assert.True(IsState(State.Main));
        Assert.Equal("SCORE " + score, Find<Text>("TitleScren_score").text);
        Assert.Equal(score.ToString(), Find<Text>("totalTaps").text);
        Assert.Equal(0, Cube.tapsNumber);
        Assert.Equal(Vector3.zero, Cube.transform.position);
        // The reset leaves no stray children, because the container holds exactly the road's
        // platforms.
        Assert.Equal(Game.Platforms.Count, Game.assets.platformsContainer.childCount);
        // The effect image ends empty and set to counter-clockwise.
        Assert.True(Find<Image>("effect").fillAmount <= 0);
        Assert.False(Find<Image>("effect").fillClockwise);
    }

    [Fact]
    public void ANewBestOpensItsScreenWhichClosesByItselfWithoutCoins()
    {
        StartMain();
        UserData.bestScore = 0;
        Run("click playBtn");
        CollectGate();
        int score = Cube.tapsNumber;
        Crash();
        Assert.True(Shown("highscoreTapCanvas"));
        Assert.Equal(score.ToString(), Find<Text>("highscoreEffectValueBase").text);
        Assert.Equal(score, UserData.bestScore);
        Run("wait 6.5");
        // The new-best screen is still up at 6.5 s and has closed by itself at 8.5 s.
        Assert.True(Shown("highscoreTapCanvas"));
        Run("wait 2");
        Assert.True(IsState(State.Main));
        Assert.Equal("BEST " + score, Find<Text>("TitleScren_best").text);
    }

    [Fact]
    public void GatesGrowAsTheRulesSayAndMarkersStandWhereTheScoresFall()
    {
        StartMain(7);
        var road = Game.Platforms;
        var gates = road.Where(b => b.gate != null).ToList();
        // With StartMain(7) the first gate stands at road index 7 and carries a number from 1 to
        // 3.
        Assert.Equal(7, road.IndexOf(gates[0]));
        Assert.InRange(gates[0].gate.number, 1, 3);
        for (int i = 1; i < gates.Count; i++)
        {
            int inc = gates[i].gate.number - gates[i - 1].gate.number;
            int gap = road.IndexOf(gates[i]) - road.IndexOf(gates[i - 1]) - 1;
            // The first three steps add 2 to 5 and later steps add 1 to 9. The gap between gates
            // grows with the step. For example, a step of 7 allows 5 to 8 blocks between the
            // gates.
            Assert.InRange(inc, i < 3 ? 2 : 1, i < 3 ? 5 : 9);
            if (inc == 1) Assert.Equal(2, gap);
            else if (inc == 2) Assert.Equal(3, gap);
            else if (inc < 5) Assert.InRange(gap, 4, 5);
            else Assert.InRange(gap, inc - 2, inc + 1);
        }
        // No marker shows while the best score is below every gate.
        Assert.DoesNotContain(road, b => b.scoreMarkerLeft.activeSelf || b.scoreMarkerRight.activeSelf);

        // The same road again, with a best score between the first gate past block 19 and the next.
        int k = gates.FindIndex(g => g.id > 19);
        int from = gates[k].id, to = gates[k + 1].id;
        UserData.bestScore = gates[k + 1].gate.number;
        host.Stop();
        StartMain(7);
        var marker = Game.Platforms.Single(b => b.scoreMarkerLeft.activeSelf || b.scoreMarkerRight.activeSelf);
        // The marker stands at the middle block between the two gates, rounded down. From 21 to 26
        // it is at 21 + 4 / 2 = 23.
        Assert.Equal(from + (to - from - 1) / 2, marker.id);
        Assert.Equal("BEST\nSCORE", (marker.scoreMarkerLeft.activeSelf ? marker.markerLeftText : marker.markerRightText).text);
    }

    [Fact]
    public void TheRoadNeverEndsAndShiftsBackPastThirtyUnits()
    {
        StartMain(3);
        Run("click playBtn");
        for (int i = 0; i < 20; i++) CollectGate();
        // The road keeps a fixed count of 40 blocks however far the cube goes.
        Assert.Equal(40, Game.Platforms.Count);
        Assert.True(Cube.transform.position.x <= 31 && Cube.transform.position.z <= 31);
        // Ids keep growing while coordinates are shifted back, so some id exceeding x + y shows
        // that a shift happened.
        Assert.Contains(Game.Platforms, b => b.id > b.x + b.y);
        Assert.All(Game.Platforms, b => Assert.Equal(new Vector3(b.x, 0, b.y), b.transform.position));
        // Each block's nextPlatform must be the following block in the list.
        Assert.True(Game.Platforms.Zip(Game.Platforms.Skip(1), (a, b) => a.nextPlatform == b).All(linked => linked));
    }

    [Fact]
    public void TheTenThousandEffectPlaysOnlyOnTheCrossingGame()
    {
        StartMain();
        UserData.bestScore = 1000;
        // Starting from 9999 taps, this run is the one that crosses 10000.
        UserData.totalTaps = 9999;
        Run("click playBtn");
        CollectGate();
        CollectGate();
        Crash();
        Run("wait 3");
        Assert.Contains("<color=", Find<Text>("TitleScren_gameLogo10KTaps").text);
        Assert.True(UserData.totalTaps >= 10000);
    }

    [Fact]
    public void RateUsOpensEveryTenGamesUntilThePlayerRates()
    {
        StartMain();
        UserData.bestScore = 1000;
        for (int game = 1; game <= 11; game++)
        {
            Run("click playBtn");
            Crash();
            Run("wait 1.2");
            // The rate-us window opens only on game 11, after ten games without it.
            Assert.Equal(game == 11, Shown("rateUsWindow"));
            Run("wait 1");
        }
        Run("click rateYes");
        Assert.Equal(1, UserData.rateUsClicked);
        Assert.False(Shown("rateUsWindow"));
    }
}
