using UnityEngine;

public partial class CameraController : MonoBehaviour {

	// Targets of the slide camera's move and of its return, taken from slideCamPos and orignalCamPos.
	private Vector3 positionCam;
	private Vector3 oPositionCam;
}
