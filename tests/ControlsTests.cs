/*
 * Checks the player controls by clicking named buttons, pressing keys and sending focus and pause
 * events, then reading shown objects, the game state and PlayerPrefs. Restarting the host with
 * host.Stop and StartMain checks what the saved preferences restore. Timed waits cover the resume
 * countdown and the camera moves, so the order of waits and clicks matters.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Sound toggle, pause, back and quit, options, leaderboard and sign-in.</summary>
public class ControlsTests : EngineTest
{
    [Fact]
    public void TheSoundToggleMutesSavesAndReachesPlayingSounds()
    {
        StartMain();
        MySoundManager.instance.play10K();
        var playing = MySoundManager.instance.transform.GetChild(1).GetChild(0).GetComponent<AudioSource>();
        Assert.Equal(1f, playing.volume);
        Run("click soundOnBtn");
        Assert.True(MySoundManager.instance.isSoundMuted);
        // Muting also silences a sound that is already playing, not only the ones that start
        // later.
        Assert.Equal(0f, playing.volume);
        Assert.True(Shown("soundOffBtn") && !Shown("soundOnBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("IS_SOUND_MUTED"));
        MySoundManager.instance.ToggleMusic();
        // IS_SOUND_MUTED holds bit flags, with 1 for sound and 2 for music. Muting both gives 3,
        // and unmuting sound after the restart leaves 2.
        Assert.Equal(3, PlayerPrefs.GetInt("IS_SOUND_MUTED"));
        host.Stop();
        // The restart reloads both mute flags from the saved preferences, and the buttons follow
        // them.
        StartMain();
        Assert.True(MySoundManager.instance.isSoundMuted && MySoundManager.instance.isMusicMuted);
        Assert.True(Shown("soundOffBtn") && !Shown("soundOnBtn"));
        Run("click soundOffBtn");
        Assert.False(MySoundManager.instance.isSoundMuted);
        Assert.Equal(2, PlayerPrefs.GetInt("IS_SOUND_MUTED"));
    }

    [Fact]
    public void PauseFreezesTheCubeOnceAndTheCountdownResumesIt()
    {
        StartMain();
        Run("click playBtn", "wait 1");
        Run("focus false");
        Assert.True(Shown("pauseScreen"));
        Assert.False(Cube.anim.enabled);
        Vector3 at = Cube.transform.position;
        Run("wait 2");
        // While the game is paused the cube stays in place for the whole wait.
        Assert.Equal(at, Cube.transform.position);
        // A pause event that arrives during the resume countdown does not reopen the pause screen.
        Run("click pauseContinue", "pause true");
        Assert.False(Shown("pauseScreen"));
        Run("wait 1");
        // One second into the countdown the text reads 2. After about three seconds the canvas
        // hides and the cube's animation runs again.
        Assert.Equal("2", Find<Text>("gameCountdownText").text);
        Run("wait 2.1");
        Assert.False(Shown("gameCountdownCanvas"));
        Assert.True(Cube.anim.enabled);
        Run("wait 0.5");
        Assert.NotEqual(at, Cube.transform.position);
        Run("pause true");
        // Once the countdown has ended, a pause event opens the pause screen again.
        Assert.True(Shown("pauseScreen"));
    }

    [Fact]
    public void BackConfirmsDuringARunAndOffersToQuitOnTheMainScreen()
    {
        StartMain();
        UserData.averageScore = 10;
        Run("click playBtn", "wait 1", "key Escape");
        Assert.True(Shown("backConfirmScreen"));
        Run("key Escape");
        Vector3 at = Cube.transform.position;
        // Continuing after the back prompt runs the same countdown, so 3.2 s is waited before
        // checking that the cube moved.
        Run("click backContinue", "wait 3.2");
        Assert.False(Shown("backConfirmScreen"));
        Assert.NotEqual(at, Cube.transform.position);
        CollectGate();
        int score = Cube.tapsNumber;
        Run("key Escape", "click backRestart", "click optionsBtn", "click optionsBackBtn");
        Assert.True(IsState(State.Main));
        // Restarting from the back prompt still saves the run. The average is (10 + score) / 2 in
        // integers, so a score of 7 gives 8.
        Assert.Equal((10 + score) / 2, UserData.averageScore);
        Assert.Equal(Vector3.zero, Cube.transform.position);
        Run("key Escape");
        // On the main screen Escape opens the quit window instead of the back prompt.
        Assert.True(Shown("quitWindow"));
        Run("click quitNo");
        Assert.False(Shown("quitWindow"));
        Run("key Escape", "click quitYes");
        Assert.True(host.quit);
    }

    [Fact]
    public void OptionsOpenFromTheMainScreenMoveTheCameraDownAndToggleTheSound()
    {
        StartMain();
        Run("click optionsBtn");
        Assert.True(Shown("options"));
        Assert.False(Shown("gameOverUI"));
        Run("wait 10");
        // After the camera move the camera rests at y = -20.
        Assert.Equal(new Vector3(0, -20, 0), Game.cameraMovement.transform.position);
        Run("click optionsSoundBtn");
        Assert.True(MySoundManager.instance.isSoundMuted);
        Run("click optionsBackBtn");
        Assert.True(Shown("gameOverUI") && Shown("soundOffBtn") && !Shown("soundOnBtn"));
        Run("click playBtn", "click optionsBtn");
        // During a run the options button does nothing and play continues.
        Assert.False(Shown("options"));
        Assert.True(IsState(State.Play));
    }

    [Fact]
    public void TheLeaderboardAsksForASignInThatFailsHereAndOnceSignedInShowsTheBoardAndTakesANewBest()
    {
        StartMain();
        Run("wait 3.1");
        // Sign-in never succeeds on this host, so social stays disabled after the start-up wait
        // and after the authenticate request.
        Assert.False(AppManager.instance.social.isEnabled);
        Assert.Contains("Authenticate", Output("click leaderboardBtn"));
        Assert.False(AppManager.instance.social.isEnabled);
        AppManager.instance.social.isEnabled = true;
        Assert.Contains("Social.ShowLeaderboardUI", Output("click leaderboardBtn"));
        Run("click playBtn");
        CollectGate();
        int best = Cube.tapsNumber;
        // A new best is reported at the crash with the tap count and the leaderboard id.
        Assert.Contains("Social.ReportScore " + best + " to " + GPGSIds.leaderboard_high_score, Output(Crash));
    }
}
