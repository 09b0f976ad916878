using UnityEngine;

public class HideBG : MonoBehaviour {

    bool isOnce = false;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Checked only once, in the first Update; hides this object in build index 1.
        if (!isOnce)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
                gameObject.SetActive(false);

            isOnce = true;
        }
    }
}
