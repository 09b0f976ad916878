using UnityEngine;

/// <summary>
/// Trigger of the slide camera: entering it starts the camera's move to the slide view, leaving it
/// starts the return. CameraController reads both flags and Animationevent.ResetSloMo clears them.
/// </summary>
public class SlomoTrigger : MonoBehaviour {

	public static bool clerp;
	public static bool clerpFinish;

	void OnTriggerEnter (Collider other) {
		clerp = true;
	}

	void OnTriggerExit (Collider other) {
		clerpFinish = true;
	}
}
