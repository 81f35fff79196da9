using UnityEngine;

/// <summary>
/// The radio: a tap switches its AudioSource on or off.
/// </summary>
public class AudioEffect : MonoBehaviour
{
    public void SwitchRadio()
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source.isPlaying)
        {
            source.Stop();
        }
        else
        {
            source.Play();
        }
    }
}
