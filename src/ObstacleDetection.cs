/*
 * Ends the run when the player or a train switch touches this barrier, unless vehicle mode or
 * Rajini mode is active. It stores a new high run, sets up the lootbox button and the celebration
 * effects, plays a death animation and shows the game-over screen after a delay. It also hides any
 * coin that overlaps the barrier.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ObstacleDetection : MonoBehaviour
{

	private GameObject GameOverScreen;
	private GameObject RajiniAnimator;
	public static int totalCoinScore;
	public static int totalGemsScore;
	/// <summary>
	/// Static and shared with other scripts such as PlayerControllerScript, which stops moving once
	/// it is true; Awake clears it for each new scene.
	/// </summary>
	public static bool isGameOver = false;

	ParticleSystem gbps;

	// Use this for initialization
	void Awake ()
	{
		isGameOver = false;
	}

	void Start ()
	{
		// The key list is assigned before any HasKey, GetInt or GetFloat call on
		// CryptograpicEncryption.
		CryptograpicEncryption.keys = new string[] { "KEY_0001", "KEY_0002", "KEY_0003", "KEY_0004", "KEY_0005" };

		if (CryptograpicEncryption.HasKey ("totalCoinScore")) {
			totalCoinScore = CryptograpicEncryption.GetInt ("totalCoinScore");
		} else {
			totalCoinScore = 0;
		}
		if (CryptograpicEncryption.HasKey ("totalGemsScore")) {
			totalGemsScore = CryptograpicEncryption.GetInt ("totalGemsScore");
		} else {
			totalGemsScore = 0;
		}


		GameOverScreen = GameObject.Find ("GameOverScreen");
		RajiniAnimator = GameObject.Find ("ChottaRajini");

		// Reaches a ParticleSystem by fixed child indices under the main camera, so changing that
		// hierarchy breaks this lookup.
		gbps = Camera.main.gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.transform.GetChild (2).GetComponent<ParticleSystem> ();


	}

	//Collision Between Player and Barrier
	void OnTriggerEnter (Collider other)
	{
		if (!CollectableItems.isVehicleMode && !CollectableItems.isRajiniMode) {
			if (other.tag == "Player" || other.tag == "TrainSwitch") {
				// A new record needs an existing stored high run, at least 10 coins collected in
				// this run, and a current score strictly above the stored one. Only then is the
				// lootbox enabled and the celebration animator and particle modules turned on.
				if (CryptograpicEncryption.HasKey ("highRun") && CoinDetection.currentCoinsScore >= 10 && CoinDetection.currentScore > CryptograpicEncryption.GetFloat ("highRun")) {
					CryptograpicEncryption.SetFloat ("highRun", CoinDetection.currentScore);
					PlayerPrefs.Save ();
					GameObject.Find ("HighRunTotal").GetComponent<Text> ().text = CryptograpicEncryption.GetFloat ("highRun").ToString ();
					GameObject.Find ("Lootbox").GetComponent<Button> ().interactable = true;
					GameObject.Find ("LootboxText").GetComponent<Text> ().text = string.Empty;
					Camera.main.gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = true;
					var rot = gbps.rotationOverLifetime;
					var col = gbps.colorOverLifetime;
					col.enabled = true;
					rot.enabled = true;
				} else {
					// On the first game over no record is stored yet, so the current score is
					// saved as the high run without unlocking the lootbox.
					if (!CryptograpicEncryption.HasKey ("highRun")) {
						CryptograpicEncryption.SetFloat ("highRun", CoinDetection.currentScore);
						PlayerPrefs.Save ();
					}
					GameObject.Find ("Lootbox").GetComponent<Button> ().interactable = false;
					GameObject.Find ("HighRunTotal").GetComponent<Text> ().text = CryptograpicEncryption.GetFloat ("highRun").ToString ();
					GameObject.Find ("LootboxText").GetComponent<Text> ().text = "Lootbox Not Available";
					Camera.main.gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = false;
					var rot = gbps.rotationOverLifetime;
					var col = gbps.colorOverLifetime;
					col.enabled = false;
					rot.enabled = false;
				}
				Invoke ("ShowGameOverScreen", 3f);
				isGameOver = true;
				// Random.Range with int arguments excludes the upper bound, so RN is 1 or 2, which
				// selects between the two death animations.
				int RN = UnityEngine.Random.Range (1, 3);
				SaveMeScript.isPausedMode = true;
				GameplayUIManager.isStart = false;
				if (SceneManager.GetActiveScene ().buildIndex == 2) {
					GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (false);
				}

				// No death animation plays if the character is already falling.
				if (!SaveMeScript.isRajiniFall) {
					if (RN == 1) {
						RajiniAnimator.GetComponent<Animator> ().Play ("SivajiDeath1");
					} else {
						RajiniAnimator.GetComponent<Animator> ().Play ("SivajiDeath2");

					}
				}

				if (SaveMeScript.onTrain) {
					
					RajiniAnimator.transform.GetChild (10).transform.GetChild (1).GetChild (0).gameObject.SetActive (false);
				}
			}
		}
		// This check runs whatever mode is active, so coins that overlap a barrier are always
		// hidden.
		if (other.tag == "coin") {
			other.gameObject.SetActive (false);
		}
	}

	void ShowGameOverScreen ()
	{
		// The screen is shown by scaling it up to (1, 1, 1), not by activating it.
		GameOverScreen.GetComponent<RectTransform> ().transform.localScale = new Vector3 (1f, 1f, 1f);
	}
}
