/*
 * Checks how the texts and fonts are chosen, both from the LANG environment variable and from the
 * --locale option passed to Program.Main. It also covers the TestScene bench: its time scale
 * buttons and the road the cube keeps rolling along, plus the AppQuit keys for a screenshot and
 * for quitting. Each test starts its own scene through the shared host, and the host is stopped
 * between starts whenever the language changes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The three languages, and the test bench scene with AppQuit.</summary>
public class LocaleAndBenchTests : EngineTest
{
    [Fact]
    public void TheSystemLanguageOrTheLocaleOptionPicksTheTexts()
    {
        // The current LANG is saved so that the finally block can restore it for the other tests
        // that run in the same process.
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // A Chinese locale on a first start opens the tutorial with Chinese texts and the
            // Chinese font.
            Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
            Start();
            Assert.Equal("点击", Find<Text>("TapCountText").text);
            Assert.Equal("ChineseFont", Find<Text>("Message").font.name);
            host.Stop();
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
            StartMain();
            Assert.Equal("PLAY", Find<Text>("TitleScren_play").text);
            Assert.Equal(60, Find<Text>("TitleScren_play").fontSize);
            host.Stop();
            // A "show" line is fed into the console so that Program.Main reads it as a command.
            // Output captures what it prints, which includes text entries such as
            // "TitleScren_play: ИГРАТЬ". The --locale RU option takes precedence over the LANG
            // value, which is still en_US at this point.
            Console.SetIn(new StringReader("show\n"));
            Assert.Contains("TitleScren_play: ИГРАТЬ", Output(() => Program.Main(new[] { "--locale", "RU", "--prefs", prefs })));
            // Russian uses a smaller play button font than English, 52 against 60.
            Assert.Equal(52, Find<Text>("TitleScren_play").fontSize);
            Assert.Equal(14, Game.assets.totalTaps.fontSize);
            Assert.Equal("ЛУЧШИЙ\nСЧЁТ", LocaleController.instance.currentLocale.GameScreen_bestScore);
        }
        finally { Environment.SetEnvironmentVariable("LANG", lang); }
    }

    [Fact]
    public void TheBenchRollsOnWithoutEndAtItsTimeScale()
    {
        Start("TestScene");
        Assert.Equal(0.2f, Time.timeScale);
        var player = UnityEngine.Object.FindObjectOfType<PlayerTest>();
        Run("click btn", "wait 10");
        // Progress is measured as x plus z, so the check holds whether the cube moved along x,
        // along z, or along both.
        float x = player.transform.position.x + player.transform.position.z;
        Assert.True(x > 3);
        // Two presses of faster take the scale from 0.2 to 0.4, so each press adds 0.1.
        Run("click faster", "click faster");
        Assert.Equal("Timescale: 0.4", Find<Text>("timescale").text);
        Run("wait 20");
        Assert.True(player.transform.position.x + player.transform.position.z > x + 20);
        // After the long run the container still holds exactly 40 blocks, so the road does not
        // keep growing as the cube rolls.
        var blocks = Find<Transform>("platformsContainer").Cast<Transform>().ToList();
        Assert.Equal(40, blocks.Count);
        Assert.All(blocks.Take(1), b => Assert.True(Vector3.Distance(b.position, player.transform.position) <= 11));
        // Twelve presses would reach 0.4 + 1.2 = 1.6, but the scale stops at 1. Twelve presses of
        // slower would go below zero, but the scale stops at 0.1. That last value is compared to 4
        // decimal places.
        for (int i = 0; i < 12; i++) Run("click faster");
        Assert.Equal(1f, Time.timeScale);
        for (int i = 0; i < 12; i++) Run("click slower");
        Assert.Equal(0.1f, Time.timeScale, 4);
    }

    [Fact]
    public void AppQuitSavesAScreenshotOnSAndQuitsOnEscape()
    {
        Start("TestScene");
        // The existing screenshots are listed first, so that only the file created by the S key is
        // counted.
        var before = Directory.GetFiles(".", "Screenshot.*.png");
        Run("key S");
        var shots = Directory.GetFiles(".", "Screenshot.*.png").Except(before).ToList();
        Assert.Single(shots);
        // The file name must carry the date, the time to the second, and then milliseconds.
        Assert.Matches(@"Screenshot\.\d{4}\.\d\d\.\d\d\.\d\d\.\d\d\.\d\d\.\d{3}\.png$", shots[0]);
        File.Delete(shots[0]);
        // host.quit records the quit request, so the test can check it after pressing Escape.
        Assert.False(host.quit);
        Run("key Escape");
        Assert.True(host.quit);
    }
}
