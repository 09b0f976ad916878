/*
 * Places the camera behind target with SmoothDamp, using an offset chosen from vehicle mode and
 * the selected character. While SlomoTrigger.clerp is set, following stops and the camera instead
 * lerps toward slideCamPos. When clerpFinish is raised, the camera eases back toward
 * orignalCamPos.
 */
using UnityEngine;

public partial class CameraController : MonoBehaviour {

	public Transform target;

	public float smoothTime = 0.3F;

	public Transform slideCamPos;
	public Transform orignalCamPos;

	private Vector3 velocity = Vector3.zero;
	private float vmCamPosY;
	private float vmCamPosZ;


	void Start () {
		UpdateCameraPosition ();
	}

	void Update () {
		CameraLerp ();
	}

	/// <summary>
	/// In vehicle mode with character 0 or 1, neither branch matches, so the offset keeps its
	/// previous value, which is zero before any assignment.
	/// </summary>
	public void UpdateCameraPosition(){
		if (!CollectableItems.isVehicleMode) {
			vmCamPosZ = -3;
			vmCamPosY = 3;
		} else {
			if (CryptograpicEncryption.GetInt ("selectedCharacter") == 2) {
				vmCamPosZ = -10.7f;
				vmCamPosY = 9.6f;
			}

			if (CryptograpicEncryption.GetInt ("selectedCharacter") == 3 || CryptograpicEncryption.GetInt ("selectedCharacter") == 4) {
				vmCamPosZ = -5f;
				vmCamPosY = 3;
			}
		}
	}

	void LateUpdate ()
	{
		if (!SlomoTrigger.clerp) {
			// The offset is in target's local space; on foot, for example, it is 3 units up and 3
			// behind.
			Vector3 targetPosition = target.TransformPoint(new Vector3(0, vmCamPosY, vmCamPosZ));
			transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
		}
	}

	private void CameraLerp(){
		if (SlomoTrigger.clerp) {
			positionCam = new Vector3 (slideCamPos.position.x, slideCamPos.position.y, slideCamPos.position.z);
			transform.position = Vector3.Lerp (transform.position, positionCam, Time.deltaTime * 5);
			transform.rotation = Quaternion.Slerp (transform.rotation, slideCamPos.rotation, Time.deltaTime * 5);
		}
		if (SlomoTrigger.clerpFinish) {
			oPositionCam = new Vector3 (orignalCamPos.position.x, orignalCamPos.position.y, orignalCamPos.position.z);
			transform.rotation = Quaternion.Euler (16.637f, 1.264f, -0.125f);
			transform.position = Vector3.Lerp (transform.position, oPositionCam, Time.deltaTime * 2);
			transform.rotation = Quaternion.Slerp (transform.rotation, orignalCamPos.rotation, Time.deltaTime * 2);
			// Clearing both flags makes this branch run for a single frame; LateUpdate in that
			// same frame sees clerp false and resumes following.
			SlomoTrigger.clerp = false;
			SlomoTrigger.clerpFinish = false;
		}
	}
}
