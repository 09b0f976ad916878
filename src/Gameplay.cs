/*
 * Holds one static bool, isRunningOnTrain, false until code sets it.
 */
using UnityEngine;

public class Gameplay : MonoBehaviour {
	public static bool isRunningOnTrain;
}
