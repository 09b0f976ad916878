/*
 * An empty behaviour: adding it to an object adds no logic.
 */
using UnityEngine;

public class Raycaster : MonoBehaviour {
}
