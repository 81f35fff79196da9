/*
 * Builds each of the four scenes in code and registers every builder under its scene name, so a
 * SceneManager.LoadScene call runs the matching builder at the start of the next frame. Small
 * helpers make named objects, colliders, audio sources, cameras and labels. Each builder then
 * fills the game components' public fields, or private ones through Wire, with those objects, the
 * way serialized references would arrive from a scene file. Gameplay is by far the largest:
 * floors, HUD, sound banks, the player rig, doors and keys, the level manager, two creatures and a
 * flickering light.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The host's part: builds the game's scenes in code, wired as scene files would wire them. Art
/// and sound are blank placeholders that carry only their names.
/// Gameplay's layout: the player starts at the origin facing +z; lanes 3 apart on x hold, at
/// z 3 to 4, the table lamp (x 0), the exit door (3), KEY1 (6), KEY1's door with KEY2 behind it
/// (9), the radio (12) and an unlocked door (-3); the closet is at x -7 and the creature roams
/// beyond z 30.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first LoadScene. Engine.Load looks the scene name up in this table, and
    /// a name with no entry builds an empty scene.
    /// </summary>
    public static void Register()
    {
        // The keys are the exact names given to SceneManager.LoadScene: Program loads "Intro",
        // UIManager.LoadMenu loads "Menu", and ReloadScene uses the active scene's name.
        Engine.Scenes["Intro"] = Intro;
        Engine.Scenes["Lang"] = Lang;
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Gameplay"] = Gameplay;
    }

    /// <summary>Sets a serialized field, a private one too, as the engine's scene loader does.</summary>
    public static void Wire(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The parent is set before localPosition, so position is relative to the parent. Passing
    /// active false switches off only this object. Behaviours added to it wait in the engine's
    /// pending list, without Awake, until it is active in the hierarchy.
    /// </summary>
    public static GameObject Make(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged", int layer = 0, bool active = true)
    {
        GameObject g = new GameObject(name) { tag = tag, layer = layer };
        g.transform.parent = parent;
        g.transform.localPosition = position;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each name becomes an empty clip carrying only that name. The array order is the index order
    /// callers use, so in the sfx bank below index 3 is KeyPickup.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

    /// <summary>
    /// Each source gets its own child object, so several can hang under one parent, as with the
    /// player's four breath sources. The volume is passed through, so the tension source is created
    /// at 0.
    /// </summary>
    static AudioSource Source(string name, Transform parent, string clip, float volume = 1f)
    {
        AudioSource source = Make(name, default, parent).AddComponent<AudioSource>();
        source.clip = Clips(clip)[0];
        source.volume = volume;
        return source;
    }

    /// <summary>
    /// Size is read by shape: a box takes the whole vector, while a sphere takes only x as its
    /// radius. So the creature's Vector3.one * 1.5f gives a radius of 1.5. Any other collider type
    /// keeps only its center and trigger settings.
    /// </summary>
    static T Solid<T>(GameObject g, Vector3 size, Vector3 center = default, bool trigger = false) where T : Collider, new()
    {
        T c = g.AddComponent<T>();
        c.center = center;
        c.isTrigger = trigger;
        if (c is BoxCollider box) box.size = size;
        if (c is SphereCollider sphere) sphere.radius = size.x;
        return c;
    }

    /// <summary>
    /// A cube gets a 0.6 box collider by default, and the keys pass 0.4. The inactive case is used
    /// for TableFlash, which sits at the same spot as TableLamp.
    /// </summary>
    static GameObject Cube(string name, Vector3 position, string tag, float size = 0.6f, bool active = true)
    {
        GameObject g = Make(name, position, null, tag, 0, active);
        Solid<BoxCollider>(g, Vector3.one * size);
        return g;
    }

    /// <summary>
    /// These cameras are created inactive, so the player's MainCamera is the only active camera
    /// when the level loads.
    /// </summary>
    static GameObject Cam(string name) => Make(name, active: false).AddComponent<Camera>().gameObject;

    static Text Label(string name, bool active = true) => Make(name, default, null, "Untagged", 0, active).AddComponent<Text>();

    static void Intro()
    {
        GameObject screen = Make("Screen");
        screen.AddComponent<MeshRenderer>();
        // Program runs 10.1 s of frames in this scene before it selects a language.
        screen.AddComponent<PlayMovieVP>().videoClip = new VideoClip { name = "IntroMovie" };
    }

    static void Lang()
    {
        Make("LanguageButtons").AddComponent<LanguageSelector>();
    }

    static void Menu()
    {
        MenuManager menu = Make("MenuManager").AddComponent<MenuManager>();
        menu.menu_EN = Make("Menu_EN");
        menu.menu_ES = Make("Menu_ES");
        menu.inst_EN = Make("Instructions_EN", active: false);
        menu.inst_ES = Make("Instructions_ES", active: false);
        menu.credits = Make("Credits", active: false);
        menu.ButtonRemov = Make("ButtonRemoveAds");
        menu.blackScreen = Make("BlackScreen", active: false);
        // Program sets these sliders directly, quality to 2 and sensitivity to 3, and then calls
        // QualityChanged and SensitivityChanged itself.
        menu.qualitySli = Make("QualitySlider").AddComponent<Slider>();
        menu.mouseSenSli = Make("SensitivitySlider").AddComponent<Slider>();

        MenuLoadInfo info = Make("LevelStats").AddComponent<MenuLoadInfo>();
        // Each stat array holds a single label, matching the one level built here.
        info.TextTimers = new[] { Label("Level1Time") };
        info.TextAttemps = new[] { Label("Level1Attempts") };
        info.TextEndGame = new[] { Label("Level1End") };
        Make("Links").AddComponent<OpenURL>();
    }

    /// <summary>
    /// The box is 40 wide on x and depth long on z, centred half a unit down so its top is at y 0.
    /// So the wood floor spans z -20 to 10 and the carpet spans z 10 to 50, meeting at z 10. The
    /// tag is the surface name that footstep code matches, such as Wood or Carpet.
    /// </summary>
    static void Floor(string name, float z, float depth, string tag)
    {
        GameObject floor = Make(name, new Vector3(0, 0, z), null, tag);
        Solid<BoxCollider>(floor, new Vector3(40, 1, depth), new Vector3(0, -0.5f, 0));
        floor.AddComponent<MeshRenderer>().materials[0].mainTexture = new Texture { name = tag + "Texture" };
    }

    /// <summary>
    /// The object sits at x - 0.5 and its collider is offset 0.5 sideways, so the object's origin
    /// is the hinge at one edge. DoorController rotates about that origin. For x 3 the hinge is at
    /// 2.5, the panel covers x 2.5 to 3.5, and it stands from the floor to 2.2.
    /// </summary>
    static GameObject Door(string name, float x, bool locked, int numKey)
    {
        GameObject door = Make(name, new Vector3(x - 0.5f, 0, 4), null, "Door");
        Solid<BoxCollider>(door, new Vector3(1, 2.2f, 0.1f), new Vector3(0.5f, 1.1f, 0));
        DoorController d = door.AddComponent<DoorController>();
        d.isLocked = locked;
        d.NumKey = numKey;
        d.audioSource = door.AddComponent<AudioSource>();
        return door;
    }

    /// <summary>
    /// Every behaviour added here gets Awake only on the next frame, so all the fields below are
    /// filled before any of them runs, whatever the order of the lines.
    /// </summary>
    static void Gameplay()
    {
        Floor("FloorWood", -5, 30, "Wood");
        Floor("FloorCarpet", 30, 40, "Carpet");

        // One GetInfoScene, told scene 1, is shared by the level manager and the creature.
        GetInfoScene timer = Make("LevelTimer").AddComponent<GetInfoScene>();
        timer.NumScen = 1;
        Make("Gameplay").AddComponent<Gameplay>();
        Make("Framerate").AddComponent<FramerateMax>();

        UIManager ui = Make("HUD").AddComponent<UIManager>();
        ui.messageText = Label("Message", false);
        ui.fadeImage = Make("Fade").AddComponent<Image>();
        ui.deadPanel = Make("DeadPanel", active: false);
        ui.keyIcon = Make("KeyIcon", active: false);
        ui.pausePanel = Make("PausePanel", active: false);

        GameObject soundObject = Make("SoundManager");
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        sound.hudAudioSource = soundObject.AddComponent<AudioSource>();
        // This order fixes the indices listed on SoundManager: DoorOpen is 0 and DoorClose is 1,
        // the two that DoorController.Action plays.
        sound.sfx = Clips("DoorOpen", "DoorClose", "DoorLocked", "KeyPickup", "Scream", "Sfx5", "Eat", "Kill", "LightSwitch", "RadioSwitch");
        sound.heehee_a = Clips("HeeheeA1", "HeeheeA2");
        sound.heehee_b = Clips("HeeheeB1", "HeeheeB2");
        sound.stepsDefault = Clips("Step1", "Step2");
        sound.stepsCarpet = Clips("StepCarpet1", "StepCarpet2");
        sound.stepsWood = Clips("StepWood1", "StepWood2");
        sound.stepsStairs = Clips("StepStairs1", "StepStairs2");

        // The player: body, camera pivot as first child, the main camera on it, and the lights.
        GameObject player = Make("Player", Vector3.zero, null, "Player", 9);
        player.AddComponent<Rigidbody>();
        // With radius 0.4, height 1.8 and centre 0.9, the capsule stands from y 0 to 1.8 on the
        // floor's top.
        CapsuleCollider capsule = player.AddComponent<CapsuleCollider>();
        capsule.radius = 0.4f;
        capsule.height = 1.8f;
        capsule.center = new Vector3(0, 0.9f, 0);
        player.AddComponent<AudioSource>();
        PlayerController pc = player.AddComponent<PlayerController>();
        PlayerAudioHandler beds = player.AddComponent<PlayerAudioHandler>();
        player.AddComponent<SimpleSmoothMouseLook>();
        // The pivot must stay the body's first child, because the mouse look turns the body and
        // GetChild(0). Its height of 1.7 sets the eye level.
        GameObject pivot = Make("RotatorPlayer", new Vector3(0, 1.7f, 0), player.transform, "Untagged", 9);
        GameObject cam = Make("MainCamera", default, pivot.transform, "MainCamera", 9);
        cam.AddComponent<Camera>();
        Animation bob = cam.AddComponent<Animation>();
        GameObject flashlight = Make("Flashlight", default, cam.transform, "Light", 9);
        // The trigger box is 2 by 2 by 8, centred 4 ahead of the camera, so it runs from the eye
        // to 8 units forward along the view.
        Solid<BoxCollider>(flashlight, new Vector3(2, 2, 8), new Vector3(0, 0, 4), true);
        beds.idleRelaxed_audio = Source("IdleRelaxed", player.transform, "IdleRelaxed");
        beds.idleScared_audio = Source("IdleScared", player.transform, "IdleScared");
        beds.runRelaxed_audio = Source("RunRelaxed", player.transform, "RunRelaxed");
        beds.runScared_audio = Source("RunScared", player.transform, "RunScared");

        pc.flashlight = flashlight;
        pc.Lampa = Make("Lamp", default, cam.transform, "Untagged", 9);
        pc.animationCam = bob;
        pc.ClipWalk = new AnimationClip { name = "Cam2Walk" };
        pc.ClipRun = new AnimationClip { name = "Cam2Run" };
        pc.ClipMusicKey = Clips("KeyMusic")[0];
        pc._audioSourceKey = Source("KeyMusic", player.transform, "KeyMusic");
        pc.ButTap = Make("ButTap", active: false);
        pc.Tip1 = Make("Tip1", active: false);
        pc.Tip2 = Make("Tip2", active: false);
        pc.ImageBlack2 = Make("ImageBlack2");
        pc.ImageBlack2.AddComponent<Image>();
        pc.easyJoystickMove = Make("Joystick").AddComponent<EasyJoystick>();
        pc.varDjoy = Make("InputChoice").AddComponent<VarDjoy>();
        pc.varDjoy.isKeyboard = true;
        // There are two spawn points: the origin and half a unit behind it.
        pc.PointsSpawn = new[] { Make("Spawn1").transform, Make("Spawn2", new Vector3(0, 0, -0.5f)).transform };
        pc.TableLamp = Cube("TableLamp", new Vector3(0, 1.7f, 3), "Lamp");
        pc.TableFlash = Cube("TableFlash", new Vector3(0, 1.7f, 3), "Flash", 0.6f, false);
        pc.PosDoorJack = Make("PosDoorJack", new Vector3(10, 0, 6));
        pc.uIManager = ui;
        pc.movementSpeed = 3f;
        pc.standHeight = 1.8f;
        pc.crouchHeight = 1f;

        // ExitDoor takes NumKey 1 and CellarDoor takes 0. By DoorController's rule, KEY1 therefore
        // opens the cellar, and KEY2, found behind it, opens the exit.
        Door("ExitDoor", 3, true, 1);
        Cube("KEY1", new Vector3(6, 1.7f, 3), "Key", 0.4f);
        Door("CellarDoor", 9, true, 0);
        // KEY2 lies at z 6, beyond the z 4 line of CellarDoor, in the cellar door's lane.
        Cube("KEY2", new Vector3(9, 1.7f, 6), "Key", 0.4f);
        GameObject radio = Cube("Radio", new Vector3(12, 1.7f, 3), "Radio");
        radio.AddComponent<AudioSource>().clip = Clips("RadioSong")[0];
        radio.AddComponent<AudioEffect>();
        Door("HallDoor", -3, false, 0);
        // The closet is a 2-unit trigger cube tagged Hide around (-7, 1, 0). The fall zone is a
        // 40-wide trigger tagged Respawn at z -15, inside the wood floor's far end at -20.
        Solid<BoxCollider>(Make("Closet", new Vector3(-7, 1, 0), null, "Hide"), new Vector3(2, 2, 2), default, true);
        Solid<BoxCollider>(Make("FallZone", new Vector3(0, 1, -15), null, "Respawn"), new Vector3(40, 2, 2), default, true);

        LevelManager level = Make("LevelManager").AddComponent<LevelManager>();
        level.numScene = 1;
        level.getInfoScene = timer;
        level.idleCam = Cam("IdleCam");
        level.walkCam = Cam("WalkCam");
        level.runCam = Cam("RunCam");
        level.killCam = Cam("KillCam");
        level.leftCam = Cam("LeftCam");
        level.rightCam = Cam("RightCam");
        // The patrol points are the four corners of a 10 by 10 square on the carpet, x -8 to 2 and
        // z 32 to 42, each its own object. AI_Jackson also picks its destinations from these.
        level.patrolPoints = new[] { new Vector3(-8, 0, 32), new Vector3(2, 0, 32), new Vector3(-8, 0, 42), new Vector3(2, 0, 42) }
            .Select((p, i) => Make("PatrolPoint" + i, p).transform).ToArray();
        level.killLight = Make("KillLight");
        level.ayuwokiPost = Make("PostProcess").AddComponent<PostProcessVolume>();
        level.tensionAudio = Source("Tension", null, "Tension", 0f);

        // The creature: its rays skip layer 10; the trigger around it catches and opens doors.
        GameObject creature = Make("Creature", new Vector3(-3, 0, 36), null, "Untagged", 10);
        creature.AddComponent<NavMeshAgent>();
        creature.AddComponent<Animator>();
        creature.AddComponent<AudioSource>();
        creature.AddComponent<AudioLowPassFilter>();
        // The creature's trigger is a sphere of radius 1.5, centred one unit up.
        Solid<SphereCollider>(creature, Vector3.one * 1.5f, Vector3.up, true);
        EnemyController enemy = creature.AddComponent<EnemyController>();
        enemy.Player = player;
        // The eye point is 1.5 up and 0.3 ahead, on layer 10 like its owner.
        enemy.RayCheck = Make("RayCheck", new Vector3(0, 1.5f, 0.3f), creature.transform, "Untagged", 10).transform;
        enemy.RotatorPlayer = pivot;
        enemy.clipShake = new AnimationClip { name = "CamShake" };
        enemy._AnimationCam = bob;
        enemy.NumScene = 1;
        enemy.getInfoScene = timer;
        Make("CreatureLookTarget").AddComponent<EnemyLookAt>();
        Make("CreatureMarker").AddComponent<Follow>().target = creature.transform;

        // AI_Jackson's Awake fetches an Animator that is only added a few lines below. This works
        // because Awake runs on the next frame, after the whole builder has finished.
        GameObject jackson = Make("Jackson", new Vector3(12, 0, 12));
        jackson.AddComponent<NavMeshAgent>();
        AI_Jackson ai = jackson.AddComponent<AI_Jackson>();
        ai.SourceScream = Source("ScreamSource", jackson.transform, "JacksonScream");
        ai.ClipScream = ai.SourceScream.clip;
        ForStepJackon steps = jackson.AddComponent<ForStepJackon>();
        steps._audioSource = jackson.AddComponent<AudioSource>();
        steps.MyAnimator = jackson.AddComponent<Animator>();
        steps.StepDelay = 0.8f;
        // The step tags match the floor tags Wood and Carpet.
        steps.SoundAndTag = new[]
        {
            new ForStepJackon.clips { NameTag = "Wood", soud_clips = Clips("JacksonStepWood") },
            new ForStepJackon.clips { NameTag = "Carpet", soud_clips = Clips("JacksonStepCarpet") },
        };
        pc._AI_Jackson = ai;

        FlickeringLight flicker = Make("HallLight").AddComponent<FlickeringLight>();
        flicker.lightOn = Make("HallLightOn");
        flicker.lightOff = Make("HallLightOff");
    }
}
