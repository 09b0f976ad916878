using UnityEngine;

public class HurdleRand : MonoBehaviour {

    public static int hRand;

    // Use this for initialization
    void Start () {

        // Int Range excludes the max, giving 0 to 17; each Start overwrites the shared value.
        hRand = Random.Range(0, 18);
	}
}
