using UnityEngine;

/// <summary>
/// On the "Main Camera": stops and restarts time and sound for the pause menu.
/// </summary>
public class GamePause : MonoBehaviour {

	public void gamePause () {
		Time.timeScale = 0f;
		AudioListener.pause = true;
	}

	public void gameResume () {
		Time.timeScale = 1f;
		AudioListener.pause = false;
	}
}
