using UnityEngine;

/// <summary>
/// Reads swipes from the finger (the mouse in Unity's terms). A press and release further apart
/// than minSwipeLength is a swipe in the nearest of eight directions, true in the frame of the
/// release only. Needs one instance in the scene to note where each press starts.
/// </summary>
public class SwipeManager : MonoBehaviour
{
	public static float minSwipeLength = 50f;
	static Vector3 pressPosition;

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			pressPosition = Input.mousePosition;
		}
	}

	// Directions counted anticlockwise from right in steps of 45 degrees: 0 right, 2 up, 4 left, 6 down.
	static bool IsSwiping (int direction)
	{
		if (!Input.GetMouseButtonUp (0)) {
			return false;
		}
		Vector3 swipe = Input.mousePosition - pressPosition;
		if (swipe.magnitude < minSwipeLength) {
			return false;
		}
		int nearest = Mathf.RoundToInt (Mathf.Atan2 (swipe.y, swipe.x) * Mathf.Rad2Deg / 45f);
		return (nearest + 8) % 8 == direction;
	}

	public static bool IsSwipingRight () { return IsSwiping (0); }
	public static bool IsSwipingUpRight () { return IsSwiping (1); }
	public static bool IsSwipingUp () { return IsSwiping (2); }
	public static bool IsSwipingUpLeft () { return IsSwiping (3); }
	public static bool IsSwipingLeft () { return IsSwiping (4); }
	public static bool IsSwipingDownLeft () { return IsSwiping (5); }
	public static bool IsSwipingDown () { return IsSwiping (6); }
	public static bool IsSwipingDownRight () { return IsSwiping (7); }
}
