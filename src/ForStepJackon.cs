/*
 * Plays footstep sounds while the Animator's base-layer state is tagged Walk or Run. A downward
 * ray finds the floor, a timer fires every StepDelay seconds, and the hit collider's tag picks a
 * random clip from the matching SoundAndTag entry.
 */
using UnityEngine;

public class ForStepJackon : MonoBehaviour
{
    public AudioSource _audioSource;
    public Animator MyAnimator;
    /// <summary>
    /// Overwritten every Update with the base layer's state.
    /// </summary>
    public AnimatorStateInfo ASI;
    [System.Serializable]
    public class clips // Звуки и теги 
    {
        public string NameTag;
        public AudioClip[] soud_clips;
    }
    public float StepDelay;
    private float stepTimer;

    public clips[] SoundAndTag;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        ASI = MyAnimator.GetCurrentAnimatorStateInfo(0);
        if (ASI.IsTag("Walk") || ASI.IsTag("Run"))
        {
            RaycastHit hit = new RaycastHit();
            // The start point is 1 up and 0.5 along world z, not along the character's facing.
            if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z + 0.5f), Vector3.down, out hit))
                if (hit.collider != null)
                {
                    // The timer advances only while moving over a hit and is not reset on
                    // stopping, so the first step after resuming can come sooner than StepDelay.
                    stepTimer += Time.deltaTime;
                    if (stepTimer >= StepDelay)
                    {
                        // Surfaces without a MeshRenderer or a texture stay silent but still
                        // reset the timer.
                        MeshRenderer surface = hit.collider.gameObject.GetComponent<MeshRenderer>();
                        // Floors without a MeshRenderer or a texture on the first material play no
                        // sound.
                        if (surface != null && surface.materials[0].mainTexture != null)
                        {                            
                            OnPlayStepSound(hit.collider.tag);
                        }
                        stepTimer = 0;
                    }
                }         
        }
   
    }

    /// <summary>
    /// The first entry whose NameTag equals the tag wins and one of its clips is chosen at random;
    /// an empty tag or no match plays nothing.
    /// </summary>
    public void OnPlayStepSound(string surfaceTag)
    {
        if (surfaceTag != "")
        {
            for (int i = 0; i < SoundAndTag.Length; i++)
            {
                if (surfaceTag == SoundAndTag[i].NameTag)
                {
                    _audioSource.clip = SoundAndTag[i].soud_clips[Random.Range(0, SoundAndTag[i].soud_clips.Length)];
                    _audioSource.Play();
                    break;
                }
            }
        }
    }
}
