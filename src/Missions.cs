/*
 * Tracks seven sets of up to three missions, shows a popup when a mission is met and moves on to
 * the next set once the current one is done. Progress lives in keys that are read and written
 * through CryptograpicEncryption. isMSet1 picks the active set: it is absent for set 1, holds 2 to
 * 7 for the later sets, and 8 after the last. Per-mission flags such as isS2M3 record single
 * completions, and MSetNCompleted marks finished sets. Start fills the key array, then draws the
 * mission panel once. Update polls CoinDetection's per-run values and stored totals every frame
 * and writes new flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Missions : MonoBehaviour {

	/// <summary>
	/// Bar sprites for the panel: index 0 is drawn for an unfinished mission and index 1 for a
	/// finished one, so the array needs at least two entries.
	/// </summary>
	public Sprite[] missionTextBar;

	/// <summary>
	/// Popup for a just-completed mission. Its first child must carry a Text, which receives the
	/// mission's wording. MissionCompleted hides it again.
	/// </summary>
	public GameObject missionCompleted;
	/// <summary>
	/// Panel listing the current set's missions. AssignedMission hides it at start once
	/// MSet7Completed exists.
	/// </summary>
	public GameObject currentMissionSet;

	/// <summary>
	/// Unity runs Start before the first Update. So the five-entry static key array is filled
	/// before AssignedMission or any Update check reads stored progress through
	/// CryptograpicEncryption.
	/// </summary>
	void Start () {
		CryptograpicEncryption.keys = new string[5];
		CryptograpicEncryption.keys [0] = "KEY_PLACEHOLDER_0";
		CryptograpicEncryption.keys [1] = "KEY_PLACEHOLDER_1";
		CryptograpicEncryption.keys [2] = "KEY_PLACEHOLDER_2";
		CryptograpicEncryption.keys [3] = "KEY_PLACEHOLDER_3";
		CryptograpicEncryption.keys [4] = "KEY_PLACEHOLDER_4";

		// Within this class only Start calls AssignedMission. During play the bars and progress
		// counts keep the state from scene start, while popups announce new completions.
		AssignedMission ();
	} 
	
	// Update is called once per frame
	void Update () {
		// Once MSet7Completed exists, nothing below runs and all checks stop. Otherwise the
		// else-if chain on isMSet1 runs exactly one set's checks per frame.
		if (!CryptograpicEncryption.HasKey ("MSet7Completed")) {
			#region mission set 1
			// isMSet1 is absent until set 1 finishes, so absence selects set 1. Each mission block
			// first tests its own flag, so a mission fires its popup only once; the flag stays
			// stored, so it does not fire again in later runs.
			if (!CryptograpicEncryption.HasKey ("isMSet1")) {
				

				if (!CryptograpicEncryption.HasKey ("isS1M1")) {
					// currentScore is the live per-run value from CoinDetection. The mission
					// completes on the first frame it reaches 2000.
					if (CoinDetection.currentScore >= 2000) {
						CryptograpicEncryption.SetInt ("isS1M1", 1);
						// Writes prefs to disk right away, so the new flag survives an abrupt
						// quit.
						PlayerPrefs.Save ();
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Reach 2000m in one Run";
						// Hides the popup after 3 seconds. If two missions complete in the same
						// frame, the later text replaces the earlier one, and the first scheduled
						// hide closes the popup for both.
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS1M2")) {
					// Coins5000 is a stored running total, unlike the per-run CoinDetection
					// fields. For example, a stored 260 meets the 250 target.
					if (CryptograpicEncryption.GetInt ("Coins5000") >= 250) {
						CryptograpicEncryption.SetInt ("isS1M2", 1);
						PlayerPrefs.Save ();
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Collect 250 Coins";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS1M3")) {
					// Completion depends only on the S1M3 key existing, and that key is not
					// written in this class.
					if (CryptograpicEncryption.HasKey ("S1M3")) {
						CryptograpicEncryption.SetInt ("isS1M3", 1);
						PlayerPrefs.Save ();
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Use SaveMe Once";
						Invoke ("MissionCompleted", 3f);
					}
				}
				// Once all three flags exist, isMSet1 becomes 2, and from the next frame the chain
				// routes to set 2. MSet1Completed records the finished set.
				if (CryptograpicEncryption.HasKey ("isS1M1") && CryptograpicEncryption.HasKey ("isS1M2") && CryptograpicEncryption.HasKey ("isS1M3"))
				{
					CryptograpicEncryption.SetInt ("isMSet1", 2);
					CryptograpicEncryption.SetInt ("MSet1Completed", 1);
					// Removes the PlayerPrefs entry named Coins5000 by that raw name. Set 7 later
					// compares Coins5000 with 5000.
					PlayerPrefs.DeleteKey ("Coins5000");
					PlayerPrefs.Save ();
				}
			} 
			#endregion
			#region mission set 2 (1)
			else if (CryptograpicEncryption.GetInt ("isMSet1") == 2) {
				// Set 2 mixes per-run values (coins, gems) with the stored Jump20 total. Unlike
				// set 1, these blocks do not call PlayerPrefs.Save themselves.
				if (!CryptograpicEncryption.HasKey ("isS2M1")) {
					if (CoinDetection.currentCoinsScore >= 200) {
						CryptograpicEncryption.SetInt ("isS2M1", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Collect 200 Coins in One Run";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS2M2")) {
					// Jump20 is a stored total, so hurdles add up across runs until it reaches
					// 100.
					if (CryptograpicEncryption.GetInt ("Jump20") >= 100) {
						CryptograpicEncryption.SetInt ("isS2M2", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Jump Over 100 Hurdles";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS2M3")) {
					// Gem count for the current run; for example, 2 gems in one run completes it.
					if (CoinDetection.currentGemScore >= 2) {
						CryptograpicEncryption.SetInt ("isS2M3", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Collect 2 Gems in One Run";
						Invoke ("MissionCompleted", 3f);
					}
				}
				// Advancing writes 3 to isMSet1, which selects the set 3 branch from the next
				// frame on.
				if (CryptograpicEncryption.HasKey ("isS2M1") && CryptograpicEncryption.HasKey ("isS2M2") && CryptograpicEncryption.HasKey ("isS2M3"))
				{
					CryptograpicEncryption.SetInt ("isMSet1", 3);
					CryptograpicEncryption.SetInt ("MSet2Completed", 1);
				}
			}
			#endregion
			#region mission set 3 (2)
			else if (CryptograpicEncryption.GetInt ("isMSet1") == 3) {
				if (!CryptograpicEncryption.HasKey ("isS3M1")) {
					// Like S1M3, only the presence of S3M1 is tested; this class never writes it.
					if (CryptograpicEncryption.HasKey ("S3M1")) {
						CryptograpicEncryption.SetInt ("isS3M1", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Use SaveMe Twice in One Run";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS3M2")) {
					if (CoinDetection.currentCoinsScore >= 500) {
						CryptograpicEncryption.SetInt ("isS3M2", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Collect 500 Coins in One Run";
						Invoke ("MissionCompleted", 3f);
					}
				}
				// The third condition is the presence of totalSpentCoins rather than an isS3M3
				// flag. AssignedMission uses the same key to mark set 3's third bar as done.
				if (CryptograpicEncryption.HasKey ("isS3M1") && CryptograpicEncryption.HasKey ("isS3M2") && CryptograpicEncryption.HasKey ("totalSpentCoins"))
				{
					CryptograpicEncryption.SetInt ("isMSet1", 4);
					CryptograpicEncryption.SetInt ("MSet3Completed", 1);
				}
			} 
			#endregion
			#region mission set 4 (3)
			else if (CryptograpicEncryption.GetInt ("isMSet1") == 4) {
				// Set 4's first mission has no flag block here. Its completion is the Robo1 key,
				// tested in the advance check below.
				if (!CryptograpicEncryption.HasKey ("isS4M2")) {
					// The comparison is ==, so the check succeeds only on frames where the run's
					// power-up counter is exactly 3.
					if (CoinDetection.powerUpsCounter == 3) {
						CryptograpicEncryption.SetInt ("isS4M2", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Collect 3 PowerUps in One Run";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS4M3")) {
					// Needs a score of at least 1000 while isCoinCollected is still false. Once a
					// coin is collected in the run, this stays unmet however far the score goes.
					if (CoinDetection.currentScore >= 1000 && CoinDetection.isCoinCollected == false && CoinDetection.currentScore>1) {
						CryptograpicEncryption.SetInt ("isS4M3", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "1000m without Collecting Coins";
						Invoke ("MissionCompleted", 3f);
					}
				}
				// Robo1 is the same key the panel checks for set 4's first bar. The set advances
				// when it exists together with both flags.
				if (CryptograpicEncryption.HasKey ("Robo1") && CryptograpicEncryption.HasKey ("isS4M2") && CryptograpicEncryption.HasKey ("isS4M3"))
				{
					CryptograpicEncryption.SetInt ("isMSet1", 5);
					CryptograpicEncryption.SetInt ("MSet4Completed", 1);
				}
			}
			#endregion
			#region mission set 5 (4)
			else if (CryptograpicEncryption.GetInt ("isMSet1") == 5) {
				if (!CryptograpicEncryption.HasKey ("isS5M1")) {
					// Also an exact match: the counter must equal 5 on some frame while set 5 is
					// active.
					if (CoinDetection.powerUpsCounter == 5) {
						CryptograpicEncryption.SetInt ("isS5M1", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Collect 5 PowerUps in One Run";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS5M2")) {
					if (CoinDetection.currentScore >= 5000) {
						CryptograpicEncryption.SetInt ("isS5M2", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Reach 5000m in one Run";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS5M3")) {
					// Dodge25 is a stored total across runs, compared with 200.
					if (CryptograpicEncryption.GetInt ("Dodge25")>=200) {
						CryptograpicEncryption.SetInt ("isS5M3", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Dodge 200 Barriers";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (CryptograpicEncryption.HasKey ("isS5M1") && CryptograpicEncryption.HasKey ("isS5M2") && CryptograpicEncryption.HasKey ("isS5M3"))
				{
					CryptograpicEncryption.SetInt ("isMSet1", 6);
					CryptograpicEncryption.SetInt ("MSet5Completed", 1);
				}
			}
			#endregion
			#region mission set 6 (5)
			else if (CryptograpicEncryption.GetInt ("isMSet1") == 6) {
				if (!CryptograpicEncryption.HasKey ("isS6M1")) {
					// PowerCount is a stored total, unlike the per-run powerUpsCounter used in
					// sets 4 and 5.
					if (CryptograpicEncryption.GetInt ("PowerCount") >= 20) {
						CryptograpicEncryption.SetInt ("isS6M1", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Collect 20 PowerUps";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS6M2")) {
					if (CoinDetection.currentCoinsScore >= 2500) {
						CryptograpicEncryption.SetInt ("isS6M2", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Collect 2500 Coins in One Run";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS6M3")) {
					if (CoinDetection.currentScore >= 10000) {
						CryptograpicEncryption.SetInt ("isS6M3", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Reach 10000m in one Run";
						Invoke ("MissionCompleted", 3f);
					}
				}
				// Writes 7 to isMSet1, which selects set 7 from the next frame on.
				if (CryptograpicEncryption.HasKey ("isS6M1") && CryptograpicEncryption.HasKey ("isS6M2") && CryptograpicEncryption.HasKey ("isS6M3"))
				{
					CryptograpicEncryption.SetInt ("isMSet1", 7);
					CryptograpicEncryption.SetInt ("MSet6Completed", 1);
				}
			}
			#endregion
			#region mission set 7 (6)
			else if (CryptograpicEncryption.GetInt ("isMSet1") == 7) {
				if (!CryptograpicEncryption.HasKey ("isS7M1")) {
					// Jump50 is a separate stored key from set 2's Jump20, compared here with 300.
					if (CryptograpicEncryption.GetInt ("Jump50") >= 300) {
						CryptograpicEncryption.SetInt ("isS7M1", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Jump Over 300 Hurdles";
						Invoke ("MissionCompleted", 3f);
					}
				}
				if (!CryptograpicEncryption.HasKey ("isS7M2")) {
					// Reads Coins5000 again, the same name whose PlayerPrefs entry was deleted
					// when set 1 finished.
					if (CryptograpicEncryption.GetInt ("Coins5000") >= 5000) {
						CryptograpicEncryption.SetInt ("isS7M2", 1);
						missionCompleted.SetActive (true);
						missionCompleted.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "Collect 5000 Coins";
						Invoke ("MissionCompleted", 3f);
					}
				}
				// Also requires isS7M3, which this class reads but never writes. When the check
				// passes, isMSet1 becomes 8, which matches no branch, and MSet7Completed stops
				// every check in Update.
				if (CryptograpicEncryption.HasKey ("isS7M1") && CryptograpicEncryption.HasKey ("isS7M2") && CryptograpicEncryption.HasKey ("isS7M3"))
				{
					CryptograpicEncryption.SetInt ("isMSet1", 8);
					CryptograpicEncryption.SetInt ("MSet7Completed", 1);
				}
			}
			#endregion
		}
	}

	/// <summary>
	/// Fills the panel from stored progress. For the active set it sets the three mission texts and
	/// the SetNumber label, then gives each bar sprite 1 if its completion key exists and sprite 0
	/// otherwise.
	/// </summary>
	void AssignedMission(){
		// There is no return after hiding the panel, so the chain below still runs. With isMSet1
		// at 8, no branch matches and the texts stay as they were.
		if (CryptograpicEncryption.HasKey ("MSet7Completed")) {
			currentMissionSet.SetActive (false);
		}
		// GameObject.Find returns only active objects, so every named UI object must be active
		// when Start runs. Counted missions show the target, then the stored count; for example, a
		// stored 40 gives "Collect 250/40 Coins".
		if (!CryptograpicEncryption.HasKey ("isMSet1")) {
			GameObject.Find ("CurrentMission1Text").GetComponent<Text> ().text = "Reach 2000m in one Run";
			GameObject.Find ("CurrentMission2Text").GetComponent<Text> ().text = "Collect 250/" + CryptograpicEncryption.GetInt ("Coins5000") + " Coins";
			GameObject.Find ("CurrentMission3Text").GetComponent<Text> ().text = "Use SaveMe Once";
			GameObject.Find ("SetNumber").GetComponent<Text> ().text = "Mission 1";

			// Bar choice follows the same flag that Update writes when it shows this mission's
			// popup.
			if (!CryptograpicEncryption.HasKey ("isS1M1")) {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar[0];
			} else {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar[1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS1M2")) {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar[0];
			} else {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar[1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS1M3")) {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar[0];
			} else {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar[1];
			} 
		} else if (CryptograpicEncryption.GetInt ("isMSet1") == 2) {
			GameObject.Find ("CurrentMission1Text").GetComponent<Text> ().text = "Collect 200 Coins in One Run";
			// Shows the stored Jump20 count against the 100 target that Update compares it with.
			GameObject.Find ("CurrentMission2Text").GetComponent<Text> ().text = "Jump Over 100/" + CryptograpicEncryption.GetInt ("Jump20") + " Hurdles";
			GameObject.Find ("CurrentMission3Text").GetComponent<Text> ().text = "Collect 2 Gems in One Run";
			GameObject.Find ("SetNumber").GetComponent<Text> ().text = "Mission 2";
			if (!CryptograpicEncryption.HasKey ("isS2M1")) {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS2M2")) {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS2M3")) {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [1];
			}
		} else if (CryptograpicEncryption.GetInt ("isMSet1") == 3) {
			GameObject.Find ("CurrentMission1Text").GetComponent<Text> ().text = "Use SaveMe Twice in One Run";
			GameObject.Find ("CurrentMission2Text").GetComponent<Text> ().text = "Collect 500 Coins in One Run";
			// The text shows the stored SpentCoins count, while the third bar below is decided by
			// whether totalSpentCoins exists.
			GameObject.Find ("CurrentMission3Text").GetComponent<Text> ().text = "Spend 1500/" + CryptograpicEncryption.GetInt ("SpentCoins") + " Coins in Inventory";
			GameObject.Find ("SetNumber").GetComponent<Text> ().text = "Mission 3";
			if (!CryptograpicEncryption.HasKey ("isS3M1")) {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS3M2")) {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			// Uses the same presence test as set 3's advance check in Update.
			if (!CryptograpicEncryption.HasKey ("totalSpentCoins")) {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [1];
			}
		} else if (CryptograpicEncryption.GetInt ("isMSet1") == 4) {
			GameObject.Find ("CurrentMission1Text").GetComponent<Text> ().text = "Unlock Chitti Character";
			GameObject.Find ("CurrentMission2Text").GetComponent<Text> ().text = "Collect 3 PowerUps in One Run";
			GameObject.Find ("CurrentMission3Text").GetComponent<Text> ().text = "1000m without Collecting Coins";
			GameObject.Find ("SetNumber").GetComponent<Text> ().text = "Mission 4";
			// The first bar of set 4 is marked done by the Robo1 key, not by an isS4M1 flag.
			if (!CryptograpicEncryption.HasKey ("Robo1")) {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [1];
			}
			if (!CryptograpicEncryption.HasKey ("isS4M2")) {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS4M3")) {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [1];
			}
		} else if (CryptograpicEncryption.GetInt ("isMSet1") == 5) {
			GameObject.Find ("CurrentMission1Text").GetComponent<Text> ().text = "Collect 5 PowerUps in One Run";
			GameObject.Find ("CurrentMission2Text").GetComponent<Text> ().text = "Reach 5000m in one Run";
			// Dodge25 is the same stored total that Update compares with 200.
			GameObject.Find ("CurrentMission3Text").GetComponent<Text> ().text = "Dodge 200/"+CryptograpicEncryption.GetInt("Dodge25")+" Barriers";
			GameObject.Find ("SetNumber").GetComponent<Text> ().text = "Mission 5";
			if (!CryptograpicEncryption.HasKey ("isS5M1")) {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS5M2")) {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS5M3")) {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [1];
			}
		} else if (CryptograpicEncryption.GetInt ("isMSet1") == 6) {
			// PowerCount is the same stored total that Update compares with 20.
			GameObject.Find ("CurrentMission1Text").GetComponent<Text> ().text = "Collect 20/"+CryptograpicEncryption.GetInt("PowerCount")+" PowerUps";
			GameObject.Find ("CurrentMission2Text").GetComponent<Text> ().text = "Collect 2500 Coins in One Run";
			GameObject.Find ("CurrentMission3Text").GetComponent<Text> ().text = "Reach 10000m in one Run";
			GameObject.Find ("SetNumber").GetComponent<Text> ().text = "Mission 6";
			if (!CryptograpicEncryption.HasKey ("isS6M1")) {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS6M2")) {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS6M3")) {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [1];
			}
		} else if (CryptograpicEncryption.GetInt ("isMSet1") == 7) {
			// Both counted missions here show the stored totals that Update compares with 300 and
			// 5000.
			GameObject.Find ("CurrentMission1Text").GetComponent<Text> ().text = "Jump Over 300/"+CryptograpicEncryption.GetInt("Jump50")+" Hurdles";
			GameObject.Find ("CurrentMission2Text").GetComponent<Text> ().text = "Collect 5000/"+CryptograpicEncryption.GetInt("Coins5000")+" Coins";
			GameObject.Find ("CurrentMission3Text").GetComponent<Text> ().text = "One Full Upgrade PowerUp";
			GameObject.Find ("SetNumber").GetComponent<Text> ().text = "Mission 7";
			if (!CryptograpicEncryption.HasKey ("isS7M1")) {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission1").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			if (!CryptograpicEncryption.HasKey ("isS7M2")) {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission2").GetComponent<Image> ().sprite = missionTextBar [1];
			} 
			// The third bar follows isS7M3, the flag that set 7's advance check in Update also
			// requires.
			if (!CryptograpicEncryption.HasKey ("isS7M3")) {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [0];
			} else {
				GameObject.Find ("CurrentMission3").GetComponent<Image> ().sprite = missionTextBar [1];
			}
		}
	}
	/// <summary>
	/// Runs 3 seconds after each Invoke from Update and hides the popup. With several pending
	/// calls, the first one to run closes the popup.
	/// </summary>
	void MissionCompleted(){
		missionCompleted.SetActive (false);
	}
}
