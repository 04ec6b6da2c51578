/*
 * Runs the game without a screen, driven by text commands. The constructor resets the engine, sets
 * the simulated locale, the prefs file and the scene loader, loads the named scene and steps one
 * frame. Run splits each command line and turns it into pointer calls, key presses, broadcasts or
 * field edits on objects found by name, then steps one more frame of 1/60 s. The wait, show and
 * unknown commands return before that frame. The quit flag is set by Application.quitting and cuts
 * Wait short, and Stop unhooks that handler and saves PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The host's part: loads a scene, runs frames of 1/60 s, and turns commands into the player's input.</summary>
public class GameHost
{
    public const float FrameTime = 1f / 60;
    public bool quit;
    /// <summary>The cube that `show` reports, set by the scene builder.</summary>
    public static Transform cube;
    public static Animator cubeAnimator;

    /// <summary>
    /// The locale and the prefs path are set before the scene loads, because the scene builder
    /// copies Scenes.simulateLocale into the LocaleController as it builds. The loader is hooked
    /// before LoadScene so that Scenes.Load builds the scene, and one frame is stepped before any
    /// command runs.
    /// </summary>
    public GameHost(string scene, string prefsFile, LocaleCode locale = LocaleCode.Default)
    {
        Engine.Reset();
        Scenes.simulateLocale = locale;
        PlayerPrefs.path = prefsFile;
        Application.quitting += OnQuit;
        SceneManager.loader = Scenes.Load;
        SceneManager.LoadScene(scene);
        Engine.Frame(FrameTime);
    }

    void OnQuit() { quit = true; }

    /// <summary>Ends the program as Unity does: PlayerPrefs are saved.</summary>
    public void Stop()
    {
        Application.quitting -= OnQuit;
        PlayerPrefs.Save();
    }

    public void Wait(float seconds)
    {
        // Rounds the time to whole frames: 0.5 s gives 30 frames, 0.01 s gives 1 (0.6 rounds up)
        // and 0.005 s gives 0. A frame that sets quit ends the loop early.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--) Engine.Frame(FrameTime);
    }

    public void Run(string line)
    {
        // Splits the line into at most three words, so the third keeps its inner spaces: "send
        // player Foo a b" gives "send", "player" and "Foo a b".
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string arg = w.Length > 1 ? w[1] : null, rest = w.Length > 2 ? w[2] : null;
        switch (w[0])
        {
            // The number is parsed with the invariant culture, so "0.5" reads the same whatever
            // the machine's locale is.
            case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return;
            case "show": Show(); return;
            // A tap presses the object named clickCanvas and does not click it, so only its
            // pointer down and up handlers run.
            case "tap": Press("clickCanvas", false); break;
            case "click": Press(arg, true); break;
            case "drag": Drag(arg, float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
            // The key gets a frame of its own here and then the common frame below, so it takes
            // two frames in all.
            case "key": Input.Press(Enum.Parse<KeyCode>(arg)); Engine.Frame(FrameTime); break;
            case "focus": Engine.Broadcast("OnApplicationFocus", bool.Parse(arg)); break;
            case "pause": Engine.Broadcast("OnApplicationPause", bool.Parse(arg)); break;
            // Keeps everything after the four characters "gui ", inner spaces included: "gui Sound
            // On" sets pressed to "Sound On".
            case "gui": GUI.pressed = line.Trim().Substring(4); break;
            case "type": var field = Find(arg)?.GetComponent<InputField>(); if (field != null) field.text = rest ?? ""; break;
            // The method name runs up to the first space of the rest, and the remainder goes as
            // one string argument; "send obj Foo" with no further text passes "".
            case "send": Find(arg)?.SendMessage(rest.Split(' ')[0], rest.Contains(' ') ? rest.Substring(rest.IndexOf(' ') + 1) : ""); break;
            default: Console.WriteLine("unknown command: " + w[0]); return;
        }
        // Every command that breaks out of the switch gets one frame here, so its effects have run
        // before the next command.
        Engine.Frame(FrameTime);
    }

    static GameObject Find(string name)
    {
        // A null name is searched as "". The lookup and its message are about active objects, so
        // an inactive screen cannot be pressed.
        GameObject go = GameObject.Find(name ?? "");
        if (go == null) Console.WriteLine("no active object named " + name);
        return go;
    }

    static PointerEventData Pointer(float x, float y) { return new PointerEventData(null) { position = new Vector2(x, y) }; }

    /// <summary>A finger pressed and released on the object; a click too when asked.</summary>
    static void Press(string name, bool click)
    {
        GameObject go = Find(name);
        if (go == null) return;
        // The pointer always sits at the screen centre, whatever the object's place on screen.
        // Down, up and click handlers then run in that order, and each Button's onClick is invoked
        // directly.
        var e = Pointer(Screen.width / 2f, Screen.height / 2f);
        foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
        foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
        if (!click) return;
        foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(e);
        foreach (var b in go.GetComponents<Button>()) b.onClick.Invoke();
    }

    /// <summary>A horizontal drag of dx pixels from the screen's centre, in ten moves.</summary>
    static void Drag(string name, float dx)
    {
        GameObject go = Find(name);
        if (go == null) return;
        float x = Screen.width / 2f, y = Screen.height / 2f;
        foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(Pointer(x, y));
        foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(Pointer(x, y));
        // The ten moves step evenly to the end: with dx = 100 they reach x + 10, x + 20, up to x +
        // 100, with a frame after each. The end and up events then land at x + dx.
        for (int i = 1; i <= 10; i++)
        {
            foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(Pointer(x + dx * i / 10, y));
            Engine.Frame(FrameTime);
        }
        foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(Pointer(x + dx, y));
        foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(Pointer(x + dx, y));
    }

    /// <summary>What the screen would show: active screens, active texts, the cube.</summary>
    public static void Show()
    {
        Console.WriteLine("screens: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Canvas>().Select(c => c.name)));
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
            Console.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " / "));
        if (cube != null)
            Console.WriteLine("cube: " + cube.position + " " + (cubeAnimator != null ? cubeAnimator.currentState : ""));
    }
}
