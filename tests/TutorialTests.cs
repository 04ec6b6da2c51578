/*
 * Plays the tutorial from start to end by clicks and waits, checking the cube's position, the
 * message and the tap counter at each stage. WalkToTheEnd holds the shared path: roll to the gate
 * of 3, tap three times, roll to the gate of 5, tap twice, collect the coins, then tap to finish.
 * The first test also checks the road layout, read through the Blocks extension, and that the
 * coins from a first run are kept. The second test checks that no coins are paid when the tutorial
 * is run again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tutorial from the first start, and its coins paid only once.</summary>
public class TutorialTests : EngineTest
{
    string Message { get { return Find<Text>("Message").text; } }
    string Counter { get { return Find<Text>("TapCountText").text; } }

    void WalkToTheEnd()
    {
        // The first tap starts the roll, and after 3 s the cube is at x = 7, where the message
        // asks for three taps.
        Run("click TapBigRedButton", "wait 3");
        Assert.Equal(7f, Cube.transform.position.x);
        Assert.Equal("TAP 3 TIMES\nTO PASS THE GATE OF 3", Message);
        Run("click TapBigRedButton", "click TapBigRedButton", "click TapBigRedButton");
        Assert.Equal("3", Counter);
        Run("wait 4");
        Assert.Equal(17f, Cube.transform.position.x);
        // Three taps are already counted, so two more are needed to reach the gate of 5 on block
        // 20.
        Assert.Equal("TAP 2 MORE TIMES\nTO REACH 5", Message);
        Run("click TapBigRedButton", "click TapBigRedButton", "wait 2");
        Assert.Equal("COLLECT COINS\nTO BUY NEW SKINS", Message);
        // The roll to x = 40 passes the coins on blocks 30 to 34, which on a first run gives the 5
        // coins checked later.
        Run("wait 6");
        Assert.Equal(40f, Cube.transform.position.x);
        Assert.Equal("YOU ARE READY!", Message);
        Assert.Equal("TAP TO BEGIN", Counter);
        // The last tap, followed by 0.5 s, leaves the tutorial for the main screen.
        Run("click TapBigRedButton", "wait 0.5");
    }

    [Fact]
    public void TheFirstStartPlaysTheTutorialThroughToTheMainScreen()
    {
        Start();
        // The road is read from the children of Wrapper, ordered by block id.
        var road = Find<Transform>("Wrapper").Blocks();
        Assert.Equal(50, road.Length);
        Assert.Equal(3, road[10].gate.number);
        Assert.Equal(5, road[20].gate.number);
        Assert.Equal(new[] { 30, 31, 32, 33, 34 }, road.Where(b => b.haveCoin).Select(b => b.id));
        Assert.Equal("TAP NOW", Counter);
        Assert.False(Shown("buttons3DWrapper"));
        WalkToTheEnd();
        Assert.True(IsState(State.Main));
        Assert.True(Shown("buttons3DWrapper"));
        Assert.Equal(5, UserData.coins);
        Assert.True(UserData.firstTutorialPassed);
        host.Stop();
        Start();
        Assert.True(IsState(State.Main));
    }

    [Fact]
    public void ASecondTutorialPaysNoCoins()
    {
        StartMain();
        // With tutorialCoinsGiven already set, walking the same coin blocks again leaves the coins
        // at 7.
        UserData.tutorialCoinsGiven = true;
        UserData.coins = 7;
        Run("click tutorialBtn");
        Assert.True(IsState(State.Tutorial));
        WalkToTheEnd();
        Assert.Equal(7, UserData.coins);
        Assert.True(IsState(State.Main));
    }
}

static class RoadOf
{
    /// <summary>
    /// Children without a RoadBlock are skipped, and the rest are sorted by id. An index therefore
    /// follows id order, not child order: road[10] is the block with the eleventh lowest id.
    /// </summary>
    public static RoadBlock[] Blocks(this Transform t)
    {
        return t.Cast<Transform>().Select(c => c.GetComponent<RoadBlock>()).Where(b => b != null).OrderBy(b => b.id).ToArray();
    }
}
