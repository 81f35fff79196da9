/*
 * Fills _loadingImage in random steps of 0.01–0.1, waiting each step's size in seconds, so time
 * reaches at least 1 but under 1.1, then loads the "Gameplay" scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class LoadGame : MonoBehaviour
{
    [SerializeField] private Image _loadingImage;

    IEnumerator Start()
    {
        float time = 0;
        while (time < 1f)
        {
            float timeStep = Random.Range(0.01f, 0.1f);
            time += timeStep;
            _loadingImage.fillAmount = time;
            yield return new WaitForSeconds(timeStep);
        }

        SceneManager.LoadSceneAsync("Gameplay");
    }
}
