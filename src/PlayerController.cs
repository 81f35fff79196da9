/*
 * Drives the first-person player. Joystick or keyboard input moves the body, a raycast from the
 * main camera picks objects to use, and noisy actions alert the enemy. Awake spawns the player at
 * a random point behind a black screen, and the Start coroutine hands over control after 13
 * seconds by setting canDrive. canDrive gates the Update handlers and movement in FixedUpdate.
 * PlayerAudioHandler reads the static instance. PlayerMotor.UpdateKeys refreshes the shared key
 * flags before the handlers read them. Picking up KEY1 and KEY2 and opening the matching doors
 * leads to the scripted ending.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;


public class PlayerController : MonoBehaviour {

    /// <summary>
    /// Flags set by the UI callbacks OnRun, OnJump, OnTapBut and OnCroutch and read by the
    /// handlers. TargetHandler clears OnTap once a tap has been used or has hit nothing usable.
    /// </summary>
    public bool IsRun;
    public bool IsJump;
    public bool OnTap;
    public bool IsCroutch;
    public bool IsCheck;

    public AudioClip ClipMusicKey;
    public AudioSource _audioSourceKey;
    /// <summary>
    /// Copied from varDjoy on every Update. It is static so the static MovePlayer can choose
    /// between the joystick vector and the keyboard axes.
    /// </summary>
    public static bool isKeyboard;
    public GameObject ButTap;
    public EasyJoystick easyJoystickMove;
    public VarDjoy varDjoy;
    public Animation animationCam;
    public AnimationClip ClipWalk;
    public AnimationClip ClipRun;
    public GameObject Tip1;
    public GameObject Tip2;
    public Transform[] PointsSpawn;
    public TypeL typeLight;
    public GameObject TableLamp;
    public GameObject TableFlash;
    public AI_Jackson _AI_Jackson;
    /// <summary>
    /// Key slots: 1 while that key is held, 0 before pickup and again after its door is opened.
    /// </summary>
    public int ThisNumKey1;
    public int ThisNumKey2;
    public GameObject PosDoorJack;
    public UIManager uIManager;
    public GameObject ImageBlack2;
 
    private Rigidbody rb;
    private Transform cachedRotator;

    [Header("Character Settings")] 
    public PlayerState playerState;
    public bool flashlightOn;
    public GameObject flashlight;
    public GameObject Lampa;
    public bool isHidden;
    public bool hasKey;
    /// <summary>
    /// Copied from LevelManager.instance.effectWeight on each Update while canDrive is set;
    /// PlayerAudioHandler weights its relaxed and scared tracks with it.
    /// </summary>
    public float scareRate;

    [Header("Movement Settings")]
    public bool canDrive;
    public bool isGrounded;
    public bool isCrouching;
    public float movementSpeed;
    public float standHeight;
    public float crouchHeight;

    private AudioSource audioSource;
    private bool jumpTrigger;
    private bool hasJumped;
    private bool ayuwokiCallTrigger;
    private CapsuleCollider col;
    private bool footstepTrigger;


    /// <summary>
    /// Assigned in Awake, so the last PlayerController to wake is the one other scripts reach.
    /// </summary>
    public static PlayerController instance;


    public enum PlayerState
    {
        Idle,
        Walk,
        Run,
        Dead
    }
    public enum TypeL
    {
        flash,
        lamp
    }


    public bool isAlive = true;
    public float jumpForce = 2f;

    void Awake()
    {
        // The black overlay stays up until the Start coroutine removes it 13 seconds later.
        ImageBlack2.SetActive(true);
        instance = this;
        audioSource = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody>();
        cachedRotator = transform.GetChild(0).transform;
        col = GetComponent<CapsuleCollider>();

        // flashlightOn starts false so the FlashlightSwitch toggle at the end of Start turns the
        // light on.
        flashlightOn = false;
        flashlight.SetActive (false);
        canDrive = false;

        // Tip1 appears at 15 seconds, two seconds after control is handed over at 13.
        Invoke("OnStartTip", 15f);
        // Random.Range with int bounds excludes the maximum, so any index from 0 to Length - 1 can
        // be picked; an empty PointsSpawn array makes this index throw.
        transform.position = PointsSpawn[Random.Range(0, PointsSpawn.Length)].position;
    }

    public void OnStartTip()
    {
        Tip1.SetActive(true);
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so Update is already running while this
    /// waits.
    /// </summary>
    IEnumerator Start ()
    {
        yield return new WaitForSeconds(13f);
        canDrive = true;
        ImageBlack2.SetActive(false);
        FlashlightSwitch();
    }

    void Update ()
    {
        isKeyboard = varDjoy.isKeyboard;
        isGrounded = PlayerMotor.GroundCheck(transform);

        // Landing after a jump counts as noise once, because hasJumped is cleared here. This check
        // runs even while canDrive is false.
        if(isGrounded && hasJumped)
        {
            hasJumped = false;
            CallAyuwoki();
        }

        // F only sets flashlightKey in the frame it goes down.
        PlayerMotor.UpdateKeys();
        if(canDrive)
        {
            JumpLogic();
            FlashlightHandler();
            CrouchHandler();
            TargetHandler();
            FootstepsHandler();
            scareRate = LevelManager.instance.effectWeight;
        }
    }

    public void OnTapBut()
    {
        OnTap = true;
    }
 
    void TargetHandler()
    {
        // 512 is 1 << 9, so the inverted mask hits every layer except layer 9.
        int ignoreLayer = 512;
        ignoreLayer = ~ignoreLayer;
        RaycastHit raycastHit;

        // Only colliders within 5 units straight ahead of the main camera are targets.
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out raycastHit, 5.0f, ignoreLayer))
        {
            print("raycastHit.collider : " + raycastHit.collider.gameObject.name);
            // Lamp and Flash swap which light is carried, and the newly shown one follows
            // flashlightOn, so swapping while the light is off keeps it off. OnTap is not cleared
            // here; these tags reach the final else branch below, which clears it.
            if (raycastHit.collider.tag == "Lamp" && OnTap)
            {
                // Random.Range(0, 3) on ints returns 0, 1 or 2, so the scream plays on one use in
                // three.
                if (Random.Range(0, 3) == 1)
                {
                    _AI_Jackson.SourceScream.clip = _AI_Jackson.ClipScream;
                    _AI_Jackson.SourceScream.Play();
                }
                    
                // Each use reports a sound to the AI, passing the player's distance from it and
                // the player's position.
                _AI_Jackson.AddPointSoundMelee(Vector3.Distance(transform.position,
                _AI_Jackson.gameObject.transform.position), transform.position);
                Lampa.SetActive(flashlightOn);
                flashlight.SetActive(false);
                TableLamp.SetActive(false);
                TableFlash.SetActive(true);
                typeLight = TypeL.lamp;
            }

            if (raycastHit.collider.tag == "Flash" && OnTap)
            {
                if (Random.Range(0, 3) == 1)
                {
                    _AI_Jackson.SourceScream.clip = _AI_Jackson.ClipScream;
                    _AI_Jackson.SourceScream.Play();
                }

                _AI_Jackson.AddPointSoundMelee(Vector3.Distance(transform.position,
                _AI_Jackson.gameObject.transform.position), transform.position);
                Lampa.SetActive(false);
                flashlight.SetActive(flashlightOn);
                TableLamp.SetActive(true);
                TableFlash.SetActive(false);
                typeLight = TypeL.flash;
            }
         

            // The tap button is shown only while one of these five tags is in view; any other hit
            // hides it.
            if (raycastHit.collider.tag        == "Radio"||    
                raycastHit.collider.tag == "Door" ||
                raycastHit.collider.tag == "Key"  ||
                raycastHit.collider.tag == "Lamp" ||
                raycastHit.collider.tag == "Flash")
            {
               ButTap.SetActive(true);
            }
            else
            {
                ButTap.SetActive(false);
            }

            // Doors also respond to the E key, not only to a tap.
            if (raycastHit.collider.tag == "Door")
            {

                DoorController door = raycastHit.collider.gameObject.GetComponent<DoorController>();

              
                if (OnTap || Input.GetKeyDown(KeyCode.E))
                {
                    if(Random.Range(0, 3) == 1)
                    {
                        _AI_Jackson.SourceScream.clip = _AI_Jackson.ClipScream;
                        _AI_Jackson.SourceScream.Play();
                    }
                    
                    _AI_Jackson.AddPointSoundMelee(Vector3.Distance(transform.position,
                    _AI_Jackson.gameObject.transform.position), transform.position);
                    OnTap = false;

                    // A held key opens a locked door only when it matches door.NumKey: key 1 for
                    // NumKey 0, key 2 for NumKey 1. Holding a key that does not match does nothing
                    // further.
                    if (door.isLocked == true)
                    {
                        if (ThisNumKey1 == 1|| ThisNumKey2 == 1)
                        {
                            if (door.NumKey == 0 && ThisNumKey1 == 1)
                            {
                                // Opening the first door also sets the AI's state to Ozchid and
                                // moves it to PosDoorJack.
                                _AI_Jackson.statePerson = AI_Jackson.StatePerson.Ozchid;
                                _AI_Jackson.transform.position = PosDoorJack.transform.position;

                                door.isLocked = false;
                                door.Action();
                                ThisNumKey1 = 0;
                            }

                            if (door.NumKey == 1 && ThisNumKey2 == 1)
                            {
                                door.isLocked = false;
                                door.Action();
                                // Opening the second door ends the game. Input is cut, the state
                                // is forced to Idle and EndTimer runs the closing sequence. The
                                // return skips the rest of the handler.
                                LevelManager.instance.EndGame();
                                playerState = PlayerState.Idle;
                                StartCoroutine(EndTimer());
                                canDrive = false;
                                ThisNumKey2 = 0;
                                return;
                            }
                        }
                        else
                        {
                            // Without a key, sound effect 2 plays on the door's own source. The
                            // message is shown in Spanish when UIManager.language is "es" and in
                            // English otherwise, and the attempt counts as noise.
                            SoundManager.instance.PlaySfx(door.audioSource, 2, 0.6f);
                            if (UIManager.language == "es")
                            {
                                UIManager.instance.ShowText("Necesito una llave para abrir esta puerta.", 2f);
                            }
                            else
                            {
                                UIManager.instance.ShowText("I need a key to open this door.", 2f);
                            }
                            CallAyuwoki();
                            return;
                        }
                    }
                    else
                    {
                        // An unlocked door is toggled through Action and always counts as noise.
                        door.Action();
                        CallAyuwoki();
                        return;
                    }
                        
                }

            }
            else
            {
                // Check if this is a key
                if (raycastHit.collider.tag == "Key" && OnTap)
                {
                    // Which key this is comes from the GameObject name. A Key-tagged object with
                    // any other name still runs the rest of the pickup but fills no slot.
                    if(raycastHit.collider.gameObject.name == "KEY1")
                    {
                        ThisNumKey1 = 1;
                    }

                    if (raycastHit.collider.gameObject.name == "KEY2")
                    {
                        ThisNumKey2 = 1;
                    }

                        _audioSourceKey.clip = ClipMusicKey;
                        _audioSourceKey.Play();

                        // Unlike other uses, a key pickup always screams, and each pickup raises
                        // the AI's SpeedPatrol by 1.
                        _AI_Jackson.SourceScream.clip = _AI_Jackson.ClipScream;
                        _AI_Jackson.SourceScream.Play();

                        _AI_Jackson.AddPointSoundMelee(Vector3.Distance(transform.position,
                            _AI_Jackson.gameObject.transform.position), transform.position);

                        _AI_Jackson.SpeedPatrol = _AI_Jackson.SpeedPatrol + 1;
                    
                    
                    Tip2.SetActive(true);
                    OnTap = false;
                    SoundManager.instance.PlaySfx(SoundManager.instance.hudAudioSource, 3, 0.7f);
                    hasKey = true;
                    // Deactivating the key stops the ray from hitting it again, so it cannot be
                    // picked up twice.
                    raycastHit.collider.gameObject.SetActive(false);
                    UIManager.instance.ShowKey();

                    return;
                }

                // Check if this radio
                if (raycastHit.collider.tag == "Radio" && OnTap)
                {
                    _AI_Jackson.SourceScream.clip = _AI_Jackson.ClipScream;
                    _AI_Jackson.SourceScream.Play();

                    _AI_Jackson.AddPointSoundMelee(Vector3.Distance(transform.position,
                            _AI_Jackson.gameObject.transform.position), transform.position);

                    OnTap = false;
                    SoundManager.instance.PlaySfx(SoundManager.instance.hudAudioSource, 9, 0.4f);
                    // The Radio object is expected to carry an AudioEffect component, whose
                    // SwitchRadio is called.
                    raycastHit.collider.GetComponent<AudioEffect>().SwitchRadio();

                    return;
                }


                // Any other hit drops a pending tap, so a press never carries over to an object
                // looked at later.
                OnTap = false;
            }
        }
        else
        {
            // A tap while the ray hits nothing is dropped too.
            OnTap = false;
        }
    }

    void FixedUpdate ()
    {
        if(canDrive)
        {
            MovementCore();
        }
        // Extra downward impulse while airborne. The impulse is mass × step × 2, so velocity drops
        // by 2 × step per physics tick whatever the mass: 0.04 units/s at the default 0.02 s step.
        if(!isGrounded)
        {
            rb.AddForce(Vector3.down * rb.mass * Time.deltaTime * 2f, ForceMode.Impulse);
        }
        // Falling below y = 0 puts the player back at y = 0.1 with x and z unchanged.
        if(transform.position.y<0)
        {
            Vector3 p = new Vector3 (transform.position .x, 0.1f, transform.position .z);
             transform.position = p;
        }
    }

    void CallAyuwoki()
    {
        // The enemy is sent to the player's position only when LevelManager reports it closer than
        // its hearing distance.
        float curDistanceFromPlayer = LevelManager.instance.curAyuwokiDistance;
        float maxHearingDistance = LevelManager.instance.enemyHearingDistance;
        if (curDistanceFromPlayer < maxHearingDistance)
        {
            EnemyController.instance.ChasePoint(transform.position);
        }
    }

    /// <summary>
    /// UI button hooks only set flags, which MovementCore and JumpLogic read later.
    /// </summary>
    public void OnRun()
    {
        IsRun = true;
    }

    public void OnStopRun()
    {
        IsRun = false;
    }

    public void OnJump()
    {
        IsJump = true;
    }

    public void OnFlash()
    {
        FlashlightSwitch();
    }

    public void OnCroutch(bool _result)
    {
        IsCroutch = _result;
    }

   

    void MovementCore()
    {
        // Runs from FixedUpdate; refreshing the axes here keeps PlayerMotor.isMoving current for
        // FootstepsHandler.
        PlayerMotor.UpdateAxis ();
        // Rebuilt from the button flag on each tick, so any other write to isCrouching lasts only
        // until MovementCore runs again.
        isCrouching = IsCroutch;

        if (canDrive && LevelManager.instance.gameStarted)
        {
            // Movement and the Walk or Run state happen only while easyJoystickMove reports a
            // press. Otherwise the camera animation stops and the state falls back to Idle.
            if (easyJoystickMove.IsPressed())
            {
                float movementSpeedMod = movementSpeed;

                // With movementSpeed 4, running gives 10, crouching or hidden gives 2, and plain
                // walking stays 4.
                if (IsRun && !isCrouching && !isHidden)
                {
                    animationCam.clip = ClipRun;
                    animationCam.Play();

                    movementSpeedMod = movementSpeed * 2.5f;
                    playerState = PlayerState.Run;

                    // Running alerts the enemy at most once per second; the trigger blocks further
                    // calls until AyuwokiCallTimer clears it.
                    if (!ayuwokiCallTrigger)
                    {
                        ayuwokiCallTrigger = true;
                        StartCoroutine(AyuwokiCallTimer());
                        CallAyuwoki();
                    }
                }
                else
                {
                    animationCam.clip = ClipWalk;
                    animationCam.Play();

                    playerState = PlayerState.Walk;
                    if (isCrouching || isHidden)
                    {
                        movementSpeedMod = movementSpeed * 0.5f;
                    }
                }
                MovePlayer(gameObject.transform, movementSpeedMod, easyJoystickMove.MoveInput());

            }
            else
            {
             // IsPlaying matches by state name, so this stop only happens when the playing clip is
             // named Cam2Walk or Cam2Run.
             if(animationCam.IsPlaying("Cam2Walk"))
                {
                    animationCam.Stop();
                }
                if (animationCam.IsPlaying("Cam2Run"))
                {
                    animationCam.Stop();
                }

                playerState = PlayerState.Idle;
            }
        }
    }

    /// <summary>
    /// Moves by writing transform.position along the object's own forward and right axes, without
    /// forces. The joystick vector supplies z and x unless isKeyboard is set, in which case the
    /// Vertical and Horizontal axes do. When called from FixedUpdate, Time.deltaTime is the fixed
    /// step.
    /// </summary>
    public static void MovePlayer(Transform t, float speed, Vector3 moveInput)
    {

        if (!isKeyboard)
        {
            t.position += t.forward * speed * moveInput.z * Time.deltaTime;
            t.position += t.right * speed * moveInput.x * Time.deltaTime;
        }
        else
        {

            t.position += t.forward * speed * Input.GetAxis("Vertical") * Time.deltaTime;
            t.position += t.right * speed * Input.GetAxis("Horizontal") * Time.deltaTime;
        }
    }
    IEnumerator AyuwokiCallTimer()
    {
        yield return new WaitForSeconds(1f);
        ayuwokiCallTrigger = false;
    }

    void CrouchHandler()
    {
        if (canDrive && LevelManager.instance.gameStarted)

        {
            // Checked in priority order: crouching, hidden, grounded, then mid-jump. The collider
            // center is half its height so its bottom stays at the player's origin, and the camera
            // child eases toward 0.1 below the top. With standHeight 2, mid-jump gives height
            // 1.32, center 0.66 and a camera target of 1.22. Being airborne without hasJumped
            // changes nothing.
            if (isCrouching == true)
            {
                col.height = crouchHeight;
                col.center = Vector3.up * crouchHeight * 0.5f;
                cachedRotator.localPosition = Vector3.Lerp(cachedRotator.localPosition, Vector3.up * (crouchHeight - 0.1f), Time.deltaTime * 6f);
            }
            else if (isHidden)
            {
                col.height = crouchHeight;
                col.center = Vector3.up * crouchHeight * 0.5f;
                cachedRotator.localPosition = Vector3.Lerp(cachedRotator.localPosition, Vector3.up * (crouchHeight - 0.1f), Time.deltaTime * 6f);
            }
            else if (isGrounded == true)
            {
                col.height = standHeight;
                col.center = Vector3.up * standHeight * 0.5f;
                cachedRotator.localPosition = Vector3.Lerp(cachedRotator.localPosition, Vector3.up * (standHeight - 0.1f), Time.deltaTime * 6f);
            }
            else if(hasJumped)
            {
                col.height = standHeight * 0.66f;
                col.center = Vector3.up * standHeight * 0.66f * 0.5f;
                cachedRotator.localPosition = Vector3.Lerp(cachedRotator.localPosition, Vector3.up * ((standHeight * 0.66f) - 0.1f), Time.deltaTime * 6f);
            }
        }
    }

    void FlashlightHandler()
    {
        if (PlayerMotor.flashlightKey)
        {
            FlashlightSwitch();
        }
    }

    void FlashlightSwitch()
    {
        // The flag toggles and sound 8 plays even if no light object matches typeLight. Only the
        // object for the current typeLight is updated; the other keeps its state.
        flashlightOn = !flashlightOn;
        if(typeLight == TypeL.flash)
        {
            flashlight.SetActive(flashlightOn);
        }
        if (typeLight == TypeL.lamp)
        {
            Lampa.SetActive(flashlightOn);
        }

        SoundManager.instance.PlaySfx(SoundManager.instance.hudAudioSource, 8, 0.77f);
    }

    void JumpLogic()
    {
        // IsJump stays set until a jump happens, so a press while airborne or during the 0.5 s
        // cooldown fires on the first grounded frame afterwards.
        if (IsJump && canDrive && LevelManager.instance.gameStarted && isGrounded && !jumpTrigger)
        {
            jumpTrigger = true;
            StartCoroutine(JumpTimer());

            // A jump while hidden leaves hasJumped unset, so landing does not alert the enemy and
            // CrouchHandler skips the mid-jump pose.
            if(!isHidden)
            {
                hasJumped = true;
            }

            // VelocityChange ignores mass; with jumpForce 2 the upward speed rises by 4 units/s.
            rb.AddForce(Vector3.up * jumpForce * 2f, ForceMode.VelocityChange);
            IsJump = false;
        }
    }

    IEnumerator JumpTimer()
    {
        yield return new WaitForSeconds(0.5f);
        jumpTrigger = false;
    }

    IEnumerator EndTimer()
    {
        // The two waits give 4 seconds, then the escape text is shown (in Spanish when language is
        // "es"), and 5 seconds later the menu loads, 9 seconds in all.
        yield return new WaitForSeconds(2f);
        yield return new WaitForSeconds(2f);

        if (UIManager.language == "es")
        {
            UIManager.instance.ShowText("Finalmente escapé...", 2f);
        }
        else
        {
            UIManager.instance.ShowText("Finally i have escaped...", 2f);
        }

        yield return new WaitForSeconds(5f);
        UIManager.instance.LoadMenu();
    }

    public void Push(Vector3 dir, float force)
    {
        // Adds (normalized dir + up) × force as a velocity change: dir (3, 0, 0) with force 2 adds
        // (2, 2, 0). A zero dir leaves only the upward part.
        rb.AddForce((dir.normalized + Vector3.up) * force, ForceMode.VelocityChange);
    }

    public void Death()
    {
        // Clearing canDrive stops all handlers, and PlayerAudioHandler fades out once it sees
        // Dead.
        playerState = PlayerState.Dead;
        canDrive = false;
    }

    void OnTriggerEnter(Collider o)
    {
        // Entering any Respawn-tagged trigger reloads the scene through UIManager.
        if(o.tag == "Respawn")
        {
            UIManager.instance.ReloadScene();
        }
    }

    void OnTriggerStay(Collider o)
    {
        // Runs on each physics step inside a Hide trigger. With the light on, the player is not
        // hidden and is pushed into a crouch; MovementCore overwrites that crouch from IsCroutch
        // the next time it runs.
        if (o.tag == "Hide")
        {
            if(flashlightOn)
            {
                isHidden = false;
                isCrouching = true;
                return;
            }
            isHidden = true;
        }
    }

    void OnTriggerExit(Collider o)
    {
        if (o.tag == "Hide")
        {
            isHidden = false;
        }
    }

    void FootstepsHandler()
    {
        // One step at a time: footstepTrigger blocks further steps until FootstepTimer clears it
        // after the chosen delay.
        if (footstepTrigger == false && PlayerMotor.isMoving == true)
        {
            footstepTrigger = true;
            // These defaults apply when standing idle on ground; the 0.25 s delay is also the
            // retry interval when the ray finds no ground.
            float footstepDelay = 0.25f;
            float volumeMod = 0.7f;

            int ignoreLayer = 512;
            ignoreLayer = ~ignoreLayer;
            RaycastHit raycastHit;

            // The ray starts 0.25 above the feet and reaches 1 unit down, skipping layer 9; the
            // hit collider's tag picks the surface sound.
            if (Physics.Raycast(transform.position + (Vector3.up * 0.25f), Vector3.down, out raycastHit, 1f, ignoreLayer))
            {
                if (isCrouching)
                {
                    footstepDelay = 1.3f;
                    volumeMod = 0.06f;
                }
                else
                {
                    switch (playerState)
                    {
                        case PlayerState.Walk:
                            footstepDelay = 0.8f;
                            volumeMod = 0.3f;
                            break;

                        case PlayerState.Run:
                            footstepDelay = 0.4f;
                            volumeMod = 1.25f;
                            break;
                    }
                }
                  

                    // The surface adjusts the state's values. Running on Carpet gives volume 1.25
                    // × 0.25 = 0.3125 every 0.4 s, and Stairs halve the delay, so walking on them
                    // steps every 0.4 s.
                    switch (raycastHit.collider.tag)
                {
                    case "Carpet":
                        volumeMod *= 0.25f;
                        break;
                    case "Wood":
                        volumeMod *= 0.5f;
                        break;
                    case "Stairs":
                        footstepDelay *= 0.5f;
                        break;
                }

                SoundManager.instance.FootStep(audioSource, volumeMod, raycastHit.collider.tag);
            }
            StartCoroutine(FootstepTimer(footstepDelay));
        }
    }

    IEnumerator FootstepTimer(float delay)
    {
        yield return new WaitForSeconds(delay);
        footstepTrigger = false;
    }
}
