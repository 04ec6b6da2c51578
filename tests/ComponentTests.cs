/*
 * Builds single components on bare GameObjects and fills in their public fields by hand.
 * Engine.Frame then steps their per-frame logic without a scene. The pointer and font tests also
 * start the main scene, so the sound manager, the game and the app state exist. The assertions use
 * exact frame indices, bit values, colours and offsets, so a change to timing constants, table
 * sizes or layout numbers shows up here first.
 */
using System.Linq;
using Anthill.Animation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Each of the game's components and data types, through its own code.</summary>
public class ComponentTests : EngineTest
{
    /// <summary>
    /// Every handler call gets this one event data object, and no test reads its fields.
    /// </summary>
    static readonly PointerEventData Pointer = new PointerEventData(null);
    /// <summary>
    /// The sprites are named s0 to s(n-1), so tests can check a result by reference or by name.
    /// </summary>
    static Sprite[] Sprites(int n) { return Enumerable.Range(0, n).Select(i => new Sprite { name = "s" + i }).ToArray(); }

    /// <summary>
    /// The default name "test" is what the GameTap lookup later filters on, to pick this instance
    /// over the one in the scene.
    /// </summary>
    static T Make<T>(string name = "test") where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    [Fact]
    public void AnimationsAdvanceCatchUpLoopClampAndMirror()
    {
        var s = Sprites(5);
        var a = new Animation { frames = s, isLoop = false };
        a.setDelta(0.1f);
        Assert.Equal(0, a.currentFrame);
        // A large delta catches up several frames in a single call, here jumping from 0 to 3.
        a.setDelta(0.25f);
        Assert.Equal(3, a.currentFrame);
        a.play();
        a.setDelta(1);
        // A non-looping animation stops at its last frame, index 4, and clears isPlay.
        Assert.Equal(4, a.currentFrame);
        Assert.False(a.isPlay);
        a.isLoop = true;
        // A looping animation wraps the target frame: 7 mod 5 gives frame 2.
        a.gotoFrame(7);
        Assert.Equal(2, a.currentFrame);
        a.isForward = false;
        Assert.Same(s[2], a.currentSprite);
        a.gotoFrame(0);
        // Playing backwards mirrors the sprite index. Frame i shows sprite 4 - i, so frame 2 still
        // shows s2 and frame 0 shows s4.
        Assert.Same(s[4], a.currentSprite);

        var tick = Make<AnimationTick>();
        tick.gameObject.AddComponent<SpriteRenderer>();
        tick.frames = s;
        Engine.Frame(0.05f);
        tick.anim.play();
        // Thirteen steps of 1/60 s, about 0.217 s in all, land the ticking animation on the third
        // sprite.
        for (int i = 0; i < 13; i++) Engine.Frame(1 / 60f);
        Assert.Same(s[2], tick.image.sprite);
        tick.anim.stop();
        // setFrames shows the new first sprite even while the animation is stopped.
        tick.setFrames(Sprites(2));
        Assert.Equal("s0", tick.image.sprite.name);

        var ant = new AntAnimation { frames = s, timings = new[] { 1f, 2, 3, 4, 5 } };
        // Stepping back from frame 0 wraps to frame 4. timeToPrev then reads 4, the timing stored
        // at index 3.
        ant.prev();
        Assert.Equal(4, ant.currentFrame);
        Assert.Equal(4f, ant.timeToPrev);
        ant.next();
        Assert.Equal(0, ant.currentFrame);
        // Negative frames are wrapped into range: -6 becomes 4.
        ant.currentFrame = -6;
        Assert.Equal(4, ant.currentFrame);
    }

    [Fact]
    public void BoolintMeshDataAndCubeTablesHoldTheirRules()
    {
        var b = new Boolint();
        // The values are bit masks. 5 is 101 in binary, so masks 4 and 5 are fully set and 6 (110)
        // is not. XOR with 3 gives 6, clearing 2 gives 4 and setting 9 gives 13.
        b.setValue(5);
        Assert.True(b.isTrue(4) && b.isTrue(5) && !b.isTrue(6));
        b.toggleFlag(3);
        Assert.Equal(6u, b.value);
        b.setValue(2, false);
        Assert.Equal(4u, b.value);
        b.setValue(9, true);
        Assert.Equal(13u, b.value);

        var quad = new MeshData(MeshData.MDType.QUAD);
        quad.setPoint(3, new Vector2(1, 2));
        // An index past the end is ignored and the quad keeps its four points.
        quad.setPoint(4, new Vector2(9, 9));
        Assert.Equal(4, quad.points.Length);
        // The quad is drawn as two triangles that fan out from point 0.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, quad.triangles);
        Assert.Equal(2f, quad.pointAt(3).y);
        Assert.Equal(new[] { 0, 1, 2 }, new MeshData(MeshData.MDType.TRIANGLE).triangles);

        // Both orientation tables must have 24 entries. Every left and right target must be a key
        // in all the tables, so any chain of rolls stays inside them.
        foreach (var table in new[] { (CubeTransitions.transitions, CubeTransitions.positions), (CubeAnglesDict.transitions, CubeAnglesDict.positions) })
        {
            Assert.Equal(24, table.Item1.Count);
            foreach (var t in table.Item1.Values)
                foreach (var key in new[] { t.left, t.right })
                    Assert.True(CubeTransitions.positions.ContainsKey(key) && CubeAnglesDict.transitions.ContainsKey(key) && table.Item2.ContainsKey(key));
        }
    }

