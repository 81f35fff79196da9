/*
 * Flickers a light by swapping which of lightOn and lightOff is active. Each burst coroutine flips
 * the state four times with random 0.04–0.3 s pauses, then clears trigger so Update starts the
 * next burst. An even number of flips returns each burst to its starting state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlickeringLight : MonoBehaviour
{
    public GameObject lightOn;
    public GameObject lightOff;

    private bool isOn;
    private bool trigger;

    private void Update()
    {
        if (!trigger)
        {
            trigger = true;
            StartCoroutine(Flickering());
        }
    }

    private IEnumerator Flickering()
    {
        isOn = !isOn;
        lightOn.SetActive(isOn);
        lightOff.SetActive(!isOn);

        yield return new WaitForSeconds(Random.Range(0.04f, 0.15f));
        isOn = !isOn;
        lightOn.SetActive(isOn);
        lightOff.SetActive(!isOn);

        yield return new WaitForSeconds(Random.Range(0.04f, 0.3f));
        isOn = !isOn;
        lightOn.SetActive(isOn);
        lightOff.SetActive(!isOn);

        yield return new WaitForSeconds(Random.Range(0.04f, 0.15f));
        isOn = !isOn;
        lightOn.SetActive(isOn);
        lightOff.SetActive(!isOn);

        yield return new WaitForSeconds(Random.Range(0.04f, 0.3f));
        trigger = false;
    }
}
