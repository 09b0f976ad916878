using UnityEngine;
using UnityEngine.Networking;

public class CameraControllerM : NetworkBehaviour
{
    Transform target;
    public float smoothTime = 0.3F;

    // Use this for initialization
    void Start()
    {
    }

    Vector3 velocity = Vector3.zero;
    void LateUpdate()
    {
        // Re-resolved every frame: the local racer, whichever object this camera is on.
        foreach (Player player in FindObjectsOfType<Player>())
            if (player.isLocalPlayer)
                target = player.transform;

        // Point 3 units above and 3 behind the target, in its local space.
        var targetCameraPosition = target.TransformPoint(new Vector3(0, 3, -3));
        transform.position = Vector3.SmoothDamp(transform.position, targetCameraPosition, ref velocity,smoothTime);
    }
}
