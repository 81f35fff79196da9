/*
 * Runs the level. Start locks the cursor, shows the intro line, fades in and only then sets
 * gameStarted, which EnemyController's BrainCore waits for. Update switches the camera objects to
 * match the player's state. It then measures the player–creature distance every 0.25 s into
 * curAyuwokiDistance and effectWeight, which feed the post-process weight, the tension volume, the
 * enemy's audio filter and EnemyLookAt. EndGame saves the time, marks the level finished and stops
 * player driving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.Audio;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Suffix for the "End" key; MenuLoadInfo reads End1, End2 and so on.
    /// </summary>
    public int numScene;
    public GetInfoScene getInfoScene;
    /// <summary>
    /// effectWeight falls linearly to 0 at this distance.
    /// </summary>
    public float enemyEffectDistance = 15f;
    public float enemyHearingDistance = 20f; // hearing distance

    public GameObject idleCam;
    public GameObject walkCam;
    public GameObject runCam;
    public GameObject killCam;
    public GameObject leftCam;
    public GameObject rightCam;

    /// <summary>
    /// EnemyController picks patrol targets from here at random, so it needs at least one entry.
    /// </summary>
    public Transform[] patrolPoints;

    public bool gameStarted;
    /// <summary>
    /// Once true, EnemyController stops deciding and ignores its triggers.
    /// </summary>
    public bool gameEnded;

    public PostProcessVolume ayuwokiPost;
    /// <summary>
    /// Refreshed every 0.25 s, not every frame; EnemyController and EnemyLookAt read it.
    /// </summary>
    public float curAyuwokiDistance;
    public float effectWeight;
    /// <summary>
    /// Tension volume at full effectWeight.
    /// </summary>
    public float tensionVol = 0.5f;

    private bool checkDistanceTrigger;

    public GameObject killLight;

    public static LevelManager instance;

    public Transform[] keySpawnPoints;
    public GameObject keyPrefab;
    public AudioSource tensionAudio;

    private void Awake()
    {
        instance = this;
        // Stays off until EnemyController.KillChild turns it on.
        killLight.SetActive(false);
    }

    /// <summary>
    /// Timeline from Start: 1 s wait, text for 4 s, fade-in 3 s after the text appears, gameStarted
    /// 1 s later, about 5 s in all on scaled time.
    /// </summary>
    IEnumerator Start()
    {
        ShowCursor(false);
        yield return new WaitForSeconds(1);

        // introduction text
        if (UIManager.language == "es")
        {
            UIManager.instance.ShowText("Ughh...¿Dónde estoy? He sido raptado... Tengo que escapar... Aha! una linterna!", 4f);
        }
        else
        {
            UIManager.instance.ShowText("Ughh...Where am i ? I've been kidnapped... I have to escape... Aha! a flashlight!", 4f);
        }

        yield return new WaitForSeconds(3f);
        UIManager.instance.FadeIn();

        yield return new WaitForSeconds(1f);
        gameStarted = true;
    }

    private void Update()
    {
        switch (PlayerController.instance.playerState)
        {
            case PlayerController.PlayerState.Idle:
                if (PlayerController.instance.canDrive)
                {
                    // With both keys held, right is applied first and left second, so left wins.
                    if (PlayerMotor.lookLeftKey || PlayerMotor.lookRightKey)
                    {
                        if (PlayerMotor.lookRightKey)
                        {
                            idleCam.SetActive(false);
                            leftCam.SetActive(false);
                            rightCam.SetActive(true);
                        }

                        if (PlayerMotor.lookLeftKey)
                        {
                            idleCam.SetActive(false);
                            leftCam.SetActive(true);
                            rightCam.SetActive(false);
                        }
                    }
                    else
                    {
                        idleCam.SetActive(true);
                    }
                }
                else
                {
                    idleCam.SetActive(true);
                }

                walkCam.SetActive(false);
                runCam.SetActive(false);
                killCam.SetActive(false);
                break;

            case PlayerController.PlayerState.Walk:
                idleCam.SetActive(false);
                walkCam.SetActive(true);
                runCam.SetActive(false);
                killCam.SetActive(false);
                leftCam.SetActive(false);
                rightCam.SetActive(false);
                break;

            case PlayerController.PlayerState.Run:
                idleCam.SetActive(false);
                walkCam.SetActive(false);
                runCam.SetActive(true);
                killCam.SetActive(false);
                leftCam.SetActive(false);
                rightCam.SetActive(false);
                break;

            case PlayerController.PlayerState.Dead:
                idleCam.SetActive(false);
                walkCam.SetActive(false);
                runCam.SetActive(false);
                killCam.SetActive(true);
                leftCam.SetActive(false);
                rightCam.SetActive(false);
                break;

            default:
                break;
        }

        EnemyDistanceHandler();

        if(tensionAudio)
        tensionAudio.volume = Mathf.Lerp(tensionAudio.volume, effectWeight.Remap(0f, 1f, 0f, tensionVol), Time.deltaTime * 2f);
    }

    private void EnemyDistanceHandler()
    {
        // At most every 0.25 s; effectWeight runs from 1 at the creature to 0 at
        // enemyEffectDistance and beyond.
        if (!checkDistanceTrigger)
        {
            checkDistanceTrigger = true;
            StartCoroutine(CheckDistanceTimer());

            curAyuwokiDistance = Vector3.Distance(PlayerController.instance.transform.position, EnemyController.instance.transform.position);
            // With enemyEffectDistance 15, a distance of 5 gives 1−5/15 ≈ 0.67; 20 remaps to −0.33
            // and clamps to 0.
            effectWeight = Mathf.Clamp(curAyuwokiDistance.Remap(0f, enemyEffectDistance, 1f, 0f), 0f, 1f);
            ayuwokiPost.weight = effectWeight;
        }
    }

    private IEnumerator CheckDistanceTimer()
    {
        yield return new WaitForSeconds(0.25f);
        checkDistanceTrigger = false;
    }

    /// <summary>
    /// Showing the cursor also unlocks it; hiding it locks it to the window center.
    /// </summary>
    public static void ShowCursor(bool show)
    {
        Cursor.visible = show;
        Cursor.lockState = show ? CursorLockMode.None : CursorLockMode.Locked;
    }

    public void EndGame()
    {
        // The time is saved before gameEnded is set, so the menu's stored time matches the finish.
        getInfoScene.OnSaveTime();
        PlayerPrefs.SetInt("End" + numScene, 1);
        gameEnded = true;
        PlayerController.instance.canDrive = false;
    }
}
