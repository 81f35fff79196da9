/*
 * Holds the level's clip banks and plays them as one-shots on whatever AudioSource the caller
 * passes, so each sound comes from the caller's own source. Awake stores the newest instance in
 * the static field, which callers such as DoorController.Action use. That Awake must have run
 * before anyone plays a sound.
 */
using UnityEngine;

/// <summary>
/// Level sounds. Effects by index: 0 door open, 1 door close, 2 locked door, 3 key, 4 scream,
/// 5 unused, 6 eat, 7 kill, 8 light, 9 radio.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource hudAudioSource;
    public AudioClip[] sfx;
    public AudioClip[] heehee_a;
    public AudioClip[] heehee_b;

    [Header("Footsteps by surface tag")]
    public AudioClip[] stepsDefault;
    public AudioClip[] stepsCarpet;
    public AudioClip[] stepsWood;
    public AudioClip[] stepsStairs;

    void Awake()
    {
        instance = this;
    }

    public void PlaySfx(AudioSource source, int index, float volume)
    {
        source.PlayOneShot(sfx[index], volume);
    }

    public void Play_heehee_a(AudioSource source, float volume)
    {
        PlayRandom(source, heehee_a, volume);
    }

    public void Play_heehee_b(AudioSource source, float volume)
    {
        PlayRandom(source, heehee_b, volume);
    }

    public void FootStep(AudioSource source, float volume, string tag)
    {
        // The surface tag picks the bank. Any tag other than the three named, Untagged included,
        // falls to stepsDefault.
        switch (tag)
        {
            case "Carpet":
                PlayRandom(source, stepsCarpet, volume);
                break;
            case "Wood":
                PlayRandom(source, stepsWood, volume);
                break;
            case "Stairs":
                PlayRandom(source, stepsStairs, volume);
                break;
            default:
                PlayRandom(source, stepsDefault, volume);
                break;
        }
    }

    private void PlayRandom(AudioSource source, AudioClip[] clips, float volume)
    {
        // The int overload of Random.Range excludes its upper bound, so a two-clip bank yields
        // index 0 or 1. Each bank must hold at least one clip to be indexed.
        source.PlayOneShot(clips[Random.Range(0, clips.Length)], volume);
    }
}
