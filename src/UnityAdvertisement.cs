using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's wrapper of the ads service. Callers stop time before showing an ad; time runs again
/// when the ad ends, and a finished rewarded ad offered by the save-me prompt revives the run.
/// </summary>
public class UnityAdvertisement
{
	const string rewardedPlacement = "rewardedVideo";
	const string interstitialPlacement = "video";

	private static UnityAdvertisement instance = null;
	public static UnityAdvertisement Instance {
		get {
			if (instance == null) {
				instance = new UnityAdvertisement ();
			}
			return instance;
		}
	}

	public bool IsReadyRewarded () {
		return Advertisement.IsReady (rewardedPlacement);
	}

	public bool IsReadyInterstitial () {
		return Advertisement.IsReady (interstitialPlacement);
	}

	public void ShowRewarded () {
		Advertisement.Show (rewardedPlacement, new ShowOptions { resultCallback = HandleRewardedResult });
	}

	public void ShowInterstitial () {
		Advertisement.Show (interstitialPlacement, new ShowOptions { resultCallback = HandleResult });
	}

	void HandleResult (ShowResult result) {
		Time.timeScale = 1f;
	}

	void HandleRewardedResult (ShowResult result) {
		Time.timeScale = 1f;
		if (result == ShowResult.Finished && SaveMeScript.isSaveMeReward) {
			Object.FindObjectOfType<SaveMeScript> ().SaveMeAction ();
		}
	}
}
