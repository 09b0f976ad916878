/*
 * Holds one static flag, isTrack, false until set, shared by all instances.
 */
using UnityEngine;

public class TrackGenerator : MonoBehaviour {
	public static bool isTrack;
}
