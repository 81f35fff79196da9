/*
 * Drives the chasing creature through a NavMeshAgent. While not chasing, BrainCore rolls a random
 * plan: crawl or walk, then idle in place or patrol to a random LevelManager point. In Chase it
 * waits until the agent arrives and drops back to Idle. ChasePoint switches to Chase, and it is
 * reached from a forward sight ray and from touching a "Light" trigger. A trigger-stay
 * line-of-sight check on the player counts an attempt in PlayerPrefs, saves the scene time,
 * removes mouse-look, sets IsPizdec and runs KillChild. The static instance is read by
 * LevelManager and EnemyLookAt, and LevelManager's curAyuwokiDistance drives the low-pass filter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class EnemyController : MonoBehaviour
{
    public GameObject Player;
    /// <summary>
    /// Once set, Update pins this object at the player's x and at the player's z minus 0.3, keeps
    /// its own height and turns both to face each other; OnTriggerStay also stops checking.
    /// </summary>
    public bool IsPizdec = false;
    public Transform RayCheck;
    public GameObject RotatorPlayer;
    public AnimationClip clipShake;
    public Animation _AnimationCam;
    /// <summary>
    /// Suffix for the PlayerPrefs key "Coun"; MenuLoadInfo reads Coun1, Coun2 and so on for its
    /// per-level attempt counts.
    /// </summary>
    public int NumScene;
    public GetInfoScene getInfoScene;

    public enum EnemyState
    {
        Idle,
        Patrol,
        Chase
    }

    public EnemyState enemyState;

    public bool isCrawling;
    /// <summary>
    /// True while a ThinkReset wait runs; BrainCore makes a new decision only when it is false.
    /// </summary>
    private bool thinkingTrigger;
    /// <summary>
    /// x and y are the minimum and maximum seconds a decision lasts; a roll of 6 keeps the current
    /// plan for 6 s.
    /// </summary>
    public Vector2 thinkingDelayRange = new Vector2(3f, 10f);

    private NavMeshAgent agent;
    private Animator anim;

    /// <summary>
    /// Holds whichever enemy ran Awake last, so with several enemies LevelManager and EnemyLookAt
    /// see only that one.
    /// </summary>
    public static EnemyController instance;

    public float speed = 5f;

    private AudioSource audioSource;
    private AudioLowPassFilter audioEffect;
    /// <summary>
    /// Low-pass cutoff bounds in Hz: x is used when the player is far, y when the player is close.
    /// </summary>
    private Vector2 minMaxFilter = new Vector2(1100f, 8000f);

    private bool heeheeTrigger;

    private void Awake()
    {
        instance = this;
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        audioEffect = GetComponent<AudioLowPassFilter>();
    }

    private void Start()
    {
        // Copied once, so changing the speed field after Start does not reach the agent from here.
        agent.speed = speed;
    }

    private void Update()
    {
        if (IsPizdec)
        {
            transform.position = new Vector3(Player.transform.position.x, transform.position.y, Player.transform.position.z - 0.3f);
            transform.rotation = Quaternion.LookRotation(Player.transform.position - transform.position);
            // Keeps only the yaw, so the enemy stays upright when the player stands higher or
            // lower.
            transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
            Player.transform.rotation = Quaternion.LookRotation(transform.position - Player.transform.position);
        }

        if (enemyState != EnemyState.Chase)
        {
            BrainCore();
        }
        else
        {
            // Chase ends only when no path is pending, the agent is within stopping distance, and
            // it either has no path or has stopped moving. Idle then lets BrainCore roll a new
            // plan once the current ThinkReset wait is over.
            if (!agent.pathPending)
            {
                if (agent.remainingDistance <= agent.stoppingDistance)
                {
                    if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f)
                    {
                        // go back to BrainCore thinking
                        enemyState = EnemyState.Idle;
                    }
                }
            }
        }

        AnimationHandler();

        HeeheeRandomizer();

        PlayerDetector();

        AudioEffectHandler();
    }

    private void BrainCore()
    {
        // No decisions are made before the game starts, after the player dies or once the game has
        // ended; the enemy keeps its last plan.
        if (LevelManager.instance.gameStarted && PlayerController.instance.isAlive && !LevelManager.instance.gameEnded)
        {
            // assign if the thinking routine has ended
            if (!thinkingTrigger)
            {
                // thinking the next move...
                thinkingTrigger = true;

                // to make thinking randomize every calls
                float randomThinkingInterval = Random.Range(thinkingDelayRange.x, thinkingDelayRange.y);
                // The reset timer starts before the rolls, so the whole plan below lasts one
                // random interval.
                StartCoroutine(ThinkReset(randomThinkingInterval));

                // action pattern decider
                // crawling move-set decider
                if (Random.value >= 0.6f)
                {
                    isCrawling = true;
                }
                else
                {
                    isCrawling = false;
                }

                // set crawl animation boolean
                anim.SetBool("Crawl", isCrawling);

                // patrolling and idle move-set decider
                if (Random.value >= 0.6f)
                {
                    // wait at the point
                    enemyState = EnemyState.Idle;

                    // agent stopper
                    if (!agent.isStopped)
                    {
                        agent.isStopped = true;
                    }
                }
                else
                {
                    // moving randomly
                    enemyState = EnemyState.Patrol;

                    // agent resume
                    if (agent.isStopped)
                    {
                        agent.isStopped = false;
                    }

                    Transform[] points = LevelManager.instance.patrolPoints;
                    // The integer Random.Range excludes its maximum, so every index from 0 to
                    // Length-1 can be picked; patrolPoints needs at least one entry.
                    agent.SetDestination(points[Random.Range(0, points.Length)].position);
                }
            }
        }
    }

    /// <summary>
    /// Resumes a stopped agent and heads for newPos; calling it again while chasing just retargets.
    /// BrainCore makes no decisions while in Chase.
    /// </summary>
    public void ChasePoint(Vector3 newPos)
    {
        // agent resume
        if (agent.isStopped)
        {
            agent.isStopped = false;
        }

        enemyState = EnemyState.Chase;
        agent.SetDestination(newPos);
    }

    private void AnimationHandler()
    {
        float localVelocity = 0f;

        // Forward is fed only 0 or 1, with 0.8 units/s as the moving threshold, and the damping
        // eases the blend between the two.
        if (agent.velocity.magnitude > 0.8f)
        {
            localVelocity = 1f;
        }
        else
        {
            localVelocity = 0f;
        }

        // Passing twice the frame time makes the 0.15 s damping settle about twice as fast.
        anim.SetFloat("Forward", localVelocity, 0.15f, Time.deltaTime * 2);
    }

    private IEnumerator ThinkReset(float time)
    {
        yield return new WaitForSeconds(time);
        thinkingTrigger = false;
    }

    /// <summary>
    /// Stops the agent and plays Kill before PlayerController.Death, then lights killLight and
    /// starts the fade sequence.
    /// </summary>
    public void KillChild()
    {
        UIManager.instance.ClosePauseMenu();
        agent.isStopped = true;
        anim.SetTrigger("Kill");
        PlayerController.instance.Death();
        LevelManager.instance.killLight.SetActive(true);
        StartCoroutine(DeadFadeTimer());
        SoundManager.instance.PlaySfx(SoundManager.instance.hudAudioSource, 7, 1.33f);
    }

    public void Scream()
    {
        SoundManager.instance.PlaySfx(audioSource, 4, 1.5f);
    }

    public void Eat()
    {
        SoundManager.instance.PlaySfx(audioSource, 6, 1.2f);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the fade-out at 5 s and the overlay 2 s later stall
    /// while Time.timeScale is 0.
    /// </summary>
    private IEnumerator DeadFadeTimer()
    {
        yield return new WaitForSeconds(5f);
        UIManager.instance.FadeOut();
        yield return new WaitForSeconds(2f);
        UIManager.instance.ShowDeadOverlay();
    }

    private void OnTriggerEnter(Collider o)
    {
        if (!LevelManager.instance.gameEnded)
        {
            // open door criticial for his pathway to the player
            if (o.tag == "Door")
            {
                DoorController door = o.GetComponent<DoorController>();
                // Only closed, unlocked doors are opened; locked ones are passed over.
                if (!door.isOpen && !door.isLocked)
                {
                    door.Action();
                }
            }

            // run to flashlight?
            if (o.tag == "Light")
            {
                // Targets the player's position at the moment of contact, not the light's
                // position.
                ChasePoint(PlayerController.instance.transform.position);
            }
        }
    }

    private void OnTriggerStay(Collider o)
    {
        if (!LevelManager.instance.gameEnded)
        {
            if (!IsPizdec)
            {
                if (o.tag == "Player")
                {
                    if (!PlayerController.instance.isHidden)
                    {
                        // Aims RayCheck 0.5 units above the player's pivot, so the ray below tests
                        // whether anything stands between the enemy and the player.
                        RayCheck.transform.rotation = Quaternion.LookRotation(new Vector3(o.transform.position.x, o.transform.position.y + 0.5f, o.transform.position.z) - RayCheck.transform.position);

                        RaycastHit hit = new RaycastHit();
                        if (Physics.Raycast(RayCheck.transform.position, RayCheck.transform.forward, out hit))
                        {
                            if (hit.collider != null)
                            {
                                // Only the first thing hit counts; a wall in the way blocks the
                                // catch even inside the trigger.
                                if (hit.collider.gameObject.tag == "Player")
                                {
                                    // GetInt returns 0 for a missing key, so the first catch on a
                                    // level stores 1.
                                    int attempts = PlayerPrefs.GetInt("Coun" + NumScene);
                                    attempts++;
                                    PlayerPrefs.SetInt("Coun" + NumScene, attempts);
                                    getInfoScene.OnSaveTime();

                                    Destroy(o.gameObject.GetComponent<SimpleSmoothMouseLook>());
                                    // Set before KillChild, and the !IsPizdec guard above means
                                    // this block runs once, so attempts rise by exactly one per
                                    // catch.
                                    IsPizdec = true;
                                    
                                    Destroy(RotatorPlayer.gameObject.GetComponent<SimpleSmoothMouseLook>());
                                    // With the look script gone, the camera pivot is fixed at 8
                                    // degrees about x so the shake clip plays from a set angle.
                                    RotatorPlayer.transform.localRotation = Quaternion.Euler(8, 0, 0);
                                    _AnimationCam.clip = clipShake;
                                    _AnimationCam.Play();
                                    // Update's pinning uses this reference from the next frame on.
                                    Player = o.gameObject;
                                    KillChild();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void Heehee_a()
    {
        float volume = 1f;
        SoundManager.instance.Play_heehee_a(audioSource, volume);
    }

    public void Heehee_b()
    {
        float volume = 1f;
        SoundManager.instance.Play_heehee_b(audioSource, volume);
    }

    public void FootstepsHandler()
    {
        // Silent while Idle. The ray starts 0.25 above the pivot, reaches 1 unit down and skips
        // layer 10, so the floor tag sets the volume: Carpet 0.7×0.33=0.231, Wood 0.35, anything
        // else 0.7.
        if (enemyState != EnemyState.Idle)
        {
            float volume = 0.7f;

            // casting groundPoint to get current floor type
            int layer = 1 << 10;
            layer = ~layer;
            RaycastHit hit;
            if (Physics.Raycast(transform.position + Vector3.up * 0.25f, Vector3.down, out hit, 1f, layer))
            {
                string tag = hit.collider.tag;

                switch (tag)
                {
                    case "Carpet":
                        volume *= 0.33f;
                        break;
                    case "Wood":
                        volume *= 0.5f;
                        break;
                    default:
                        break;
                }

                SoundManager.instance.FootStep(audioSource, volume, tag);
            }
        }
    }

    private void HeeheeRandomizer()
    {
        // Only one HeeheeTimer runs at a time. Each cycle waits 3–12 s, plays a, waits 0.6 s,
        // plays b, then waits 1 s, so cycles are 4.6–13.6 s apart.
        if (!heeheeTrigger)
        {
            heeheeTrigger = true;
            StartCoroutine(HeeheeTimer());
        }
    }

    private IEnumerator HeeheeTimer()
    {
        yield return new WaitForSeconds(Random.Range(3f, 12f));
        Heehee_a();
        yield return new WaitForSeconds(0.6f);
        Heehee_b();

        yield return new WaitForSeconds(1f);
        heeheeTrigger = false;
    }

    private void PlayerDetector()
    {
        // A 10-unit ray from 1 unit up along the facing direction, ignoring layer 10. A Player hit
        // re-targets the chase to the player's current position on every frame it connects. Hidden
        // players are not seen.
        if (!PlayerController.instance.isHidden)
        {
            int layer = 1 << 10;
            layer = ~layer;
            RaycastHit hit;
            if (Physics.Raycast(transform.position + Vector3.up * 1f, transform.forward, out hit, 10f, layer))
            {
                if (hit.collider.tag == "Player")
                {
                    ChasePoint(PlayerController.instance.transform.position);
                }
            }
        }
    }

    private void AudioEffectHandler()
    {
        float distance = 30f;

        // Maps distance 0–30 onto 8000–1100 Hz, then clamps: 15 gives 4550 Hz, while 45 maps to
        // −2350 and clamps to 1100.
        float result = ExtensionMethods.Remap(LevelManager.instance.curAyuwokiDistance, 0f, distance, minMaxFilter.y, minMaxFilter.x);

        audioEffect.cutoffFrequency = Mathf.Clamp(result, minMaxFilter.x, minMaxFilter.y);
    }
}
