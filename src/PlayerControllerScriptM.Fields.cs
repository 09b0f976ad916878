using UnityEngine;
using UnityEngine.Networking;

public partial class PlayerControllerScriptM : NetworkBehaviour
{
    // Forward run speed and vertical jump and fall speed, kept between frames.
    Vector3 velocity;
}
