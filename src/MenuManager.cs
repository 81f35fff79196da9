/*
 * Drives the main menu. Awake restores listener volume, shows the Spanish or English menu from the
 * saved "Language", frees the cursor, writes default settings on first run and loads them into the
 * sliders. Buttons start Gameplay, quit, toggle the instruction and credit panels and set an "ads"
 * flag. The slider callbacks save quality and mouse sensitivity to PlayerPrefs.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
public class MenuManager : MonoBehaviour
{
    public GameObject ButtonRemov;
    public GameObject menu_EN;
    public GameObject menu_ES;
    public GameObject inst_EN; //инструкции аригана
    public GameObject inst_ES; //инструкции спанча
    public GameObject credits;

    public string curLang;

    public Slider qualitySli;
    public Slider mouseSenSli;

    public GameObject blackScreen;

    /// <summary>
    /// Runs on every menu load, but sets defaults only while FirstTimePlaying is 0, which is set
    /// once they are written, so later visits keep the player's settings.
    /// </summary>
    void Awake()
    {
        AudioListener.volume = 1f;
        curLang = PlayerPrefs.GetString("Language");
        // Any stored value other than "es" shows the English menu.
        bool spanish = curLang == "es";
        menu_ES.SetActive(spanish);
        menu_EN.SetActive(!spanish);

        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        if (PlayerPrefs.GetInt("FirstTimePlaying") == 0)
        {
            PlayerPrefs.SetFloat("MouseSensitivity", 2.3f);
            PlayerPrefs.SetInt("GraphicsQuality", 3);
            PlayerPrefs.SetInt("FirstTimePlaying", 1);
        }

        // Runs after the defaults are written, so a first visit shows sensitivity 2.3 and quality
        // 3.
        UpdateSliderValues();
    }

    public void PlayGame()
    {
        blackScreen.SetActive(true);
        // The cursor is hidden and locked before the synchronous load, with blackScreen covering
        // the menu meanwhile.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        SceneManager.LoadScene("Gameplay");
    }

    public void OnCompilBuy()
    {
        PlayerPrefs.SetInt("ads", 1);
        ButtonRemov.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void OpenInstructions()
    {
        // Only the panel for the current language is shown; CloseInstructions hides both.
        bool isSpanish = curLang == "es";
        inst_ES.SetActive(isSpanish);
        inst_EN.SetActive(!isSpanish);
    }

    public void CloseInstructions()
    {
        inst_ES.SetActive(false);
        inst_EN.SetActive(false);
    }

    public void OpenCredits()
    {
        credits.SetActive(true);
    }

    public void CloseCredits()
    {
        credits.SetActive(false);
    }

    private void UpdateSliderValues()
    {
        qualitySli.value = PlayerPrefs.GetInt("GraphicsQuality");
        mouseSenSli.value = PlayerPrefs.GetFloat("MouseSensitivity");
    }

    public void QualityChanged()
    {
        // The slider value is truncated to an int, so 2.9 stores 2.
        PlayerPrefs.SetInt("GraphicsQuality", (int)qualitySli.value);
    }

    public void SensitivityChanged()
    {
        PlayerPrefs.SetFloat("MouseSensitivity", mouseSenSli.value);
    }
}
