/*
 * Holds the helpers shared by all the scene builders. Load is the loader that SceneManager calls.
 * It brackets a build between Engine.BeginLoad and Engine.EndLoad, and it first makes an inactive
 * Prefabs root for that load. Small helpers make named objects, components, canvases, labels,
 * buttons and animators whose clips carry timed events. Larger helpers build the sound manager,
 * road block, pool, camera rig and player cube, and the cube helper records the cube for
 * GameHost's show command.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The scenes, built in code as their scene files hold them: objects named after the fields that hold them.</summary>
public static partial class Scenes
{
    /// <summary>
    /// Replaced on every Load; Prefab parents each template to the current one.
    /// </summary>
    static Transform _prefabs;
    /// <summary>The GameScene's LocaleController.simulateLocale, as the scene file's field holds it.</summary>
    public static LocaleCode simulateLocale;

    public static void Load(string name)
    {
        Engine.BeginLoad();
        // Created inactive, and every prefab template is parented to it.
        _prefabs = Obj("Prefabs", null, false).transform;
        switch (name)
        {
            case "GameScene": BuildGameScene(); break;
            case "TestScene": BuildTestScene(); break;
            case "SdkDemo": BuildSdkDemo(); break;
            // A name other than these three throws ArgumentException.
            default: throw new ArgumentException("no scene named " + name);
        }
        Engine.EndLoad();
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // Passing false to SetParent keeps the object's local position rather than its world
        // position.
        if (parent != null) go.transform.SetParent(parent, false);
        // Activity is set after parenting, and inactive objects still take components afterwards.
        go.SetActive(active);
        return go;
    }

    static T Comp<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>A screen: an object with a Canvas.</summary>
    static GameObject Screen(string name, Transform parent = null, bool active = true)
    {
        return Comp<Canvas>(name, parent, active).gameObject;
    }

    static Text Label(string name, Transform parent, string text = "", bool button = false)
    {
        // Labels are always active, and each one gets a FontController; the button flag marks text
        // that sits on a button.
        var t = Comp<Text>(name, parent);
        t.text = text;
        t.gameObject.AddComponent<FontController>().isButtonText = button;
        return t;
    }

    static Button UIButton(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        var b = Comp<Button>(name, parent, active);
        b.gameObject.AddComponent<Image>();
        // With a null callback the button gets no listener, as the replay button does.
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    static Button3D Button3D(string name, Transform parent)
    {
        var b = Comp<Button3D>(name, parent);
        b.scalable = b.transform;
        b.defaultLocalScale = Vector3.one;
        // The button scales its own transform and shrinks to 0.9 of its normal size while pressed.
        b.pressedLocalScale = Vector3.one * 0.9f;
        b.isInteractive = true;
        return b;
    }

    static AnimationClip Clip(string name, float length, params (float time, string function)[] events)
    {
        var clip = new AnimationClip { name = name, length = length };
        // Each event calls its function by name at its time. Cube's Roll clip, for example, lasts
        // 0.25 s and calls step at 0.125 s and onRollComplete at 0.25 s.
        foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
        return clip;
    }

    static Animator Anim(GameObject go, params AnimationClip[] clips)
    {
        var a = go.AddComponent<Animator>();
        // Clips are appended to the animator's list; with none given it stays empty.
        a.clips.AddRange(clips);
        return a;
    }

    /// <summary>The cube under a player's rotate container, with its skin container and the clips whose events reach its
    /// AnimHandler; `show` reports it.</summary>
    static Animator Cube(Transform player)
    {
        // The hierarchy is player, then rotateContainer, then cube, whose first child is
        // skinContainer.
        var cube = Obj("cube", Obj("rotateContainer", player).transform);
        cube.AddComponent<AnimHandler>();
        Obj("skinContainer", cube.transform);
        // cube holds the player's transform, not the cube's, and a later call overwrites both
        // statics.
        GameHost.cube = player;
        return GameHost.cubeAnimator = Anim(cube, Clip("Roll", 0.25f, (0.125f, "step"), (0.25f, "onRollComplete")),
            Clip("Collect", 0.3f, (0.3f, "onGateCollected")), Clip("Hit", 0.5f, (0.5f, "onHitComplete")));
    }

    static GameObject Prefab(string name, string resourcePath = null)
    {
        var go = Obj(name, _prefabs);
        // Only templates given a path can be fetched through Resources.Load.
        if (resourcePath != null) Resources.Register(resourcePath, go);
        return go;
    }

    static MeshRenderer Mesh(GameObject go)
    {
        var r = go.AddComponent<MeshRenderer>();
        // Each mesh gets its own material named after its object, so SkinView can tint one without
        // changing others.
        r.sharedMaterial = new Material { name = go.name };
        return r;
    }

    static AudioClip Sound(string name, float length) { return new AudioClip(name, length); }

    /// <summary>The sound manager with its player prefab and the sounds MySoundManager plays, by index and by name.</summary>
    static MySoundManager SoundManager()
    {
        var sounds = Comp<MySoundManager>("MySoundManager");
        var sfx = Prefab("SfxPlayer");
        sfx.AddComponent<AudioSource>();
        sounds.sfxPlayePrefab = sfx.AddComponent<SfxPlayer>();
        // Order matters: the game scene reads index 18, "click", as its touch sound.
        string[] names = { "tap_0", "tap_1", "tap_2", "tap_3", "tap_4", "tap_5", "tap_6", "tap_7", "tap_8", "tap_9",
            "collect", "fail", "coin", "highscore", "no_money", "unlock", "10k", "step", "click",
            "unable_to_unlock", "slow", "left", "right", "intro" };
        // highscore and 10k last 1.5 s, and every other sound lasts 0.3 s.
        sounds.soundsData = names.Select(n => new SfxData { name = n, clip = Sound(n, n == "highscore" || n == "10k" ? 1.5f : 0.3f) }).ToArray();
        return sounds;
    }

    /// <summary>The road block prefab that the pools hand out.</summary>
    static GameObject RoadBlockPrefab()
    {
        var go = Prefab("RoadBlock");
        var rb = go.AddComponent<RoadBlock>();
        rb.platformRenderer = Mesh(go);
        rb.visitedMaterial = new Material { name = "visited" };
        rb.notVisitedMaterial = new Material { name = "notVisited" };
        // These clips fire no events, unlike the shop platform's.
        rb.animator = Anim(go, Clip("Down", 0.4f), Clip("Up", 0.4f));
        rb.wrapper = Obj("wrapper", go.transform).transform;
        rb.cubeContainer = Obj("cubeContainer", go.transform).transform;
        // The coin and both score markers start inactive, while the hiscore text is active.
        rb.coin = Obj("coin", go.transform, false);
        rb.scoreMarkerLeft = Obj("scoreMarkerLeft", go.transform, false);
        rb.markerLeftText = Comp<Text>("markerLeftText", rb.scoreMarkerLeft.transform);
        rb.scoreMarkerRight = Obj("scoreMarkerRight", go.transform, false);
        rb.markerRightText = Comp<Text>("markerRightText", rb.scoreMarkerRight.transform);
        rb.hiscore = Comp<Text>("hiscore", go.transform);
        return go;
    }

    static Pool Pool(string name, GameObject prefab)
    {
        var pool = Comp<Pool>(name);
        pool.prefab = prefab;
        return pool;
    }

    /// <summary>The camera rig: a follower holding the main camera, looking down on the road from the side.</summary>
    static CameraFollow CameraRig()
    {
        var follow = Comp<CameraFollow>("cameraMovement");
        var cam = Comp<Camera>("mainCamera", follow.transform);
        // The rotation is set first so that forward already points along the tilted view. Moving
        // −10 along it puts the camera 10 units back from the rig, looking at the rig's origin.
        cam.transform.localRotation = Quaternion.Euler(45, 45, 0);
        cam.transform.localPosition = cam.transform.forward * -10;
        return follow;
    }

    static GameObject SkinView(string name, bool locked)
    {
        var go = Prefab(name);
        // Locked views are tinted grey at 0.3 and unlocked ones white.
        Mesh(go).sharedMaterial.color = locked ? new Color(0.3f, 0.3f, 0.3f) : Color.white;
        return go;
    }
}
