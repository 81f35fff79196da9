/*
 * Crossfades four AudioSources every frame to follow PlayerController.instance's movement state
 * and scare level. Update picks target volumes from playerState. It scales the relaxed tracks by
 * scareRate passed through Remap(0, 1, 1, 0) and the scared tracks by scareRate itself, then eases
 * each source toward its target. Once the player is Dead, the handler stops following state and
 * only fades out.
 */
using UnityEngine;

public class PlayerAudioHandler : MonoBehaviour {

    public AudioSource idleRelaxed_audio;
    public AudioSource idleScared_audio;
    public AudioSource runRelaxed_audio;
    public AudioSource runScared_audio;

    public float relaxedVol = 0.5f;
    public float scaredVol = 0.8f;

    private float targetIdleRelaxed;
    private float targetRunRelaxed;
    private float targetIdleScared;
    private float targetRunScared;

    /// <summary>
    /// Cleared when the Dead state is seen, and nothing in this class sets it back, so from then on
    /// Update only fades out.
    /// </summary>
    private bool audioEnabled = true;

    void Awake ()
    {
        // Starting at zero lets the first Update calls fade the tracks in.
        idleRelaxed_audio.volume = 0.0f;
        idleScared_audio.volume = 0.0f;
        runRelaxed_audio.volume = 0.0f;
        runScared_audio.volume = 0.0f;
    }

    void Update ()
    {
        if(audioEnabled)
        {
            switch (PlayerController.instance.playerState)
            {
                case PlayerController.PlayerState.Idle:
                // Idle and Walk share the idle pair; only Run switches to the run pair.
                case PlayerController.PlayerState.Walk:
                    targetIdleRelaxed = relaxedVol;
                    targetIdleScared = scaredVol;
                    targetRunRelaxed = 0.0f;
                    targetRunScared = 0.0f;
                    break;
                case PlayerController.PlayerState.Run:
                    targetIdleRelaxed = 0.0f;
                    targetIdleScared = 0.0f;
                    targetRunRelaxed = relaxedVol;
                    targetRunScared = scaredVol;
                    break;
                case PlayerController.PlayerState.Dead:
                    targetIdleRelaxed = 0.0f;
                    targetIdleScared = 0.0f;
                    targetRunRelaxed = 0.0f;
                    targetRunScared = 0.0f;
                    audioEnabled = false;
                    break;
            }

            // Lerp with t = deltaTime × 3 closes a fixed fraction of the remaining gap each frame.
            // At 60 fps t is 0.05, so from 0 toward 0.5 the volume is 0.025 after one frame and
            // about 0.32 after twenty. Mathf.Lerp clamps t at 1, so a very long frame jumps
            // straight to the target.
            idleRelaxed_audio.volume = Mathf.Lerp(idleRelaxed_audio.volume, targetIdleRelaxed * PlayerController.instance.scareRate.Remap(0f, 1f, 1f, 0f), Time.deltaTime * 3.0f);
            idleScared_audio.volume = Mathf.Lerp(idleScared_audio.volume, targetIdleScared * PlayerController.instance.scareRate, Time.deltaTime * 3.0f);
            runRelaxed_audio.volume = Mathf.Lerp(runRelaxed_audio.volume, targetRunRelaxed * PlayerController.instance.scareRate.Remap(0f, 1f, 1f, 0f), Time.deltaTime * 3.0f);
            runScared_audio.volume = Mathf.Lerp(runScared_audio.volume, targetRunScared * PlayerController.instance.scareRate, Time.deltaTime * 3.0f);
        }
        else
        {
            idleRelaxed_audio.volume = Mathf.Lerp(idleRelaxed_audio.volume, 0f, Time.deltaTime * 3.0f);
            idleScared_audio.volume = Mathf.Lerp(idleScared_audio.volume, 0f, Time.deltaTime * 3.0f);
            runRelaxed_audio.volume = Mathf.Lerp(runRelaxed_audio.volume, 0f, Time.deltaTime * 3.0f);
            runScared_audio.volume = Mathf.Lerp(runScared_audio.volume, 0f, Time.deltaTime * 3.0f);
        }
    }
}
