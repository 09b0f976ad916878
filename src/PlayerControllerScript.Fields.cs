using UnityEngine;

public partial class PlayerControllerScript : MonoBehaviour
{
	// Forward run speed and vertical jump and fall speed, kept between frames.
	private Vector3 velocity;
}
