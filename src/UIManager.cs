/*
 * Drives the level's on-screen feedback through one static instance set in Awake: timed messages,
 * black fades, the key icon, and the dead and pause panels. It also sends the game to the menu or
 * restarts the level. Awake reads the language, mouse sensitivity and quality that were stored in
 * PlayerPrefs and applies the last two.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The level's HUD singleton: messages, fades, the key icon, the pause and dead panels; it also
/// applies the settings saved by the menu.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public static string language;

    public Text messageText;
    public Image fadeImage;
    public GameObject deadPanel;
    public GameObject keyIcon;
    public GameObject pausePanel;
    public float fadeTime = 1f;

    private float messageTimer;

    void Awake()
    {
        instance = this;
        // These settings are read once, each time a level loads, so a change saved in the menu
        // takes effect only on the next load.
        language = PlayerPrefs.GetString("Language");
        PlayerMotor.SetMouseSensitivity(PlayerPrefs.GetFloat("MouseSensitivity"));
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("GraphicsQuality"));
    }

    void Update()
    {
        // A newer message restarts the timer, so an older one never hides it early.
        if (messageTimer > 0)
        {
            messageTimer -= Time.deltaTime;
            if (messageTimer <= 0)
            {
                messageText.gameObject.SetActive(false);
            }
        }
    }

    public void ShowText(string text, float seconds)
    {
        messageText.gameObject.SetActive(true);
        messageText.text = text;
        messageTimer = seconds;
    }

    public void FadeIn()
    {
        StartCoroutine(Fade(1f, 0f));
    }

    public void FadeOut()
    {
        StartCoroutine(Fade(0f, 1f));
    }

    IEnumerator Fade(float from, float to)
    {
        // The timer t counts scaled seconds. With fadeTime 1 and 1/60 s frames, alpha moves by
        // about 1/60 per frame, and the line after the loop sets the exact end value. A fadeTime
        // of 0 jumps straight to the end value. A timeScale of 0 holds the fade where it is.
        for (float t = 0; t < fadeTime; t += Time.deltaTime)
        {
            fadeImage.color = new Color(0, 0, 0, Mathf.Lerp(from, to, t / fadeTime));
            yield return null;
        }
        fadeImage.color = new Color(0, 0, 0, to);
    }

    public void ShowDeadOverlay()
    {
        deadPanel.SetActive(true);
        LevelManager.ShowCursor(true);
    }

    public void ShowKey()
    {
        keyIcon.SetActive(true);
    }

    public void ClosePauseMenu()
    {
        pausePanel.SetActive(false);
        Gameplay.TimeFreeze(false);
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void ReloadScene()
    {
        // Loading the active scene by its own name rebuilds the level from scratch. Program uses
        // this after the death to start its second try.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
