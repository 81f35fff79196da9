/*
 * Shows a timed progress bar whose fill rises in random 0.01–0.1 steps, each shown for that many
 * seconds, about 1 s overall; when it passes 1 it starts loading "Level_Menu" asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class LoadManager : MonoBehaviour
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

        SceneManager.LoadSceneAsync("Level_Menu");
    }
}
