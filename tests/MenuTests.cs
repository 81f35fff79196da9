/*
 * Drives the scenes that come before play through SceneTest's Load, Find and Engine clock, and
 * checks each one by scene switches, PlayerPrefs and captured output. Several tests set
 * PlayerPrefs before Load because the menu and the level read them when the scene starts. The
 * settings test reloads Menu and then Gameplay to see the saved values come back and take effect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>The jobs before the level: intro, language, menu, settings, stats, loading screens.</summary>
public class MenuTests : SceneTest
{
    static string Label(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Fact]
    public void IntroPlaysTheMovieWithSoundThenOpensLang()
    {
        // The cursor is made visible first, so the assertion below proves that the intro hides it.
        Cursor.visible = true;
        Load("Intro");
        VideoPlayer video = Find<VideoPlayer>();
        Assert.True(video.isPlaying);
        Assert.Equal("IntroMovie", video.clip.name);
        Assert.Same(Find<MeshRenderer>(), video.targetMaterialRenderer);
        Assert.Same(video.GetComponent<AudioSource>(), video.GetTargetAudioSource(0));
        Assert.False(Cursor.visible);
        // The switch to Lang must fall between 9.9 and 10.1 seconds of engine time.
        Engine.Run(9.9f);
        Assert.Equal("Intro", Active);
        Engine.Run(0.2f);
        Assert.Equal("Lang", Active);
    }

    [Fact]
    public void SelectingALanguageSavesItAndOpensTheMenu()
    {
        // The cursor is hidden first, so the Lang scene is seen to show it.
        Cursor.visible = false;
        Load("Lang");
        Assert.True(Cursor.visible);
        Find<LanguageSelector>().SelectLanguage("es");
        // One frame lets the scene change started by SelectLanguage happen before Active is read.
        Engine.Frame();
        Assert.Equal("es", PlayerPrefs.GetString("Language"));
        Assert.Equal("Menu", Active);
    }

    [Fact]
    public void MenuShowsItsLanguageWithDefaultsAndPlays()
    {
        PlayerPrefs.SetString("Language", "es");
        Load("Menu");
        MenuManager menu = Find<MenuManager>();
        Assert.True(menu.menu_ES.activeSelf);
        Assert.False(menu.menu_EN.activeSelf);
        // 3 and 2.3 are what the sliders show with no saved settings, since the SceneTest
        // constructor clears all prefs.
        Assert.Equal(3, menu.qualitySli.value);
        Assert.Equal(2.3f, menu.mouseSenSli.value);
        menu.OpenInstructions();
        Assert.True(menu.inst_ES.activeSelf);
        Assert.False(menu.inst_EN.activeSelf);
        menu.CloseInstructions();
        Assert.False(menu.inst_ES.activeSelf);
        menu.OpenCredits();
        Assert.True(menu.credits.activeSelf);
        menu.CloseCredits();
        Assert.False(menu.credits.activeSelf);
        menu.ExitGame();
        // ExitGame is observed only through the Quit line it writes to the captured output.
        Assert.Contains("Quit", Output);
        menu.PlayGame();
        Assert.True(menu.blackScreen.activeSelf);
        Assert.False(Cursor.visible);
        Engine.Frame();
        Assert.Equal("Gameplay", Active);
    }

    [Fact]
    public void SettingsSurviveASecondVisitAndTheLevelAppliesThem()
    {
        Load("Menu");
        MenuManager menu = Find<MenuManager>();
        menu.qualitySli.value = 1;
        menu.QualityChanged();
        menu.mouseSenSli.value = 4;
        menu.SensitivityChanged();
        // Loading Menu again builds a new MenuManager, so these values can only come from
        // PlayerPrefs, not from the old sliders.
        Load("Menu");
        Assert.Equal(1, Find<MenuManager>().qualitySli.value);
        Assert.Equal(4, Find<MenuManager>().mouseSenSli.value);

        Load("Gameplay");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Transform body = PlayerController.instance.transform;
        float yaw = body.rotation.eulerAngles.y;
        Input.SetAxis("Mouse X", 2);
        Engine.Frame();
        // With sensitivity 4 and Mouse X at 2, one frame turns the body 2 × 4 = 8 degrees, checked
        // to one decimal place. The change is measured before the opposite input is applied.
        float turned = body.rotation.eulerAngles.y - yaw;
        Input.SetAxis("Mouse X", -2);
        Engine.Frame();
        Assert.Equal(8, turned, 1);
    }

    [Fact]
    public void RemoveAdsCallbackSavesAndHidesItsButton()
    {
        Load("Menu");
        MenuManager menu = Find<MenuManager>();
        Assert.True(menu.ButtonRemov.activeSelf);
        // Calling the handler directly is enough to store 1 under ads and hide ButtonRemov.
        menu.OnCompilBuy();
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
        Assert.False(menu.ButtonRemov.activeSelf);
    }

    [Fact]
    public void LevelStatsShowTimeAttemptsAndCompletion()
    {
        PlayerPrefs.SetInt("Hour1", 1);
        PlayerPrefs.SetInt("Min1", 2);
        PlayerPrefs.SetFloat("Sec1", 3.4f);
        PlayerPrefs.SetInt("Coun1", 2);
        PlayerPrefs.SetInt("End1", 1);
        Load("Menu");
        // Sec1 of 3.4 shows as 03, so values under ten get a leading zero and seconds lose their
        // fraction.
        Assert.Equal("TIME: 01:02:03", Label("Level1Time"));
        Assert.Equal("ATTEMPTS: 2", Label("Level1Attempts"));
        Assert.Equal("COMPILETED", Label("Level1End"));
    }

    [Fact]
    public void LevelStatsPadOnlyBelowTenAndShowWholeSeconds()
    {
        PlayerPrefs.SetInt("Hour1", 12);
        PlayerPrefs.SetInt("Min1", 10);
        PlayerPrefs.SetFloat("Sec1", 59.6f);
        Load("Menu");
        // 59.6 shows as 59, so seconds are truncated rather than rounded. With no End1 pref, the
        // not-completed label is shown.
        Assert.Equal("TIME: 12:10:59", Label("Level1Time"));
        Assert.Equal("NOT COMPILETED", Label("Level1End"));
    }

    [Fact]
    public void LevelTimerCountsUnscaledTimeFromTheSavedTotal()
    {
        PlayerPrefs.SetFloat("Sec1", 59.5f);
        PlayerPrefs.SetInt("Min1", 59);
        Load("Gameplay");
        GetInfoScene timer = Find<GetInfoScene>();
        // With timeScale at 0 the timer still advances, so it must use unscaled time. 59 min 59.5
        // s plus 1 s gives 60 min 0.5 s, which rolls over to 1 hour 0 minutes.
        Time.timeScale = 0;
        Engine.Run(1);
        Time.timeScale = 1;
        Assert.Equal(1, timer.hours);
        Assert.Equal(0, timer.minutes);
        timer.OnSaveTime();
        Assert.Equal(1, PlayerPrefs.GetInt("Hour1"));
        // Saving writes the running seconds back to Sec1, and the next load counts on from that
        // total.
        Assert.Equal(timer.seconds, PlayerPrefs.GetFloat("Sec1"));
    }

    [Fact]
    public void LoadingScreensFillTheirBarThenOpenTheirScene()
    {
        // Each loader type is built into a throwaway Loading scene and must reach its own next
        // scene.
        Loading<LoadGame>("Gameplay");
        Loading<LoadManager>("Level_Menu");
        Loading<LoadMenu>("MainMenu");
    }

    void Loading<T>(string next) where T : MonoBehaviour, new()
    {
        // bar is assigned only when the Loading builder runs inside Load, so it is read through
        // the closure after Load returns.
        Image bar = null;
        Engine.Scenes["Loading"] = () =>
        {
            bar = Scenes.Make("Bar").AddComponent<Image>();
            // Wire fills the serialized _loadingImage field, which is the bar that T fills over
            // time.
            Scenes.Wire(Scenes.Make("Loader").AddComponent<T>(), "_loadingImage", bar);
        };
        Load("Loading");
        // Just after loading, the bar must still be under 0.2. After 2.5 seconds it must be full
        // and the next scene active.
        Assert.True(bar.fillAmount < 0.2f);
        Engine.Run(2.5f);
        Assert.Equal(1, bar.fillAmount);
        Assert.Equal(next, Active);
    }

    [Fact]
    public void DelaySceneLoaderOpensItsSerializedSceneAfterItsDelay()
    {
        Engine.Scenes["Delay"] = () =>
        {
            DelaySceneLoader loader = Scenes.Make("Loader").AddComponent<DelaySceneLoader>();
            // With a delay of 2, the load must happen between 1.9 and 2.1 seconds.
            loader.delay = 2;
            Scenes.Wire(loader, "sceneName", "Menu");
        };
        Load("Delay");
        Engine.Run(1.9f);
        Assert.Equal("Delay", Active);
        Engine.Run(0.2f);
        Assert.Equal("Menu", Active);
    }

    [Fact]
    public void OpenUrlHandsTheAddressToThePlatform()
    {
        Load("Menu");
        Find<OpenURL>().OnOpenURL("https://example.org/game");
        Assert.Contains("Open URL: https://example.org/game", Output);
    }

    [Fact]
    public void FramerateIsCappedAtSixty()
    {
        // -1 is set first, so a value of 60 can only come from the Gameplay scene.
        Application.targetFrameRate = -1;
        Load("Gameplay");
        Assert.Equal(60, Application.targetFrameRate);
    }
}
