/*
 * Moves between scenes behind a loading screen. Each loading entry hides its start text, shows
 * loading text and starts a coroutine that waits one second, begins an async load with activation
 * held back, and fills progBar from the load's progress. When progress reaches 0.9 it lets the new
 * scene activate. All these coroutines share ao, so only one load should run at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using DragonBones;

public class LoadSceneManager : MonoBehaviour {

	//loader
	public AsyncOperation ao ;
	public Image progBar;
	public GameObject loadingText;
	public GameObject startText;
	public GameObject loadingText2;
	public GameObject startText2;
	public GameObject skipButton;
	public UnityArmatureComponent dbAramatureData;
	public Text RandomText;
	public string[] RandText;
	public GameObject RewardPopUP;
	public GameObject NoRewardAwailable;

	private void Awake(){
		Application.targetFrameRate = 60;
	}

	void Start(){
		// Build index 0 starts loading at once. On index 4, LoadMovie is called after 39 seconds
		// of scaled time.
		if (SceneManager.GetActiveScene().buildIndex == 0) {
			LoadAnySceneLoading ();
		}

		if(SceneManager.GetActiveScene().buildIndex == 4) {
			Invoke("LoadMovie",39f);
		}
		// Every scene start restores normal time and unpaused audio, so a pause set elsewhere does
		// not carry over.
		Time.timeScale = 1.0f;
		AudioListener.volume = 1;
		AudioListener.pause = false;
	}

	public void LoadScene(int scene){
		SceneManager.LoadScene (scene);
		SceneManager.LoadScene (scene, LoadSceneMode.Single);

	}

	/// <summary>
	/// Synchronous load that first restores time scale, unloads unused assets and empties the
	/// object pool's collection.
	/// </summary>
	public void ClearLoad(int scene){
		Time.timeScale = 1.0f;
		Resources.UnloadUnusedAssets();
		ObjectPoolManagerM.Instance.objectsPool.Clear();
		SceneManager.LoadScene (scene, LoadSceneMode.Single);
		AudioListener.pause = false;
	}

	public void LoadAnySceneLoading(){
		StartCoroutine (LoadLevelRealProgress());
		startText.SetActive(false);
		loadingText.SetActive(true);
	}

	IEnumerator LoadLevelRealProgress(){
		// WaitForSeconds counts scaled time, so this wait only ends while timeScale is above zero.
		yield return new WaitForSeconds (1f);

		// Loads scene 1 once MoviePlayed is stored, otherwise scene 4.
		if (CryptograpicEncryption.HasKey ("MoviePlayed")) {
			ao = SceneManager.LoadSceneAsync (1); 
		} else {
			ao = SceneManager.LoadSceneAsync (4); 
		}
		// With activation held back, Unity stops progress at 0.9 and keeps isDone false, so this
		// loop only ends after the check below allows activation.
		ao.allowSceneActivation = false;

		while (!ao.isDone) {

			progBar.fillAmount = ao.progress;

			if (ao.progress <= .89f){
				loadingText.SetActive (true);
			}

			// Example: at progress 0.5 the bar is half full; at 0.9 it jumps to full and
			// activation finishes on later frames.
			if (ao.progress == .9f) {
				progBar.fillAmount = 1f;
				ao.allowSceneActivation = true;	
			}
			yield return null;
		}		
	}

	public void LoadMMainMenu(){
		StartCoroutine (LoadLevelRealProgressMenu());
		startText.SetActive(false);
		loadingText.SetActive(true);
	}

	IEnumerator LoadLevelRealProgressMenu(){
		yield return new WaitForSeconds (1);

		// Always targets scene 1, and clears assets and the pool once the load has begun.
		ao = SceneManager.LoadSceneAsync (1);
		Resources.UnloadUnusedAssets();
		ObjectPoolManagerM.Instance.objectsPool.Clear();
		ao.allowSceneActivation = false;

		while (!ao.isDone) {

			progBar.fillAmount = ao.progress;

			if (ao.progress <= .89f){
				loadingText.SetActive (true);
			}

			if (ao.progress == .9f) {
				progBar.fillAmount = 1f;
				ao.allowSceneActivation = true;	
			}
			yield return null;
		}		
	}

	public void LoadMainMenuPause(){
		// Set first because the coroutine's one-second scaled wait would never end while timeScale
		// is 0.
		Time.timeScale = 1.0f;
		StartCoroutine (LoadLevelRealProgressMenu2());
		startText2.SetActive(false);
		loadingText2.SetActive(true);
	}

	IEnumerator LoadLevelRealProgressMenu2(){
		yield return new WaitForSeconds (1);

		ao = SceneManager.LoadSceneAsync (1);
		Resources.UnloadUnusedAssets();
		ObjectPoolManagerM.Instance.objectsPool.Clear();
		ao.allowSceneActivation = false;

		while (!ao.isDone) {

			progBar.fillAmount = ao.progress;

			if (ao.progress <= .89f){
				loadingText2.SetActive (true);
			}

			if (ao.progress == .9f) {
				progBar.fillAmount = 1f;
				ao.allowSceneActivation = true;	
			}
			yield return null;
		}		
	}

	//Movie
	IEnumerator LoadLevelRealProgressMovie(){
		yield return new WaitForSeconds (1f);

		ao = SceneManager.LoadSceneAsync (1);
		ao.allowSceneActivation = false;

		while (!ao.isDone) {

			progBar.fillAmount = ao.progress;

			if (ao.progress <= .89f){
				loadingText.SetActive (true);
			}

			if (ao.progress == .9f) {
				progBar.fillAmount = 1f;
				ao.allowSceneActivation = true;	
			}
			yield return null;
		}	
	}

	public void LoadMovie(){
		dbAramatureData.animation.Stop (null);
		skipButton.SetActive (true);
		StartCoroutine (LoadLevelRealProgressMovie());
		startText.SetActive(false);
		loadingText.SetActive(true);
	}

	public void loadLext(){

	}


	public void GenTrack(){
		TrackGenerator.isTrack = true;
	}


	//UnityAds
	public void ShowInterstitialAds(){
		UnityAdvertisement.Instance.ShowInterstitial ();} 


	public void ShowRewardedAds(){
		// Shows the ad only when it reports ready and the device reaches a local or carrier
		// network. Time stops before it plays; otherwise the no-reward panel appears.
		if (UnityAdvertisement.Instance.IsReadyRewarded() && (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)) {
			Time.timeScale = 0f;
			SaveMeScript.isIntres = false;
			UnityAdvertisement.Instance.ShowRewarded ();
		} 
		else {
			NoRewardAwailable.SetActive (true);
		}
	}

	public void RewardPop(){
		RewardPopUP.SetActive (true);
	}


	public void Collect(){
		// Needs an active object named CoinsCounter with a Text, which then shows the stored
		// totalCoinScore.
		GameObject.Find ("CoinsCounter").GetComponent<Text> ().text = CryptograpicEncryption.GetInt ("totalCoinScore").ToString ();
	}

	public void ShareGame(){
		NShare.ShareAndroid ("I have played Chhota Rajini Game it is really Awesome game, recommending you to download now and Play! \n https://play.google.com/store/apps/details?id=com.bralaza.chhotarajini");
		PlayerPrefs.Save ();
	}

	public void RateGame(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.bralaza.chhotarajini");
		CryptograpicEncryption.SetInt ("ShareRate", 1);
		PlayerPrefs.Save ();
	}
}
