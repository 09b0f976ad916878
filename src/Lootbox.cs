/*
 * Runs the lootbox and the mission-claim buttons. LootBoxGenerator draws a number from 1 to 99,
 * adds coins or gems to the stored totals and shows the popup with the amount; the animation and
 * particle methods only start visuals. Claim state lives in stored keys: Rewards marks a button's
 * key as claimed, and AlreadyRewarded enables each of the 21 claim buttons only when its condition
 * key exists and its claim key does not. Start sets the encryption key list, then refreshes the
 * buttons on build index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Lootbox : MonoBehaviour {

	public GameObject lootPopUp;
	public GameObject GemsLoot;
	public GameObject CoinsLoot;
	public Animator lootbox3D;

	/// <summary>
	/// Last drawn number, 1 to 99, which picks both the reward type and its size.
	/// </summary>
	private int lootRange;
	/// <summary>
	/// Stored total plus the reward, written back at once.
	/// </summary>
	private int lootCoins;
	private int lootGems;
	public GameObject lootParticle;

	void Start() {
		// Assigned before AlreadyRewarded reads any stored key.
		CryptograpicEncryption.keys = new string[]{ "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5" };
		if (SceneManager.GetActiveScene().buildIndex == 1) {
			AlreadyRewarded ();
		}
	}

	public void LootBoxGenerator(){
		// Integer Range excludes the maximum, so values run 1 to 99: 99 equally likely outcomes.
		lootRange = Random.Range (1, 100);
		if( lootRange >= 1 && lootRange <= 88){
			CoinsLoot.SetActive (true);
			GemsLoot.SetActive (false);
			// Four three-value bands give 250, 200, 150 or 100 coins, a 3 in 99 chance each; the
			// other 76 coin values give 50. Example: a draw of 62 shows 200x and raises a stored
			// 1000 to 1200.
			if (lootRange >= 51 && lootRange <= 53) {
				CoinsLoot.transform.GetChild (0).GetComponent<Text> ().text = 250.ToString () + "x";
				lootCoins = CryptograpicEncryption.GetInt ("totalCoinScore") + 250;
				CryptograpicEncryption.SetInt ("totalCoinScore", lootCoins);
			} else if (lootRange >= 61 && lootRange <= 63) {
				CoinsLoot.transform.GetChild (0).GetComponent<Text> ().text = 200.ToString () + "x";
				lootCoins = CryptograpicEncryption.GetInt ("totalCoinScore") + 200;
				CryptograpicEncryption.SetInt ("totalCoinScore", lootCoins);
			} else if (lootRange >= 71 && lootRange <= 73) {
				CoinsLoot.transform.GetChild (0).GetComponent<Text> ().text = 150.ToString () + "x";
				lootCoins = CryptograpicEncryption.GetInt ("totalCoinScore") + 150;
				CryptograpicEncryption.SetInt ("totalCoinScore", lootCoins);
			} else if (lootRange >= 81 && lootRange <= 83) {
				CoinsLoot.transform.GetChild (0).GetComponent<Text> ().text = 100.ToString () + "x";
				lootCoins = CryptograpicEncryption.GetInt ("totalCoinScore") + 100;
				CryptograpicEncryption.SetInt ("totalCoinScore", lootCoins);
			} else  {
				CoinsLoot.transform.GetChild (0).GetComponent<Text> ().text = 50.ToString () + "x";
				lootCoins = CryptograpicEncryption.GetInt ("totalCoinScore") + 50;
				CryptograpicEncryption.SetInt ("totalCoinScore", lootCoins);
			}
		}

		// Values 89 to 99 give gems, 11 in 99. The two ranges meet at 88/89, so exactly one branch
		// runs per draw.
		if ( lootRange >= 89 && lootRange <= 99 ){
			GemsLoot.SetActive (true);
			CoinsLoot.SetActive (false);
			// Draws of 99, 98, 97 and 96 give 7, 5, 3 and 2 gems, one chance each; 89 to 95 give 1
			// gem.
			if (lootRange == 99) {
				GemsLoot.transform.GetChild (0).GetComponent<Text> ().text = 7.ToString () + "x";
				lootGems = CryptograpicEncryption.GetInt ("totalGemsScore") + 7;
				CryptograpicEncryption.SetInt ("totalGemsScore", lootGems);
			} else if (lootRange == 98) {
				GemsLoot.transform.GetChild (0).GetComponent<Text> ().text = 5.ToString () + "x";
				lootGems = CryptograpicEncryption.GetInt ("totalGemsScore") + 5;
				CryptograpicEncryption.SetInt ("totalGemsScore", lootGems);
			} else if (lootRange == 97) {
				GemsLoot.transform.GetChild (0).GetComponent<Text> ().text = 3.ToString () + "x";
				lootGems = CryptograpicEncryption.GetInt ("totalGemsScore") + 3;
				CryptograpicEncryption.SetInt ("totalGemsScore", lootGems);
			} else if (lootRange == 96) {
				GemsLoot.transform.GetChild (0).GetComponent<Text> ().text = 2.ToString () + "x";
				lootGems = CryptograpicEncryption.GetInt ("totalGemsScore") + 2;
				CryptograpicEncryption.SetInt ("totalGemsScore", lootGems);
			} else {
				GemsLoot.transform.GetChild (0).GetComponent<Text> ().text = 1.ToString () + "x";
				lootGems = CryptograpicEncryption.GetInt ("totalGemsScore") + 1;
				CryptograpicEncryption.SetInt ("totalGemsScore", lootGems);
			}
		}
		// Saves before the popup opens, so the award is stored as soon as it is drawn.
		PlayerPrefs.Save ();
		lootPopUp.SetActive (true);
	}

	public void LootBoxClose(){
		// Needs an active object named LootboxText; only its label changes.
		GameObject.Find ("LootboxText").GetComponent<Text> ().text = "Lootbox Not Available";
	}

	public void LootboxPlay(){
		lootbox3D.Play ("BoxOpen");
	}


	public void LootboxParticle(){
		lootParticle.SetActive (true);
	}

	public void Rewards(string button) {
		// The button name doubles as the claim key, so a button must be named like M1Claim for
		// AlreadyRewarded to see its claim. GameObject.Find only finds active objects, and a
		// missing one throws before the key is written.
		GameObject.Find (button).GetComponent<Button> ().interactable = false;
		// AlreadyRewarded only tests HasKey, so the value 1 matters only by being present.
		CryptograpicEncryption.SetInt (button, 1);
		AlreadyRewarded();
	}

	/// <summary>
	/// Either an existing claim key or a missing condition key disables a button. Example: with
	/// isS1M1 stored and no M1Claim, M1Claim is clickable; after Rewards("M1Claim") it stays off.
	/// </summary>
	public void AlreadyRewarded() {
		//Missons
		if (CryptograpicEncryption.HasKey ("M1Claim") || !CryptograpicEncryption.HasKey ("isS1M1")) {
			GameObject.Find ("M1Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M1Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M2Claim") || !CryptograpicEncryption.HasKey ("isS1M2")) {
			GameObject.Find ("M2Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M2Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M3Claim") || !CryptograpicEncryption.HasKey ("isS1M3")) {
			GameObject.Find ("M3Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M3Claim").GetComponent<Button> ().interactable = true;
		}
		// Missions follow stage keys three to a stage: M4 to M6 wait on isS2M1 to isS2M3.
		if (CryptograpicEncryption.HasKey ("M4Claim") || !CryptograpicEncryption.HasKey ("isS2M1")) {
			GameObject.Find ("M4Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M4Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M5Claim") || !CryptograpicEncryption.HasKey ("isS2M2")) {
			GameObject.Find ("M5Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M5Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M6Claim") || !CryptograpicEncryption.HasKey ("isS2M3")) {
			GameObject.Find ("M6Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M6Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M7Claim") || !CryptograpicEncryption.HasKey ("isS3M1")) {
			GameObject.Find ("M7Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M7Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M8Claim") || !CryptograpicEncryption.HasKey ("isS3M2")) {
			GameObject.Find ("M8Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M8Claim").GetComponent<Button> ().interactable = true;
		}
		// Mission 9 waits on any stored totalSpentCoins and mission 10 on Robo1, instead of a
		// stage key.
		if (CryptograpicEncryption.HasKey ("M9Claim") || !CryptograpicEncryption.HasKey ("totalSpentCoins")) {
			GameObject.Find ("M9Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M9Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M10Claim") || !CryptograpicEncryption.HasKey ("Robo1")) {
			GameObject.Find ("M10Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M10Claim").GetComponent<Button> ().interactable = true;
		}
		// The stage pattern resumes with stage 4's second and third keys.
		if (CryptograpicEncryption.HasKey ("M11Claim") || !CryptograpicEncryption.HasKey ("isS4M2")) {
			GameObject.Find ("M11Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M11Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M12Claim") || !CryptograpicEncryption.HasKey ("isS4M3")) {
			GameObject.Find ("M12Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M12Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M13Claim") || !CryptograpicEncryption.HasKey ("isS5M1")) {
			GameObject.Find ("M13Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M13Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M14Claim") || !CryptograpicEncryption.HasKey ("isS5M2")) {
			GameObject.Find ("M14Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M14Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M15Claim") || !CryptograpicEncryption.HasKey ("isS5M3")) {
			GameObject.Find ("M15Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M15Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M16Claim") || !CryptograpicEncryption.HasKey ("isS6M1")) {
			GameObject.Find ("M16Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M16Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M17Claim") || !CryptograpicEncryption.HasKey ("isS6M2")) {
			GameObject.Find ("M17Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M17Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M18Claim") || !CryptograpicEncryption.HasKey ("isS6M3")) {
			GameObject.Find ("M18Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M18Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M19Claim") || !CryptograpicEncryption.HasKey ("isS7M1")) {
			GameObject.Find ("M19Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M19Claim").GetComponent<Button> ().interactable = true;
		}
		if (CryptograpicEncryption.HasKey ("M20Claim") || !CryptograpicEncryption.HasKey ("isS7M2")) {
			GameObject.Find ("M20Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M20Claim").GetComponent<Button> ().interactable = true;
		}
		// The last button follows isS7M3. A new mission needs its own block here and a button
		// named after its claim key.
		if (CryptograpicEncryption.HasKey ("M21Claim") || !CryptograpicEncryption.HasKey ("isS7M3")) {
			GameObject.Find ("M21Claim").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("M21Claim").GetComponent<Button> ().interactable = true;

		}
	}
}
