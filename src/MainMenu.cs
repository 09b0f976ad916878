/*
 * Runs the main menu's sliding settings bar and its sound and music toggles. Start stores
 * "MoviePlayed" once and shows whichever mute or unmute button matches the static flags, which
 * outlive this component. Button handlers set a show or hide flag, and Update eases the bar toward
 * the matching anchor every frame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// The show and hide handlers set exactly one of these, so the bar moves toward one anchor at a
	/// time.
	/// </summary>
	bool settingPopupShow;
	bool settingPopupHide;

	public GameObject SettingBar;
	public GameObject SettingBarPosUp;
	public GameObject SettingBarPosDown;

	public GameObject MuteBtn;
	public GameObject UnMuteBtn;

	public GameObject MuteBtnMusic;
	public GameObject UnMuteBtnMusic;
	public static bool isSound = true;
	public static bool isMusic = true;

	public static bool isCoinSound = true;

	void Start ()
	{
		// Written only when absent, so an existing value is kept.
		if (!CryptograpicEncryption.HasKey ("MoviePlayed")) {
			CryptograpicEncryption.SetInt ("MoviePlayed", 1);
		}
		if (isSound) {
			MuteBtn.SetActive (true);
			UnMuteBtn.SetActive (false);
		} else {
			MuteBtn.SetActive (false);
			UnMuteBtn.SetActive (true);
		}
		if (isMusic) {
			MuteBtnMusic.SetActive (true);
			UnMuteBtnMusic.SetActive (false);

		} else {
			MuteBtnMusic.SetActive (false);
			UnMuteBtnMusic.SetActive (true);
		}


        
	}

	void Update ()
	{
		if (settingPopupShow) {
			Vector3 TargetPos = new Vector3 (SettingBarPosDown.transform.position.x, SettingBarPosDown.transform.position.y, SettingBarPosDown.transform.position.z);
			// Moves 8×deltaTime of the remaining distance per frame, about 0.13 at 60 fps, so the
			// bar slows near the anchor and keeps easing while the flag stays set.
			SettingBar.transform.position = Vector3.Lerp (SettingBar.transform.position, TargetPos, 8f * Time.deltaTime);
		}
		if (settingPopupHide) {
			Vector3 TargetPos = new Vector3 (SettingBarPosUp.transform.position.x, SettingBarPosUp.transform.position.y, SettingBarPosUp.transform.position.z);
			SettingBar.transform.position = Vector3.Lerp (SettingBar.transform.position, TargetPos, 8f * Time.deltaTime);
		}
	}



	public void SettingPopShow ()
	{
		settingPopupHide = false;
		settingPopupShow = true;
	}
	public void SettingPopHide ()
	{
		settingPopupHide = true;
		settingPopupShow = false;
	}

	public void MuteSound ()
	{
		MuteBtn.SetActive (false);
		UnMuteBtn.SetActive (true);
		isSound = false;
		// Coin sound follows the general sound toggle in both directions.
		isCoinSound = false;
	}
	public void UnMuteSound ()
	{
		MuteBtn.SetActive (true);
		UnMuteBtn.SetActive (false);
		isSound = true;
		isCoinSound = true;
	}

	public void MuteMusic ()
	{
		MuteBtnMusic.SetActive (false);
		UnMuteBtnMusic.SetActive (true);
		isMusic = false;
	}
	public void UnMuteMusic ()
	{
		MuteBtnMusic.SetActive (true);
		UnMuteBtnMusic.SetActive (false);
		isMusic = true;

	}

}
