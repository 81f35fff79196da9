/*
 * Loads the scene named by the serialized sceneName field. Start calls Load(delay), which runs a
 * coroutine that waits delay seconds and then calls the parameterless Load for a synchronous load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelaySceneLoader : MonoBehaviour 
{
    [HideInInspector]
    [SerializeField]
    private string sceneName = "";

    public float delay;
    void Start()
    {
        Load(delay);
    }

    public void Load()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }

    public void Load(float delay)
    {
        StartCoroutine(LoadSceneCor(delay));
    }

    IEnumerator LoadSceneCor(float delay)
    {
        // A zero delay skips the wait, and StartCoroutine runs up to the first yield at once, so
        // the scene loads during Start itself.
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }
        Load();
    }

    public string GetSceneName()
    {
        return sceneName;
    }
}
