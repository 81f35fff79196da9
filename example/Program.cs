using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays one scripted session from the intro, pressing keys, setting axes and calling
/// UI handlers as the buttons would. The first argument is the language (en when none).
/// </summary>
public static class Program
{
    static void Main(string[] args)
    {
        Random.InitState(7);
        Scenes.Register();
        SceneManager.LoadScene("Intro");
        Engine.Run(10.1f);

        Object.FindObjectOfType<LanguageSelector>().SelectLanguage(args.Length > 0 ? args[0] : "en");
        Engine.Frame();

        MenuManager menu = Object.FindObjectOfType<MenuManager>();
        menu.OpenInstructions();
        menu.CloseInstructions();
        menu.OpenCredits();
        menu.CloseCredits();
        menu.qualitySli.value = 2;
        menu.QualityChanged();
        menu.mouseSenSli.value = 3f;
        menu.SensitivityChanged();
        menu.PlayGame();
        Engine.Frame();

        // First try: the intro, the lights, the locked exit, KEY1 and its door, the radio, a jump,
        // the closet, then running into the creature.
        Engine.Run(13.5f);
        Press(KeyCode.F);
        Press(KeyCode.F);
        Tap();
        Tap();
        Walk(1, 0, 1f);
        Press(KeyCode.E);
        Walk(1, 0, 1f);
        Tap();
        Walk(1, 0, 1f);
        Press(KeyCode.E);
        Walk(1, 0, 1f);
        Tap();
        PlayerController.instance.OnJump();
        Engine.Run(1.5f);
        Press(KeyCode.F);
        Walk(-1, 0, 19f / 3f);
        Engine.Run(2f);
        Walk(1, 0, 4f / 3f);
        Press(KeyCode.F);
        Press(KeyCode.E);
        PlayerController.instance.OnRun();
        Input.SetAxis("Vertical", 1);
        for (int i = 0; i < 1800 && PlayerController.instance.playerState != PlayerController.PlayerState.Dead; i++)
        {
            Engine.Frame();
        }
        Input.SetAxis("Vertical", 0);
        Engine.Run(7.5f);
        UIManager.instance.ReloadScene();
        Engine.Frame();

        // Second try: both keys, then out through the exit and back to the menu's stats.
        Engine.Run(13.5f);
        Walk(1, 0, 2f);
        Tap();
        Walk(1, 0, 1f);
        Press(KeyCode.E);
        Walk(0, 1, 1f);
        Tap();
        Walk(0, -1, 1f);
        Walk(-1, 0, 2f);
        Press(KeyCode.E);
        Engine.Run(10f);
    }

    public static void Press(KeyCode key)
    {
        Input.Hold(key, true);
        Engine.Frame();
        Input.Hold(key, false);
        Engine.Frame();
    }

    public static void Tap()
    {
        PlayerController.instance.OnTapBut();
        Engine.Frame();
    }

    public static void Walk(float horizontal, float vertical, float seconds)
    {
        Input.SetAxis("Horizontal", horizontal);
        Input.SetAxis("Vertical", vertical);
        Engine.Run(seconds);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Engine.Frame();
    }
}