    [Fact]
    public void PointerComponentsReactAsTheirRulesSay()
    {
        StartMain();
        var red = Make<BigRedButton>();
        red.imageToChange = red.gameObject.AddComponent<Image>();
        red.pressedSprite = new Sprite();
        red.transformToMoveDown = red.gameObject.AddComponent<RectTransform>();
        red.pressedPosition = new Vector2(0, -5);
        red.OnPointerDown(Pointer);
        Assert.Same(red.pressedSprite, red.imageToChange.sprite);
        Assert.Equal(-5f, red.transformToMoveDown.anchoredPosition.y);
        // Releasing the button puts the original sprite back. With isInteractive false the next
        // press changes nothing, so the sprite stays null.
        red.OnPointerUp(Pointer);
        red.isInteractive = false;
        red.OnPointerDown(Pointer);
        Assert.Null(red.imageToChange.sprite);

        var go = new GameObject("h");
        go.AddComponent<Image>();
        var high = go.AddComponent<BtnHighliter>();
        high.OnPointerEnter(Pointer);
        Assert.Equal(high.hover, go.GetComponent<Image>().color);
        high.OnPointerDown(Pointer);
        Assert.Equal(high.down, go.GetComponent<Image>().color);
        high.OnPointerExit(Pointer);
        // After an exit, entering again shows the hover colour and not the pressed colour.
        high.OnPointerEnter(Pointer);
        Assert.Equal(high.hover, go.GetComponent<Image>().color);

        var b3d = Make<Button3D>();
        b3d.scalable = b3d.transform;
        b3d.pressedLocalScale = Vector3.one * 2;
        int clicks = 0;
        b3d.OnClickEvent = () => clicks++;
        b3d.OnPointerDown(Pointer);
        // The press leaves the scale alone while the button is not interactive, yet the click
        // still raises OnClickEvent.
        Assert.Equal(Vector3.one, b3d.transform.localScale);
        b3d.OnPointerClick(Pointer);
        Make<PlaySFXOnClick>().OnPointerDown(Pointer);
        Assert.Equal(1, clicks);
        // Child 1 of the sound manager holds the players that are sounding. Two of them are
        // "click" sounds.
        Assert.Equal(2, MySoundManager.instance.transform.GetChild(1).Cast<Transform>().Count(t => t.GetComponent<SfxPlayer>().GetName() == "click"));
        b3d.isInteractive = true;
        b3d.OnPointerDown(Pointer);
        Assert.Equal(Vector3.one * 2, b3d.transform.localScale);

        var tap = Make<TouchCatcher>();
        tap.game = Game;
        Make<GameTap>().game = Game;
        Run("click playBtn");
        tap.OnPointerDown(Pointer);
        tap.OnPointerUp(Pointer);
        Object.FindObjectsOfType<GameTap>().First(g => g.name == "test").OnPointerDown(Pointer);
        // A TouchCatcher press with its release, plus one GameTap press, gives two taps during
        // play.
        Assert.Equal(2, Cube.tapsNumber);
        var shopButton = Make<ShopButton3D>();
        shopButton.game = Game;
        shopButton.OnPointerClick(Pointer);
        // The shop button does nothing during a run and locks the game for its animation only on
        // the main screen.
        Assert.False(Game.LockedForAnimation);
        AppManager.instance.StateMain();
        shopButton.OnPointerClick(Pointer);
        Assert.True(Game.LockedForAnimation);
        var play = Make<PlayButton3D>();
        play.game = Game;
        Run("wait 1");
        play.OnPointerClick(Pointer);
        Assert.True(IsState(State.Play));
    }

