/*
 * Plays the ads flow through the engine helpers. Each test starts the main scene, drives a run
 * with clicks and waits, and sends callback messages by name to the Ads object to play the SDK's
 * answers. It then checks game state, shown objects and the calls the ad code prints. The steps
 * depend on their order, because each send changes which screen and buttons the later steps find.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Continue, double coins and interstitials, with the SDK's answers sent as the native side sends them.</summary>
public class AdsTests : EngineTest
{
    [Fact]
    public void LaunchAsksForVideoInterstitialAndBanner()
    {
        string text = Output(() => StartMain());
        // The captured launch output must name the video request before the interstitial request,
        // so the order of the calls at start-up is part of the rule.
        Assert.True(text.IndexOf("RequestMedia") < text.IndexOf("RequestInterstitial"));
        Assert.True(text.IndexOf("RequestInterstitial") < text.IndexOf("AddBannerAd"));
        // The provider picked at launch on this host is the Android one.
        Assert.IsType<YumiAdsAndroid>(AppManager.instance.ads);
    }

    [Fact]
    public void AContinueClearsTheNextGatesRenumbersAndComesOnlyOncePerRun()
    {
        StartMain(5);
        Run("click playBtn");
        CollectGate();
        // The score is read before the continue. No gate is collected after it, so the final crash
        // must save this same value.
        int score = Cube.tapsNumber;
        // Reporting a prepared video before the crash is what lets the crash open the continue
        // screen and not game over.
        Run("send Ads onIsMediaPrepared true");
        Crash();
        Assert.True(IsState(State.Continue));
        int taps = Cube.tapsNumber;
        Assert.Equal(taps.ToString(), Find<Text>("continueResult").text);
        Assert.True(Shown("continueButton"));
        // The continue button follows the latest prepared flag and hides as soon as the SDK
        // reports that no video is ready.
        Run("send Ads onIsMediaPrepared false");
        Assert.False(Shown("continueButton"));
        Run("send Ads onIsMediaPrepared true");
        // The platform under the cube and the gate numbers are recorded before the continue, so
        // the clearing and renumbering can be measured afterwards.
        var ahead = Game.CurrentPlatform;
        var gates = Game.Platforms.Where(b => b.gate != null).Select(b => b.gate.number).ToList();
        // Closing the video with no reward message keeps the continue screen up and asks for a new
        // video. The game resumes only when the incentive arrives between the click and the close.
        Assert.Contains("RequestMedia", Output("click continueYes", "send Ads onMediaClosed ok"));
        Assert.True(IsState(State.Continue));
        Run("send Ads onIsMediaPrepared true", "click continueYes", "send Ads onMediaIncentived ok", "send Ads onMediaClosed ok");
        Assert.True(IsState(State.Play));
        for (int i = 0; i < 10; i++, ahead = ahead.nextPlatform) Assert.Null(ahead.gate);
        var renumbered = Game.Platforms.Where(b => b.gate != null).Select(b => b.gate.number).ToList();
        // After the continue the next gate carries the crash tap count plus three, for example 4
        // taps gives gate 7.
        Assert.Equal(taps + 3, NextGate);
        // The surviving gates all shift by one offset. With old numbers [2,4,7,9,12] and new
        // [5,7,10], both 7-5 and 12-10 give 2.
        Assert.Equal(gates.Last() - renumbered.Last(), gates[gates.Count - renumbered.Count] - renumbered[0]);
        Crash();
        // A second crash in the same run skips the continue screen, so a continue is offered only
        // once per run.
        Assert.False(IsState(State.Continue));
        Assert.Equal(score, UserData.lastScore);
    }

    [Fact]
    public void NoGoesStraightToGameOver()
    {
        StartMain();
        // A best of 100 keeps this short run from opening the new-best screen.
        UserData.bestScore = 100;
        Run("click playBtn", "send Ads onIsMediaPrepared true");
        Crash();
        Assert.True(IsState(State.Continue));
        Run("click continueNo");
        Assert.False(Shown("continueScreen"));
        Assert.True(Shown("preloadContainer"));
        Run("wait 1");
        Assert.True(IsState(State.Main));
    }

    [Fact]
    public void DoubleCoinsAddsTheRunsCoinsAgainOneByOne()
    {
        StartMain();
        // Starting from 10 coins makes the run's gain exactly coins - 10.
        UserData.coins = 10;
        Game.Platforms[2].haveCoin = true;
        Game.Platforms[3].haveCoin = true;
        Run("click playBtn");
        CollectGate();
        Run("send Ads onIsMediaPrepared true");
        Crash();
        Run("click continueNo");
        Assert.True(Shown("highScoreDoubleCoins"));
        Assert.False(Shown("highScoreResume"));
        int coins = UserData.coins;
        Assert.True(coins >= 12);
        Run("click highScoreDoubleCoins", "send Ads onMediaIncentived ok");
        Assert.True(IsState(State.Main));
        // Doubling adds the gain once more. For example 13 coins becomes 13 + 3 = 16.
        Assert.Equal(coins + coins - 10, UserData.coins);
        // The game-over label counts up by one at a time, so just after the reward it reads one
        // above the old total. After a second it reaches the new total.
        Assert.Equal((coins + 1).ToString(), Game.assets.coinsTextGameOver.text);
        Run("wait 1");
        Assert.Equal(UserData.coins.ToString(), Game.assets.coinsTextGameOver.text);
    }

    [Fact]
    public void AnInterstitialComesEverySecondGameWithoutANewBestOnceReady()
    {
        StartMain();
        UserData.bestScore = 100;
        // Captures one whole game, from play through the crash to 1.5 s later, so any interstitial
        // call made at game over is included.
        string GameOver() { return Output(() => { Run("click playBtn"); Crash(); Run("wait 1.5"); }); }
        Assert.DoesNotContain("ShowInterstitialAd", GameOver());
        Run("wait 1");
        Assert.DoesNotContain("ShowInterstitialAd", GameOver());
        Run("send Ads onInterstitialPrepared ok", "wait 1");
        // Once an interstitial is reported prepared, the next game without a new best shows it.
        Assert.Contains("ShowInterstitialAd", GameOver());
        Run("send Ads onInterstitialClosed ok", "send Ads onInterstitialPrepared ok", "wait 1");
        // The game right after a shown interstitial skips it even though a new one is ready. Only
        // the second game shows it, which sets the every-second-game rhythm.
        Assert.DoesNotContain("ShowInterstitialAd", GameOver());
        Run("wait 1");
        Assert.Contains("ShowInterstitialAd", GameOver());
    }
}
