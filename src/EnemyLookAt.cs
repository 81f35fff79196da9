/*
 * Eases this object each LateUpdate toward a look target. The target is the main camera once
 * LevelManager's curAyuwokiDistance drops under lookThresold. Otherwise it is a point ahead of
 * EnemyController.instance: 2 ahead and 0.5 up when crawling, 1.3 ahead and 1.5 up when not.
 */
using UnityEngine;

public class EnemyLookAt : MonoBehaviour
{
    public float curDistance; // local current ayuwoki distance from camera
    public float lookThresold = 8f;

    private void LateUpdate()
    {
        curDistance = LevelManager.instance.curAyuwokiDistance;

        Vector3 point = Vector3.zero;

        if(curDistance < lookThresold)
        {
            point = Camera.main.transform.position;
        }
        else
        {
            if (EnemyController.instance.isCrawling)
            {
                point = EnemyController.instance.transform.position + (EnemyController.instance.transform.forward * 2f + Vector3.up * 0.5f);
            }
            else
            {
                point = EnemyController.instance.transform.position + (EnemyController.instance.transform.forward * 1.3f + Vector3.up * 1.5f);
            }
        }

        // Covers 9×deltaTime of the gap each frame, about 15% at 60 fps.
        transform.position = Vector3.Lerp(transform.position, point, Time.deltaTime * 9f);
    }
}
