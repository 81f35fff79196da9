/*
 * Plays one video clip on this object's renderer through its "_MainTex" material property, then
 * loads the "Lang" scene after ten seconds. Awake hides and locks the cursor first. Start adds the
 * VideoPlayer and AudioSource at runtime, so neither has to be on the object beforehand.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class PlayMovieVP : MonoBehaviour
{
    public VideoClip videoClip;

    void Awake()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Start () {
        VideoPlayer videoPlayer = gameObject.AddComponent<VideoPlayer>();
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();

        videoPlayer.playOnAwake = false;

        videoPlayer.clip = videoClip;
        videoPlayer.renderMode = UnityEngine.Video.VideoRenderMode.MaterialOverride;
        videoPlayer.targetMaterialRenderer = GetComponent<Renderer>();
        videoPlayer.targetMaterialProperty = "_MainTex";

        videoPlayer.audioOutputMode = UnityEngine.Video.VideoAudioOutputMode.AudioSource;
        videoPlayer.SetTargetAudioSource(0, audioSource);
        videoPlayer.Play();

        StartCoroutine(ChangeScene());
		
	}

    IEnumerator ChangeScene()
    {
        // The scene change runs on a timer that is independent of the clip's length.
        yield return new WaitForSeconds(10f);
        SceneManager.LoadScene("Lang");
    }
}
