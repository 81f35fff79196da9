/*
 * Checks the level logic of the Gameplay scene through what it leaves behind. Each test loads the
 * scene or starts from InControl, advances time with Engine.Run (in seconds) or Engine.Frame, and
 * drives input through Input, Program and Place. It then asserts on components, PlayerPrefs, the
 * active scene name and the logged "Sound: ..." lines found in Output. The creature is read from
 * EnemyController.instance, and Hold pins it in place so that distance-based behaviour can be
 * tested.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using State = PlayerController.PlayerState;

/// <summary>The level's jobs, through the Gameplay scene the example builds.</summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// Evaluated on each use, so it follows whatever EnemyController.instance holds at that moment,
    /// including after a reload.
    /// </summary>
    static EnemyController Creature => EnemyController.instance;

    /// <summary>The creature placed and kept there: its agent is switched off.</summary>
    static void Hold(Vector3 position)
    {
        // NavMeshAgent.Step returns at once while the agent is disabled, so the creature keeps the
        // spot Place gives it instead of walking on.
        Creature.GetComponent<NavMeshAgent>().enabled = false;
        Place(Creature, position);
    }

    [Fact]
    public void PauseStopsScaledTimeAndClosingThePauseMenuResumes()
    {
        Load("Gameplay");
        Gameplay.GetInstance().FreezeTime(true);
        UIManager.instance.pausePanel.SetActive(true);
        Engine.Run(6);
        Assert.False(LevelManager.instance.gameStarted);
        UIManager.instance.ClosePauseMenu();
        Assert.False(UIManager.instance.pausePanel.activeSelf);
        // 5.1 s is just past the 5.05 s (1.05 + 4) after which the intro test sees gameStarted, so
        // the 6 frozen seconds before this made no progress.
        Engine.Run(5.1f);
        Assert.True(LevelManager.instance.gameStarted);
    }

    [Fact]
    public void LevelIntroShowsTextFadesInThenHandsOverControlAndLight()
    {
        Load("Gameplay");
        PlayerController player = PlayerController.instance;
        Assert.Contains(player.transform.position.z, new[] { 0f, -0.5f });
        Assert.False(Cursor.visible);
        // Intro timeline checked below: at 1.05 s the message is shown and the fade image is
        // opaque. At 5.05 s the game has started but the player has no control. At 12.95 s there
        // is still no control. By 13.15 s the fade is clear, control is given, the flashlight is
        // on and the black overlay is off. The first tip appears only by 15.15 s.
        Engine.Run(1.05f);
        Assert.StartsWith("Ughh...Where am i ?", UIManager.instance.messageText.text);
        Assert.Equal(1, UIManager.instance.fadeImage.color.a);
        Engine.Run(4);
        Assert.True(LevelManager.instance.gameStarted);
        Assert.False(player.canDrive);
        Assert.True(player.ImageBlack2.activeSelf);
        Engine.Run(7.9f);
        Assert.False(player.canDrive);
        Engine.Run(0.2f);
        Assert.Equal(0, UIManager.instance.fadeImage.color.a);
        Assert.True(player.canDrive);
        Assert.False(player.ImageBlack2.activeSelf);
        Assert.True(player.flashlight.activeSelf);
        Assert.False(player.Tip1.activeSelf);
        Engine.Run(2);
        Assert.True(player.Tip1.activeSelf);
    }

    [Fact]
    public void WalkRunAndCrouchMoveAtTheirSpeedsWithTheirCameraBob()
    {
        PlayerController player = InControl();
        Transform body = player.transform;
        Input.SetAxis("Vertical", 1);
        float z = body.position.z;
        Engine.Run(1);
        // One second at full forward axis moves 3 units walking, 7.5 running and 1.5 crouched;
        // precision 1 compares after rounding to one decimal.
        Assert.Equal(3, body.position.z - z, 1);
        Assert.Equal(State.Walk, player.playerState);
        Assert.True(player.animationCam.IsPlaying("Cam2Walk"));
        player.OnRun();
        z = body.position.z;
        Engine.Run(1);
        Assert.Equal(7.5, body.position.z - z, 1);
        Assert.Equal(State.Run, player.playerState);
        Assert.True(player.animationCam.IsPlaying("Cam2Run"));
        player.OnStopRun();
        player.OnCroutch(true);
        z = body.position.z;
        Engine.Run(1);
        Assert.Equal(1.5, body.position.z - z, 1);
        Assert.Equal(player.crouchHeight, player.GetComponent<CapsuleCollider>().height);
        Input.SetAxis("Vertical", 0);
        // A single frame with the axis back at 0 returns the player to Idle and stops the walk
        // bob.
        Engine.Frame();
        Assert.Equal(State.Idle, player.playerState);
        Assert.False(player.animationCam.IsPlaying("Cam2Walk"));
        z = body.position.z;
        // MovePlayer moves by speed times one frame's deltaTime along the direction, here 4 *
        // deltaTime, checked to three decimals.
        PlayerMotor.MovePlayer(body, 4, Vector3.forward);
        Assert.Equal(4 * Time.deltaTime, body.position.z - z, 3);
    }

    [Fact]
    public void JumpIsLockedForHalfASecondAndFallsAreGuarded()
    {
        PlayerController player = InControl();
        Rigidbody rb = player.GetComponent<Rigidbody>();
        player.OnJump();
        Engine.Frame();
        // The second OnJump, a frame later, must not add another jump, so the upward speed stays
        // in the 3 to 4 range.
        player.OnJump();
        Engine.Frame();
        Assert.InRange(rb.velocity.y, 3, 4);
        Engine.Run(2);
        Place(player, new Vector3(0, -1, 0));
        Assert.True(player.transform.position.y >= 0);
    }

    [Fact]
    public void MouseLookClampsThePitch()
    {
        PlayerPrefs.SetFloat("MouseSensitivity", 1);
        Load("Gameplay");
        Transform pivot = PlayerController.instance.transform.GetChild(0);
        Input.SetAxis("Mouse Y", 100);
        Engine.Frame();
        // With sensitivity 1, an input of 100 ends at a pitch of -40, read back as (-40 % 360 +
        // 360) % 360 = 320. The following -200 would carry it to 160 and is held at 60.
        Assert.Equal(320, pivot.localRotation.eulerAngles.x, 1);
        Input.SetAxis("Mouse Y", -200);
        Engine.Frame();
        Assert.Equal(60, pivot.localRotation.eulerAngles.x, 1);
        Input.SetAxis("Mouse Y", 60);
        Engine.Frame();
    }

    [Fact]
    public void LightKeyAndButtonToggleTheCurrentLight()
    {
        PlayerController player = InControl();
        Assert.True(player.flashlight.activeSelf);
        // The flashlight is on once the player has control; F turns it off and plays the switch at
        // scale 0.77, which is printed because it is not 1.
        Program.Press(KeyCode.F);
        Assert.False(player.flashlight.activeSelf);
        Assert.Contains("Sound: LightSwitch at 0.77", Output);
        player.typeLight = PlayerController.TypeL.lamp;
        player.OnFlash();
        Assert.True(player.Lampa.activeSelf);
        Assert.False(player.flashlight.activeSelf);
    }

    [Fact]
    public void TapButtonShowsOnTargetsSwapsTheLightsAndSwitchesTheRadio()
    {
        PlayerController player = InControl();
        Assert.True(player.ButTap.activeSelf);
        // Each tap swaps between lamp and flashlight, and the table object of the light not in
        // hand is the one shown.
        Program.Tap();
        Assert.Equal(PlayerController.TypeL.lamp, player.typeLight);
        Assert.True(player.Lampa.activeSelf);
        Assert.True(player.TableFlash.activeSelf);
        Assert.False(player.TableLamp.activeSelf);
        Program.Tap();
        Assert.Equal(PlayerController.TypeL.flash, player.typeLight);
        Assert.True(player.flashlight.activeSelf);
        Assert.True(player.TableLamp.activeSelf);
        // At x 12 the tap reaches the radio instead and starts its AudioSource.
        Place(player, new Vector3(12, 0, 0));
        Program.Tap();
        Assert.True(GameObject.Find("Radio").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Sound: RadioSwitch", Output);
    }

    [Fact]
    public void DoorsOpenAndKeysUnlockTheirDoor()
    {
        PlayerController player = InControl();
        // At x -3, E opens the hall door to a yaw of 90; calling Action again closes it with the
        // DoorClose sound.
        Place(player, new Vector3(-3, 0, 0));
        Program.Press(KeyCode.E);
        DoorController hall = GameObject.Find("HallDoor").GetComponent<DoorController>();
        Assert.True(hall.isOpen);
        Assert.Equal(90, hall.transform.rotation.eulerAngles.y, 1);
        hall.Action();
        Assert.False(hall.isOpen);
        Assert.Contains("Sound: DoorClose", Output);

        AI_Jackson jackson = player._AI_Jackson;
        float speed = jackson.SpeedPatrol;
        Place(player, new Vector3(6, 0, 0));
        // The key at x 6 is counted, KEY1 is destroyed, the tip and key icon are shown, and
        // Jackson's patrol speed rises by 1.
        Program.Tap();
        Assert.Equal(1, player.ThisNumKey1);
        Assert.Null(GameObject.Find("KEY1"));
        Assert.True(player.Tip2.activeSelf);
        Assert.True(UIManager.instance.keyIcon.activeSelf);
        Assert.Equal(speed + 1, jackson.SpeedPatrol);
        Assert.Contains("Sound: KeyPickup", Output);

        Place(player, new Vector3(9, 0, 0));
        // At x 9 the cellar door opens and uses the key up (count back to 0); Jackson turns Ozchid
        // and stands within 0.1 of PosDoorJack.
        Program.Press(KeyCode.E);
        DoorController cellar = GameObject.Find("CellarDoor").GetComponent<DoorController>();
        Assert.True(cellar.isOpen);
        Assert.False(cellar.isLocked);
        Assert.Equal(0, player.ThisNumKey1);
        Assert.Equal(AI_Jackson.StatePerson.Ozchid, jackson.statePerson);
        Assert.True(Vector3.Distance(player.PosDoorJack.transform.position, jackson.transform.position) < 0.1f);
    }

    [Fact]
    public void ExitDoorWithKey2EndsTheLevel()
    {
        PlayerController player = InControl();
        player.ThisNumKey2 = 1;
        Place(player, new Vector3(3, 0, 0));
        // With Key2 at x 3, E ends the level, takes control away and stores End1 = 1. Sec1 is
        // above 13, matching the 13.15 s the intro takes before control. The closing line shows
        // 4.1 s later, and Menu is active by 9.1 s.
        Program.Press(KeyCode.E);
        Assert.True(LevelManager.instance.gameEnded);
        Assert.False(player.canDrive);
        Assert.Equal(1, PlayerPrefs.GetInt("End1"));
        Assert.True(PlayerPrefs.GetFloat("Sec1") > 13);
        Engine.Run(4.1f);
        Assert.Equal("Finally i have escaped...", UIManager.instance.messageText.text);
        Engine.Run(5);
        Assert.Equal("Menu", Active);
    }

    [Fact]
    public void LandingCallsTheCreatureOnlyWithinHearing()
    {
        PlayerController player = InControl();
        Hold(new Vector3(25, 0, 0));
        Engine.Run(0.3f);
        player.OnJump();
        Engine.Run(0.2f);
        Assert.NotEqual(EnemyController.EnemyState.Chase, Creature.enemyState);
        Place(Creature, new Vector3(15, 0, 0));
        Engine.Run(0.6f);
        // At 25 units the landing does not alert the creature; at 15 it does. The 0.6 s + 0.2 s
        // puts 0.8 s between the two jumps, past the half-second lock.
        player.OnJump();
        Engine.Run(0.2f);
        Assert.Equal(EnemyController.EnemyState.Chase, Creature.enemyState);
    }

    [Fact]
    public void FootstepsOfThePlayerTheCreatureAndJackson()
    {
        PlayerController player = InControl();
        Input.SetAxis("Vertical", 1);
        Engine.Frame();
        // Assert.Matches takes a regular expression, so the dot is any one character after
        // StepWood or StepCarpet; the volume scales are 0.15 and 0.231.
        Assert.Matches("Sound: StepWood. at 0.15", Output);
        Creature.enemyState = EnemyController.EnemyState.Patrol;
        Creature.FootstepsHandler();
        Assert.Matches("Sound: StepCarpet. at 0.231", Output);
        Engine.Run(1);
        Assert.Matches("Sound: JacksonStep(Wood|Carpet)", Output);
        // The last second carries no assertion: the test passes as long as footsteps with no floor
        // renderer throw nothing.
        foreach (string floor in new[] { "FloorWood", "FloorCarpet" })
            UnityEngine.Object.Destroy(GameObject.Find(floor).GetComponent<MeshRenderer>());
        Engine.Run(1);
    }

    [Fact]
    public void ClosetHidesTheUnlitPlayerFromTheCreature()
    {
        PlayerController player = InControl();
        // With the light off and the player hidden at x -7, the creature held one unit away kills
        // nothing within half a second.
        Program.Press(KeyCode.F);
        Place(player, new Vector3(-7, 0, 0));
        Assert.True(player.isHidden);
        Hold(new Vector3(-7, 0, -1));
        Engine.Run(0.5f);
        Assert.False(Creature.IsPizdec);
        Assert.Equal(State.Idle, player.playerState);
    }

    [Fact]
    public void RespawnZoneReloadsTheLevel()
    {
        PlayerController player = InControl();
        // One frame after reaching z -15, the old controller tests false as a destroyed Object and
        // a fresh Gameplay is loaded.
        Place(player, new Vector3(0, 0, -15));
        Engine.Frame();
        Assert.False(player);
        Assert.Equal("Gameplay", Active);
        Assert.NotNull(PlayerController.instance);
    }

    [Fact]
    public void PlayerAudioFollowsStateAndFearAndFadesOnDeath()
    {
        PlayerController player = InControl();
        PlayerAudioHandler beds = Find<PlayerAudioHandler>();
        Assert.True(beds.idleRelaxed_audio.volume > 0.4f);
        Assert.Equal(0, beds.idleScared_audio.volume, 2);
        // Running sideways with the creature 5 units off raises both run beds and drops the
        // relaxed idle; 2 s after Death the scared run bed is under 0.01.
        Hold(new Vector3(0, 0, -5));
        player.OnRun();
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Assert.True(beds.runScared_audio.volume > 0.2f);
        Assert.True(beds.runRelaxed_audio.volume > 0.05f);
        Assert.True(beds.idleRelaxed_audio.volume < 0.1f);
        player.Death();
        Engine.Run(2);
        Assert.True(beds.runScared_audio.volume < 0.01f);
    }

    [Fact]
    public void LevelCamerasFollowStateAndTheLookKeys()
    {
        PlayerController player = InControl();
        LevelManager level = LevelManager.instance;
        // Each step expects the new camera on and the previous one off, in the order idle, left
        // (Q), right (E), walk, run, kill.
        Assert.True(level.idleCam.activeSelf);
        Input.Hold(KeyCode.Q, true);
        Engine.Frame();
        Assert.True(level.leftCam.activeSelf);
        Assert.False(level.idleCam.activeSelf);
        Input.Hold(KeyCode.Q, false);
        Input.Hold(KeyCode.E, true);
        Engine.Frame();
        Assert.True(level.rightCam.activeSelf);
        Assert.False(level.leftCam.activeSelf);
        Input.Hold(KeyCode.E, false);
        Input.SetAxis("Vertical", 1);
        Engine.Frame();
        Assert.True(level.walkCam.activeSelf);
        Assert.False(level.rightCam.activeSelf);
        player.OnRun();
        Engine.Frame();
        Assert.True(level.runCam.activeSelf);
        Assert.False(level.walkCam.activeSelf);
        player.Death();
        Engine.Frame();
        Assert.True(level.killCam.activeSelf);
        Assert.False(level.runCam.activeSelf);
    }

    [Fact]
    public void WalkingTowardTheCreatureRaisesTheFear()
    {
        PlayerController player = InControl();
        LevelManager level = LevelManager.instance;
        Hold(new Vector3(0, 0, 20));
        Engine.Run(0.3f);
        // At 20 units, beyond the 15 used in the weight formula, the weight is 0.
        Assert.Equal(0, level.effectWeight);
        Program.Walk(0, 1, 3);
        Engine.Run(0.3f);
        // At 11 units the weight is 1 - 11/15 = 0.267, and the low-pass cutoff is 8000 - 11/30 *
        // 6900 = 5470 Hz.
        Assert.Equal(11, level.curAyuwokiDistance, 0);
        Assert.Equal(1 - level.curAyuwokiDistance / 15, level.effectWeight, 3);
        Assert.Equal(level.effectWeight, level.ayuwokiPost.weight);
        Assert.Equal(8000 - level.curAyuwokiDistance / 30 * 6900, Creature.GetComponent<AudioLowPassFilter>().cutoffFrequency, 0);
        Assert.True(level.tensionAudio.volume > 0);
        Place(player, new Vector3(0, 0, 15));
        Engine.Run(1);
        Assert.True(Vector3.Distance(Camera.main.transform.position, Find<EnemyLookAt>().transform.position) < 0.1f);
    }

    [Fact]
    public void CreatureThinksAndPatrolsToAPatrolPoint()
    {
        InControl();
        NavMeshAgent agent = Creature.GetComponent<NavMeshAgent>();
        // Frames run until the creature patrols with no path left, or until 3600 frames have
        // passed; the position is then checked either way.
        for (int i = 0; i < 3600 && !(Creature.enemyState == EnemyController.EnemyState.Patrol && !agent.hasPath); i++) Engine.Frame();
        Vector3 at = Creature.transform.position;
        // Clamping to 0..1 leaves any distance under 0.1 as it is, so this asks for a patrol point
        // within 0.1.
        Assert.Contains(LevelManager.instance.patrolPoints, p => Mathf.Clamp(Vector3.Distance(p.position, at), 0, 1) < 0.1f);
        Assert.Equal(Creature.isCrawling, Creature.GetComponent<Animator>().GetBool("Crawl"));
    }

    [Fact]
    public void CreatureChasesSightLightAndNoiseOpensDoorsAndGiggles()
    {
        PlayerController player = InControl();
        // F turns the light off; the creature 6 units ahead, turned to face the player, chases by
        // sight after one frame.
        Program.Press(KeyCode.F);
        Place(Creature, new Vector3(0, 0, 6));
        Creature.transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Frame();
        Assert.Equal(EnemyController.EnemyState.Chase, Creature.enemyState);

        Hold(new Vector3(0, 0, 7));
        Creature.enemyState = EnemyController.EnemyState.Idle;
        Creature.transform.rotation = Quaternion.identity;
        // Turned away and set Idle, the creature chases as soon as the light comes back on, with
        // no frame in between.
        Program.Press(KeyCode.F);
        Assert.Equal(EnemyController.EnemyState.Chase, Creature.enemyState);

        Creature.GetComponent<NavMeshAgent>().enabled = true;
        // With the agent enabled again, the creature near the hall door opens it, while the exit
        // door stays shut.
        Place(Creature, new Vector3(-3, 0, 4));
        Assert.True(GameObject.Find("HallDoor").GetComponent<DoorController>().isOpen);
        Place(Creature, new Vector3(3, 0, 4));
        Assert.False(GameObject.Find("ExitDoor").GetComponent<DoorController>().isOpen);
        Place(Creature, new Vector3(-3, 0, 30));
        Creature.ChasePoint(new Vector3(-3, 0, 31));
        Engine.Run(0.5f);
        Assert.NotEqual(EnemyController.EnemyState.Chase, Creature.enemyState);

        Creature.Scream();
        Creature.Eat();
        Assert.Contains("Sound: Scream at 1.5", Output);
        Assert.Contains("Sound: Eat at 1.2", Output);
        Assert.Contains("Sound: HeeheeA", Output);
        Assert.Contains("Sound: HeeheeB", Output);
    }

    [Fact]
    public void CatchKillsThenOffersRetryAndMenu()
    {
        PlayerController player = InControl();
        Place(Creature, new Vector3(0, 0, -1));
        Assert.True(Creature.IsPizdec);
        Assert.Equal(1, PlayerPrefs.GetInt("Coun1"));
        Assert.True(PlayerPrefs.GetFloat("Sec1") > 13);
        Assert.Null(player.GetComponent<SimpleSmoothMouseLook>());
        Assert.True(player.animationCam.IsPlaying("CamShake"));
        Assert.Equal(State.Dead, player.playerState);
        Assert.True(LevelManager.instance.killLight.activeSelf);
        Assert.Contains("Sound: Kill at 1.33", Output);
        // The fade starts lifting by 5.1 s, and by 7.1 s the dead panel and cursor are shown.
        Engine.Run(5.1f);
        Assert.True(UIManager.instance.fadeImage.color.a < 1);
        Engine.Run(2);
        Assert.True(UIManager.instance.deadPanel.activeSelf);
        Assert.True(Cursor.visible);
        UIManager.instance.ReloadScene();
        Engine.Frame();
        Assert.False(player);
        Assert.Equal("Gameplay", Active);
        UIManager.instance.LoadMenu();
        Engine.Frame();
        Assert.Equal("Menu", Active);
    }

    [Fact]
    public void JacksonPatrolsHearsNoisesWithinHearingAndWaits()
    {
        InControl();
        AI_Jackson jackson = Find<AI_Jackson>();
        NavMeshAgent agent = jackson.GetComponent<NavMeshAgent>();
        Animator anim = jackson.GetComponent<Animator>();
        Assert.Equal(jackson.SpeedPatrol, agent.speed);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsTag("Walk"));
        jackson.statePerson = AI_Jackson.StatePerson.Ozchid;
        Place(jackson, new Vector3(12, 0, 0));
        Engine.Frame();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsTag("Idle"));
        Vector3 waiting = jackson.transform.position;
        // With the noise at x 10, a first argument of 25 leaves him in place, while 5 sends him to
        // about x 10.5.
        jackson.AddPointSoundMelee(25, new Vector3(10, 0, 0));
        Engine.Run(1);
        Assert.Equal(waiting, jackson.transform.position);
        jackson.AddPointSoundMelee(5, new Vector3(10, 0, 0));
        Engine.Run(1);
        Assert.Equal(10.5, jackson.transform.position.x, 1);
        Assert.Equal(0, jackson.transform.position.z, 1);
    }

    [Fact]
    public void FlickeringLightTogglesInBursts()
    {
        Load("Gameplay");
        FlickeringLight flicker = Find<FlickeringLight>();
        bool last = flicker.lightOn.activeSelf;
        int toggles = 0;
        // Across 120 frames the on and off objects stay opposite, and the on object must change at
        // least 8 times.
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            Assert.NotEqual(flicker.lightOn.activeSelf, flicker.lightOff.activeSelf);
            if (flicker.lightOn.activeSelf != last) toggles++;
            last = flicker.lightOn.activeSelf;
        }
        Assert.True(toggles >= 8);
    }

    [Fact]
    public void FollowCopiesItsTargetsPosition()
    {
        Load("Gameplay");
        Place(Creature, new Vector3(5, 0, 5));
        // The marker must match the creature's position as soon as Place returns.
        Assert.Equal(Creature.transform.position, GameObject.Find("CreatureMarker").transform.position);
    }
}