    [Fact]
    public void LayoutAndDisplayComponentsFollowTheirRules()
    {
        var aligner = Make<CenterAligner>();
        aligner.gameObject.AddComponent<RectTransform>();
        aligner.text = Make<Text>();
        aligner.textRT = aligner.text.gameObject.AddComponent<RectTransform>();
        aligner.icon = Make<Image>().gameObject.AddComponent<RectTransform>();
        Engine.Frame(0);
        aligner.setValue(12345);
        Assert.Equal(0f, aligner.rectTransf.anchoredPosition.x);
        Engine.Frame(0.11f);
        // setValue does not move the aligner at once. After 0.11 s it lands on -37.5.
        Assert.Equal(-(35 + 40) / 2f, aligner.rectTransf.anchoredPosition.x);
        aligner.setValue(1);
        Engine.Frame(0.11f);
        Engine.Frame(1);
        // After the later frames the offset reads -36.39, which is 1.11 above -37.5, to three
        // decimals.
        Assert.Equal(-(35 + 40) / 2f + 1.11f, aligner.rectTransf.anchoredPosition.x, 3);

        Screen.dpi = 320;
        var banner = Make<ButtonOverBannerAlign>();
        banner.gameObject.AddComponent<RectTransform>();
        Engine.Frame(0);
        // At 320 dpi the button sits at 180 * 2726 / 1920 + 50, about 305.57.
        Assert.Equal(180 * 2726f / 1920 + 50, banner.GetComponent<RectTransform>().anchoredPosition.y, 2);

        var fps = Make<FpsCounter>();
        fps.textfield = Make<Text>();
        for (int i = 0; i < 6; i++) Engine.Frame(0.25f);
        // Six frames of 0.25 s give a rate of 4, shown with one decimal.
        Assert.Equal("FPS: 4.0", fps.textfield.text);

        var old = Make<CameraFollowOld>();
        old.setTarget(new Vector3(10, 0, 0));
        Engine.Frame(0.05f);
        float x = old.transform.position.x;
        Assert.True(x > 0);
        old.setTarget(new Vector3(-10, 0, 0));
        // The old camera follow moves a step towards each new target, so reversing the target
        // reverses the movement.
        Engine.Frame(0.05f);
        Assert.True(old.transform.position.x < x);

        var platform = new GameObject("p", typeof(MeshRenderer), typeof(BoxCollider)).AddComponent<PlatformController>();
        platform.number = 4;
        platform.numberText = Make<Text>();
        // Setting number rewrites the label, and setting color writes the renderer's material.
        platform.number = 5;
        Assert.Equal("5", platform.numberText.text);
        platform.color = Color.black;
        Assert.Equal(Color.black, platform.GetComponent<Renderer>().material.color);

        var sleeper = new GameObject("z");
        sleeper.SetActive(false);
        var z = sleeper.AddComponent<ZAnimController>();
        z.anim = sleeper.AddComponent<Animator>();
        Engine.Frame(2.5f);
        // While the object is inactive, no animator state is set no matter how much time passes.
        Assert.Equal("", z.anim.currentState);
        sleeper.SetActive(true);
        Engine.Frame(0);
        // After it is activated and one zero-length frame has run, 2.5 s is enough to start the
        // ZZAnim state.
        Engine.Frame(2.5f);
        Assert.Equal("ZZAnim", z.anim.currentState);
    }

    [Fact]
    public void FontsFollowTheLocaleOnlyOnceItIsAwake()
    {
        var early = Make<FontController>();
        // A controller created before the main scene starts is given no font.
        Assert.Null(early.textComponent.font);
        StartMain();
        var label = Make<FontController>();
        Assert.Equal("DefaultFont", label.textComponent.font.name);
        Assert.Equal(14, label.textComponent.fontSize);
        var button = new GameObject("b");
        button.SetActive(false);
        var fc = button.AddComponent<FontController>();
        fc.isButtonText = true;
        // isButtonText is set while the object is inactive, and on activation it applies the
        // button size 60 and not the default 14.
        button.SetActive(true);
        Assert.Equal(60, fc.textComponent.fontSize);
    }

    [Fact]
    public void TheSoundManagerPoolsPlayersAndHonoursSingleInstancesAndNames()
    {
        StartMain();
        var sounds = MySoundManager.instance;
        var playing = sounds.transform.GetChild(1);
        // With entry 13 marked single-instance, the second highscore call adds no second player.
        sounds.soundsData[13].isSingleInstance = true;
        sounds.playGuitarHighscore();
        sounds.playGuitarHighscore();
        Assert.Equal(1, playing.childCount);
        sounds.PlaySlow();
        sounds.playRight();
        // Players sit under child 1 in the order they started, and Stop removes them by name.
        Assert.Equal(new[] { "highscore", "slow", "right" }, playing.Cast<Transform>().Select(t => t.GetComponent<SfxPlayer>().GetName()));
        sounds.Stop("highscore");
        Assert.Equal(2, playing.childCount);
        for (int i = 0; i < 7; i++) sounds.playTap(i);
        Assert.Equal(9, playing.childCount);
        Assert.Equal(0, sounds.transform.GetChild(0).childCount);
        Run("wait 0.4");
        Assert.Equal(0, playing.childCount);
        // Once they finish, all nine players move to child 0, the idle pool, and none stays under
        // child 1.
        Assert.Equal(9, sounds.transform.GetChild(0).childCount);
    }
}
