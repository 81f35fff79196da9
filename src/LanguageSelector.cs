/*
 * Shows and frees the cursor, then SelectLanguage stores the chosen code under "Language" and
 * loads Menu; MenuManager treats "es" as Spanish.
 */
using UnityEngine;

public class LanguageSelector : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void SelectLanguage(string lang)
    {
        Debug.Log("Selected language :  " + lang);
        PlayerPrefs.SetString("Language", lang);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }
}
