/*
 * Runs the gem-priced character shop: it shows the stored gem balance and labels each of four
 * characters as Owned, Buy or No Gems. On purchase it deducts gems, records ownership, selects
 * that character and a level, saves PlayerPrefs and refreshes the labels. Every value goes through
 * CryptograpicEncryption, so Start fills its keys array before the first read. Ownership is the
 * presence of a character's key, and all but the first character also need the Village key.
 * Charactershop raises isCharacterShop and clears the item and level shop flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterShop : MonoBehaviour {
	/// <summary>
	/// Scratch value holding the balance after a purchase, before it is written back.
	/// </summary>
	private int totalGems;
	private int totalCoins;
	public GameObject IAPPopup;
	public GameObject GemsCounter;
	public GameObject msgPopup;
	/// <summary>
	/// Static so other scripts can read it; Awake clears it whenever this object loads.
	/// </summary>
	public static bool isCharacterShop = false;

	void Awake(){
		isCharacterShop = false;
	}

	void Start () {
		CryptograpicEncryption.keys = new string[5];
		CryptograpicEncryption.keys [0] = "KEY_PLACEHOLDER_0";
		CryptograpicEncryption.keys [1] = "KEY_PLACEHOLDER_1";
		CryptograpicEncryption.keys [2] = "KEY_PLACEHOLDER_2";
		CryptograpicEncryption.keys [3] = "KEY_PLACEHOLDER_3";
		CryptograpicEncryption.keys [4] = "KEY_PLACEHOLDER_4";
		InitializePowerCoinGems ();
	}

	private void InitializePowerCoinGems(){
		// With no stored total, the label falls back to the static
		// ObstacleDetection.totalGemsScore.
		if (CryptograpicEncryption.HasKey ("totalGemsScore")) {
			GemsCounter.GetComponent<Text> ().text = CryptograpicEncryption.GetInt ("totalGemsScore").ToString ();
		} else {
			GemsCounter.GetComponent<Text> ().text = ObstacleDetection.totalGemsScore.ToString ();
		}
	}

	/// <summary>
	/// Looks up UI objects by name with GameObject.Find, which only finds active objects, so the
	/// shop panel must be active when this runs. Prices are fixed here: Robo1 25, Shivaji 30, Basha
	/// 35 and Kabali 40 gems.
	/// </summary>
	public void CharacterInfo(){
		if (CryptograpicEncryption.HasKey ("Robo1")) {
			GameObject.Find ("Robo1ButtonText").GetComponent<Text> ().text = "Owned";
			GameObject.Find ("Robo1Value").GetComponent<Text> ().text = "Owned";
			GameObject.Find ("Robo1BuyButton").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("Robo1Value").GetComponent<Text> ().text = 25.ToString () + " Gems";
			// Only the label changes; the button stays interactable, and each buy method rechecks
			// the balance.
			if (CryptograpicEncryption.GetInt ("totalGemsScore") >= 25) {
				GameObject.Find ("Robo1ButtonText").GetComponent<Text> ().text = "Buy";
			} else {
				GameObject.Find ("Robo1ButtonText").GetComponent<Text> ().text = "No Gems";
			}
		}

		if (CryptograpicEncryption.HasKey ("Shivaji")) {
			GameObject.Find ("ShivajiButtonText").GetComponent<Text> ().text = "Owned";
			GameObject.Find ("ShivajiValue").GetComponent<Text> ().text = "Owned";
			GameObject.Find ("ShivajiBuyButton").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("ShivajiValue").GetComponent<Text> ().text = 30.ToString () + " Gems";
			if (CryptograpicEncryption.GetInt ("totalGemsScore") >= 30) {
				GameObject.Find ("ShivajiButtonText").GetComponent<Text> ().text = "Buy";
			} else {
				GameObject.Find ("ShivajiButtonText").GetComponent<Text> ().text = "No Gems";
			}
		}

		if (CryptograpicEncryption.HasKey ("Basha")) {
			GameObject.Find ("BashaButtonText").GetComponent<Text> ().text = "Owned";
			GameObject.Find ("BashaValue").GetComponent<Text> ().text = "Owned";
			GameObject.Find ("BashaBuyButton").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("BashaValue").GetComponent<Text> ().text = 35.ToString () + " Gems";
			if (CryptograpicEncryption.GetInt ("totalGemsScore") >= 35) {
				GameObject.Find ("BashaButtonText").GetComponent<Text> ().text = "Buy";
			} else {
				GameObject.Find ("BashaButtonText").GetComponent<Text> ().text = "No Gems";
			}
		}

		if (CryptograpicEncryption.HasKey ("Kabali")) {
			GameObject.Find ("KabaliButtonText").GetComponent<Text> ().text = "Owned";
			GameObject.Find ("KabaliValue").GetComponent<Text> ().text = "Owned";
			GameObject.Find ("KabaliBuyButton").GetComponent<Button> ().interactable = false;
		} else {
			GameObject.Find ("KabaliValue").GetComponent<Text> ().text = 40.ToString () + " Gems";
			if (CryptograpicEncryption.GetInt ("totalGemsScore") >= 40) {
				GameObject.Find ("KabaliButtonText").GetComponent<Text> ().text = "Buy";
			} else {
				GameObject.Find ("KabaliButtonText").GetComponent<Text> ().text = "No Gems";
			}
		}
	}

	/// <summary>
	/// Does not check ownership itself; CharacterInfo disables the button once the Robo1 key
	/// exists. For example, 32 gems leaves 7 and selects character 1 and level 0.
	/// </summary>
	public void BuyRobo1(){
		if (CryptograpicEncryption.GetInt ("totalGemsScore") >= 25) {
			totalGems = CryptograpicEncryption.GetInt ("totalGemsScore") - 25;
			CryptograpicEncryption.SetInt ("Robo1", 1);
			CryptograpicEncryption.SetInt ("totalGemsScore", totalGems);
			CryptograpicEncryption.SetInt ("selectedCharacter", 1);
			CryptograpicEncryption.SetInt ("selectedLevel", 0);
			PlayerPrefs.Save ();
			// Refreshes after saving so the labels and the gem counter show the new balance and
			// the Owned state.
			CharacterInfo ();
			InitializePowerCoinGems ();
			GameObject.Find ("BuySound").GetComponent<AudioSource> ().Play ();
			// HasKey("Robo1") is already true at this point, so the mission step moves from 4 to 5
			// only when isMSet1 is 4 and both the isS4M2 and isS4M3 keys exist.
			if (CryptograpicEncryption.GetInt ("isMSet1") == 4 && CryptograpicEncryption.HasKey ("Robo1") && CryptograpicEncryption.HasKey ("isS4M2") && CryptograpicEncryption.HasKey ("isS4M3")) {
				CryptograpicEncryption.SetInt ("isMSet1", 5);
				CryptograpicEncryption.SetInt ("MSet4Completed", 1);
			}
		} else {
			GameObject.Find ("ClickButton").GetComponent<AudioSource> ().Play ();
		}
	}

	public void BuyShivaji(){
		if (CryptograpicEncryption.GetInt ("totalGemsScore") >= 30) {
			// Characters after Robo1 also need the Village key; without it, msgPopup opens and no
			// gems are spent.
			if (CryptograpicEncryption.HasKey ("Village")) {
				totalGems = CryptograpicEncryption.GetInt ("totalGemsScore") - 30;
				CryptograpicEncryption.SetInt ("Shivaji", 1);
				CryptograpicEncryption.SetInt ("totalGemsScore", totalGems);
				CryptograpicEncryption.SetInt ("selectedCharacter", 2);
				// These characters select level 1, unlike Robo1, which selects level 0.
				CryptograpicEncryption.SetInt ("selectedLevel", 1);
				PlayerPrefs.Save ();
				CharacterInfo ();
				InitializePowerCoinGems ();
				GameObject.Find ("BuySound").GetComponent<AudioSource> ().Play ();
			} else {
				msgPopup.SetActive (true);
				GameObject.Find ("ClickButton").GetComponent<AudioSource> ().Play ();
			}
		} else {
			GameObject.Find ("ClickButton").GetComponent<AudioSource> ().Play ();
		}
	}

	/// <summary>
	/// Same flow as BuyShivaji, with a price of 35 and character 3.
	/// </summary>
	public void BuyBasha(){
		if (CryptograpicEncryption.GetInt ("totalGemsScore") >= 35) {
			if (CryptograpicEncryption.HasKey ("Village")) {
				totalGems = CryptograpicEncryption.GetInt ("totalGemsScore") - 35;
				CryptograpicEncryption.SetInt ("Basha", 1);
				CryptograpicEncryption.SetInt ("totalGemsScore", totalGems);
				CryptograpicEncryption.SetInt ("selectedCharacter", 3);
				CryptograpicEncryption.SetInt ("selectedLevel", 1);
				PlayerPrefs.Save ();
				CharacterInfo ();
				InitializePowerCoinGems ();
				GameObject.Find ("BuySound").GetComponent<AudioSource> ().Play ();
			} else {
				msgPopup.SetActive (true);
				GameObject.Find ("ClickButton").GetComponent<AudioSource> ().Play ();
			}
		} else {
			GameObject.Find ("ClickButton").GetComponent<AudioSource> ().Play ();
		}
	}

	/// <summary>
	/// Same flow again, with a price of 40 and character 4.
	/// </summary>
	public void BuyKabali(){
		if (CryptograpicEncryption.GetInt ("totalGemsScore") >= 40) {
			if (CryptograpicEncryption.HasKey ("Village")) {
				totalGems = CryptograpicEncryption.GetInt ("totalGemsScore") - 40;
				CryptograpicEncryption.SetInt ("Kabali", 1);
				CryptograpicEncryption.SetInt ("totalGemsScore", totalGems);
				CryptograpicEncryption.SetInt ("selectedCharacter", 4);
				CryptograpicEncryption.SetInt ("selectedLevel", 1);
				PlayerPrefs.Save ();
				CharacterInfo ();
				InitializePowerCoinGems ();
				GameObject.Find ("BuySound").GetComponent<AudioSource> ().Play ();
			} else {
				msgPopup.SetActive (true);
				GameObject.Find ("ClickButton").GetComponent<AudioSource> ().Play ();
			}
		} else {
			GameObject.Find ("ClickButton").GetComponent<AudioSource> ().Play ();
		}
	}

	/// <summary>
	/// Clears the other two shop flags so only the character shop flag is raised.
	/// </summary>
	public void Charactershop(){
		Shop.isItemShop = false;
		LevelShop.isLevelShop = false;
		isCharacterShop = true;
	}
}
