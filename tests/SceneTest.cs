using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no prefs, a fixed seed, nothing held and the example's scenes; what the
/// game prints is captured.
/// </summary>
public abstract class SceneTest
{
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Time.timeScale = 1;
        foreach (string axis in new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y" }) Input.SetAxis(axis, 0);
        foreach (KeyCode key in Enum.GetValues<KeyCode>()) Input.Hold(key, false);
        Scenes.Register();
        Console.SetOut(output);
        Debug.Log("-- " + GetType().Name);
    }

    protected string Output => output.ToString();
    protected static string Active => SceneManager.GetActiveScene().name;
    protected static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>The level after its intro: control and the light are on, the player at the origin facing the table lamp.</summary>
    protected static PlayerController InControl()
    {
        Load("Gameplay");
        Engine.Run(13.1f);
        Place(PlayerController.instance, Vector3.zero);
        return PlayerController.instance;
    }

    protected static void Place(Component c, Vector3 position)
    {
        c.transform.position = position;
        Engine.Frame();
    }
}
