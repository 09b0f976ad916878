/*
 * Each frame after movement, turns this object so its forward axis points along the line from the
 * main camera to it.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    private Transform mainCamera;

    void Start()
    {
        mainCamera = Camera.main.transform;
    }

    void LateUpdate()
    {
        if (mainCamera == null)
        {
            return;
        }

        transform.rotation = Quaternion.LookRotation(transform.position - mainCamera.position);
    }
}
