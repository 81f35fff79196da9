using UnityEngine;

/// <summary>
/// A door turned on its hinge, the object's pivot; NumKey 0 wants KEY1 and NumKey 1 wants KEY2
/// while it is locked.
/// </summary>
public class DoorController : MonoBehaviour
{
    public bool isOpen;
    public bool isLocked;
    public int NumKey;
    public AudioSource audioSource;
    public float openAngle = 90f;

    private Quaternion closedRotation;

    void Awake()
    {
        closedRotation = transform.localRotation;
    }

    /// <summary>
    /// Opens a closed door and closes an open one, with effect 0 for opening and 1 for closing.
    /// </summary>
    public void Action()
    {
        isOpen = !isOpen;
        transform.localRotation = isOpen ? closedRotation * Quaternion.Euler(0, openAngle, 0) : closedRotation;
        SoundManager.instance.PlaySfx(audioSource, isOpen ? 0 : 1, 1f);
    }
}
