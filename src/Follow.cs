/*
 * Copies target's world position onto this object every frame; rotation is left alone and a
 * missing target is skipped.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public Transform target;

    private void Update()
    {
        if (target)
        {
            transform.position = target.position;
        }
    }
}
