/*
 * Handles whatever the player's trigger collider touches during a run: coins, gems, the four
 * power-up pickups and a few scene markers. It also handles Escape, to pause and resume or to
 * leave once the game-over screen is up. Pickups update static run counters and stored totals
 * through CryptograpicEncryption, and set the static mode flags on CollectableItems, whose
 * FixedUpdate then times and ends each mode. LateUpdate turns elapsed play time into the distance
 * score, and Awake zeroes all statics so each scene load starts a fresh run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoinDetection : MonoBehaviour {
    public static int currentCoinsScore = 0;
    public static int currentGemScore;
    public static int currentScore;
    public GameObject magnetMeter;
    public Animator RajiniChar;
    public GameObject Magnet;
    GameObject cam;
    public GameObject pickupBlast;
    public ParticleSystem ps;
    public static bool isWaterJump;
    /// <summary>
    /// Unrounded score accumulator; only the rounded copy is shown, so fractions of a point carry
    /// over between frames.
    /// </summary>
    float scoreAdd;
    public AudioSource coinPickup;
    public static bool isTrainSwitch = false;
    public GameObject powerIconBar;
    public Sprite[] powerIcon;
    public GameObject speedParticle;
    public RajiniStates currentState;
    public AudioSource GemSound;   
    GameObject GameOverScreen;
    public GameObject LoadingText;
    public GameObject PauseMenu;
    
    /// <summary>
    /// Set when this handler opens the pause menu, so the next Escape resumes instead of pausing
    /// again.
    /// </summary>
    public bool isPaused;
    public static int powerUpsCounter = 0;
    public static bool isCoinCollected = false;
    int powercount = 0;
    float textBaseScoreIncreaseAnimationSpeed = 0.05f;
    /// <summary>
    /// Amount last added to the stored Coins5000 total, 1 or 2; CoinDetectionChopper writes it too.
    /// </summary>
    public static int CoinsScore5000;
    int AllCoinsScore5000;
    int AllPowerCount;
    /// <summary>
    /// Indexed by object name, coin1 at entry 0 up to coin7 at entry 6, so it needs seven sources
    /// whenever those names can be hit.
    /// </summary>
    public AudioSource[] coinSnd;
    public Text ScoreCount;
    int totalCoinScore;
    /// <summary>
    /// Static fields keep their values across a scene load, so without this a restarted run would
    /// inherit the last run's coins, gems, score and flags.
    /// </summary>
    private void Awake()
    {
        currentCoinsScore = 0;
        currentGemScore = 0;
        currentScore = 0;
        isWaterJump = false;
        isTrainSwitch = false;
        powerUpsCounter = 0;
        isCoinCollected = false;
    }
    public GameObject arrow;
    // Use this for initialization
    void Start () {
        // GameObject.Find returns only active objects, so Score must be active when this runs; it
        // shows the zero set in Awake.
        GameObject.Find("Score").GetComponent<Text>().text = currentCoinsScore.ToString();
        ScoreCount.text = currentGemScore.ToString();

        cam = GameObject.FindGameObjectWithTag("MainCamera");
        // Cached once, so the screen must be active at scene start; Update tells shown from hidden
        // by an x scale of exactly 1.
        GameOverScreen = GameObject.Find("GameOverScreen");
    }
    void LateUpdate()
    {
        // Nothing is added before GameplayUIManager.isStart is set, so time before the run begins
        // does not score.
        if (GameplayUIManager.isStart)
        {
            // The score counts seconds of game time, not frames: deltaTime / 0.05 is 20 points a
            // second at any frame rate, and none while time is stopped. Example: 5 s rounds to 100.
            scoreAdd += Time.deltaTime / textBaseScoreIncreaseAnimationSpeed;
            currentScore = Mathf.RoundToInt(scoreAdd);
           
            ScoreCount.text = currentScore.ToString();
        }
        
    }
    // Update is called once per frame
    void Update () {

        if ((Time.time % 10) == 0)
        {
            System.GC.Collect();
        }
        // With the game-over screen at full scale, Escape leaves for scene build index 1 instead
        // of pausing.
        if (GameOverScreen.GetComponent<RectTransform>().transform.localScale.x == 1)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Time.timeScale is global and survives a scene load, so it is put back to 1 first
                // in case the game was paused or slowed.
                Time.timeScale = 1;
                Resources.UnloadUnusedAssets();
                ObjectPoolManagerM.Instance.objectsPool.Clear();
                SceneManager.LoadScene(1, LoadSceneMode.Single);
                // LoadScene in Single mode completes on a later frame, so the loading text set
                // here can still appear before the switch.
                LoadingText.SetActive(true);
            }
        }

        if (GameOverScreen.GetComponent<RectTransform>().transform.localScale.x != 1)
        {
            // Pausing needs all of: not already paused here, SaveMeScript not in its paused mode,
            // and the run started. The else-if below is reached when this fails, so a press while
            // paused resumes.
            if (Input.GetKeyDown(KeyCode.Escape) && isPaused==false && SaveMeScript.isPausedMode==false && GameplayUIManager.isStart)
            {
                 PauseMenu.SetActive(true);
                GameObject.Find("Main Camera").GetComponent<GamePause>().gamePause();
                isPaused = true;
            }
            else if (Input.GetKeyDown(KeyCode.Escape) && isPaused == true)
            {
                PauseMenu.SetActive(false);
                GameObject.Find("Main Camera").GetComponent<GamePause>().gameResume();
                isPaused = false;
            }
        }
    }
    /// <summary>
    /// Every check here is its own if, so one collider can match several; scoring goes by tag while
    /// coin sounds go by object name.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "coin" || other.tag == "coin1" || other.tag == "coin2" || other.tag == "coin3" || other.tag == "coin4" || other.tag == "coin5" || other.tag == "coin6" ||
                other.tag == "coin7")
        {
            // 2x mode adds 2 to both the run count and the stored total instead of 1; for example
            // 10 coins in 2x add 20 to each.
            if (CollectableItems.is2xMode == false)
            {
                currentCoinsScore = currentCoinsScore + 1;
               

                totalCoinScore = CryptograpicEncryption.GetInt("totalCoinScore") + 1;
                CryptograpicEncryption.SetInt("totalCoinScore", totalCoinScore);
                PlayerPrefs.Save();
            }

            else
            {
                currentCoinsScore = currentCoinsScore + 2;
                
                totalCoinScore = CryptograpicEncryption.GetInt("totalCoinScore") + 2;
                CryptograpicEncryption.SetInt("totalCoinScore", totalCoinScore);
                PlayerPrefs.Save();
            }
          
            // && binds tighter than ||, so this reads (isMSet1 is 7 and isS7M2 absent) or isS1M2
            // absent; while isS1M2 is missing, every coin counts toward Coins5000 whatever isMSet1
            // holds.
            if ((CryptograpicEncryption.GetInt("isMSet1") == 7 &&!CryptograpicEncryption.HasKey("isS7M2")|| !CryptograpicEncryption.HasKey("isS1M2")))
            {
                if (CollectableItems.is2xMode == false)
                {
                        CoinsScore5000 = 1;
                }
                else
                {
                        CoinsScore5000 = 2;
                }
                    AllCoinsScore5000 = CryptograpicEncryption.GetInt("Coins5000") + CoinsScore5000;
                    CryptograpicEncryption.SetInt("Coins5000", AllCoinsScore5000);
            }
            other.gameObject.SetActive(false);
            GameObject.Find("Score").GetComponent<Text>().text = currentCoinsScore.ToString();

            if (CollectableItems.isMagnetizedCoin == false)
            {
                // One particle per coin, skipped while the magnet pulls coins in.
                ps.Emit(1);
            }

            isCoinCollected = true;
        }
        if (other.gameObject.name == "coin1")
        {
            coinSnd[0].Play();
        }


        if (other.gameObject.name == "coin2")
        {
            coinSnd[1].Play();
        }
        if (other.gameObject.name == "coin3")
        {
            coinSnd[2].Play();
        }
        if (other.gameObject.name == "coin4")
        {
            coinSnd[3].Play();
        }

        if (other.gameObject.name == "coin5")
        {
            coinSnd[4].Play();
        }
        if (other.gameObject.name == "coin6")
        {
            coinSnd[5].Play();
        }
        if (other.gameObject.name == "coin7")
        {
            coinSnd[6].Play();
        }
        // The hint appears only until hideArrow stores the Arrow key, and never during a ride.
        if ((other.gameObject.tag == "arrow") && CollectableItems.isVehicleMode == false)
        {
            if (!CryptograpicEncryption.HasKey("Arrow"))
            {
                arrow.SetActive(true);
            }
        }



        if (other.tag == "gem")
        {
            currentGemScore = currentGemScore + 1;
            other.gameObject.SetActive(false);
            // The stored gem total is also mirrored into ObstacleDetection's static.
            ObstacleDetection.totalGemsScore = CryptograpicEncryption.GetInt("totalGemsScore") + 1;
            CryptograpicEncryption.SetInt("totalGemsScore", ObstacleDetection.totalGemsScore);
            PlayerPrefs.Save();

            GemSound.Play();

            pickupBlast.GetComponent<ParticleSystem>().Play(true);

            GameObject.Find("GemsCount").GetComponent<Text>().text = currentGemScore.ToString();
        }

        // The four pickups below share one pattern: clear the other three mode flags and set their
        // own, so after a pickup only that mode's flag is on; then show the meter, refresh the
        // camera, set TrackGenerator.isTrack to false and pick an icon (Magnet 0, 2x 1, rm 2, vm 3
        // to 6 by character).
        if (other.name == "Magnet")
        {
            other.gameObject.SetActive(false);
            CollectableItems.isMagnetizedCoin = true;
            CollectableItems.is2xMode = false;
            CollectableItems.isRajiniMode = false;
            CollectableItems.isVehicleMode = false;
            magnetMeter.SetActive(true);
            Magnet.SetActive(true);
            // Animator layer 1 is blended in fully; CollectableItems sets its weight back to 0
            // when the magnet time runs out.
            RajiniChar.SetLayerWeight(1, 1);
            cam.GetComponent<CameraController>().UpdateCameraPosition();
            pickupBlast.GetComponent<ParticleSystem>().Play(true);
            TrackGenerator.isTrack = false;
            powerIconBar.GetComponent<Image>().sprite = powerIcon[0];
            GemSound.Play();
            // While isMSet1 is 4 or 5, each power-up adds one to the static powerUpsCounter, which
            // Awake resets per run.
            if ((CryptograpicEncryption.GetInt("isMSet1") == 4 || CryptograpicEncryption.GetInt("isMSet1") == 5))
            {
                powerUpsCounter++;
            }
            // The stored PowerCount grows by one only while it is at most 20 before the add, so it
            // can reach 21: at 20 the test passes and it becomes 21, after which it stops.
            if ((CryptograpicEncryption.GetInt("isMSet1") == 6 && (CryptograpicEncryption.GetInt("PowerCount") <= 20 && !CryptograpicEncryption.HasKey("isS6M1"))))
            {
                powercount = 1;
                AllPowerCount = CryptograpicEncryption.GetInt("PowerCount") + powercount;
                CryptograpicEncryption.SetInt("PowerCount", AllPowerCount);
                PlayerPrefs.Save();
            }
           
        }

        if (other.name == "2x")
        {
            other.gameObject.SetActive(false);
            CollectableItems.isMagnetizedCoin = false;
            CollectableItems.is2xMode = true;
            CollectableItems.isRajiniMode = false;
            CollectableItems.isVehicleMode = false;
            magnetMeter.SetActive(true);
            cam.GetComponent<CameraController>().UpdateCameraPosition();
            pickupBlast.GetComponent<ParticleSystem>().Play(true);
            TrackGenerator.isTrack = false;
            powerIconBar.GetComponent<Image>().sprite = powerIcon[1];
            GemSound.Play();
            if ((CryptograpicEncryption.GetInt("isMSet1") == 4 || CryptograpicEncryption.GetInt("isMSet1") == 5))
            {
                powerUpsCounter++;
            }
            if ((CryptograpicEncryption.GetInt("isMSet1") == 6 && (CryptograpicEncryption.GetInt("PowerCount") <= 20 && !CryptograpicEncryption.HasKey("isS6M1"))))
            {
                powercount = 1;
                AllPowerCount = CryptograpicEncryption.GetInt("PowerCount") + powercount;
                CryptograpicEncryption.SetInt("PowerCount", AllPowerCount);
                PlayerPrefs.Save();
            }
        }
        if (other.name == "vm")
        {
            GemSound.Play();
            other.gameObject.SetActive(false);
            CollectableItems.isMagnetizedCoin = false;
            CollectableItems.is2xMode = false;
            CollectableItems.isRajiniMode = false;
            CollectableItems.isVehicleMode = true;
            magnetMeter.SetActive(true);
            cam.GetComponent<CameraController>().UpdateCameraPosition();
            pickupBlast.GetComponent<ParticleSystem>().Play(true);
            TrackGenerator.isTrack = false;
            // The ride always starts from lane index 0 with the character at a fixed point,
            // whatever lane it was in.
            PlayerControllerScript.laneIndex = 0;
            RajiniChar.gameObject.transform.position = new Vector3(0, 0, -3.803f);
            speedParticle.SetActive(true);
            
            // Scene build index 3 puts DeactivateCoins at -6.5 instead of -5; CollectableItems
            // moves it to -9 when the ride ends.
            if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                GameObject.Find("DeactivateCoins").transform.localPosition = new Vector3(.18f,.25f,-6.5f);
            }
            else
            {
                GameObject.Find("DeactivateCoins").transform.localPosition = new Vector3(.18f, .25f, -5f);
            }
            // The selected character picks the ride animation, icon and sound: 0 RoboVehicleSound,
            // 1 SkateSound, 2 ChopperSound, 3 and 4 CarSound. Any other value plays none of these
            // and leaves the previous icon.
            if (CryptograpicEncryption.GetInt("selectedCharacter") == 2)
            {
                RajiniChar.Play("ShivajiHero");                
                powerIconBar.GetComponent<Image>().sprite = powerIcon[5];
                GameObject.Find("ChopperSound").GetComponent<AudioSource>().Play();
            }

            if (CryptograpicEncryption.GetInt("selectedCharacter") == 3 || CryptograpicEncryption.GetInt("selectedCharacter") == 4)
            {
                RajiniChar.Play("BashaKabaliHero");                
                powerIconBar.GetComponent<Image>().sprite = powerIcon[6];
                GameObject.Find("CarSound").GetComponent<AudioSource>().Play();
            }
            if (CryptograpicEncryption.GetInt("selectedCharacter") == 0)
            {
                RajiniChar.Play("Robo2VehicleHero");                
                powerIconBar.GetComponent<Image>().sprite = powerIcon[3];
                GameObject.Find("RoboVehicleSound").GetComponent<AudioSource>().Play();
            }

            if (CryptograpicEncryption.GetInt("selectedCharacter") == 1)
            {
                RajiniChar.Play("Robo1VehicleHero");
                powerIconBar.GetComponent<Image>().sprite = powerIcon[4];
                GameObject.Find("SkateSound").GetComponent<AudioSource>().Play();
            }
            if ((CryptograpicEncryption.GetInt("isMSet1") == 4 || CryptograpicEncryption.GetInt("isMSet1") == 5))
            {
                powerUpsCounter++;
            }
            if ((CryptograpicEncryption.GetInt("isMSet1") == 6 && (CryptograpicEncryption.GetInt("PowerCount") <= 20 && !CryptograpicEncryption.HasKey("isS6M1"))))
            {
                powercount = 1;
                AllPowerCount = CryptograpicEncryption.GetInt("PowerCount") + powercount;
                CryptograpicEncryption.SetInt("PowerCount", AllPowerCount);
                PlayerPrefs.Save();
            }
        }


        // Unlike vm, rm uses one icon for every character and plays no ride animation.
        if (other.name == "rm")
        {
            GemSound.Play();
            cam.GetComponent<CameraController>().UpdateCameraPosition();
            other.gameObject.SetActive(false);
            CollectableItems.isMagnetizedCoin = false;
            CollectableItems.is2xMode = false;
            CollectableItems.isRajiniMode = true;
            CollectableItems.isVehicleMode = false;
            magnetMeter.SetActive(true);
            pickupBlast.GetComponent<ParticleSystem>().Play(true);
            TrackGenerator.isTrack = false;
            powerIconBar.GetComponent<Image>().sprite = powerIcon[2];
            if ((CryptograpicEncryption.GetInt("isMSet1") == 4 || CryptograpicEncryption.GetInt("isMSet1") == 5))
            {
                powerUpsCounter++;
            }
            if ((CryptograpicEncryption.GetInt("isMSet1") == 6 && (CryptograpicEncryption.GetInt("PowerCount") <= 20 && !CryptograpicEncryption.HasKey("isS6M1"))))
            {
                powercount = 1;
                AllPowerCount = CryptograpicEncryption.GetInt("PowerCount") + powercount;
                CryptograpicEncryption.SetInt("PowerCount", AllPowerCount);
                PlayerPrefs.Save();
            }
        }

        // Stays true from entering this trigger until OnTriggerExit for the same object.
        if (other.name == "WaterJumpTrigger")
        {
            isWaterJump = true;
        }
        if (other.name == "AttitudeAnim1")
        {
            RajiniChar.Play("StuntX");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "WaterJumpTrigger")
        {
            isWaterJump = false;
        }

        if (other.tag == "coins")
        {
            coinPickup.Stop();
        }
    }

	/// <summary>
	/// Hides the hint and stores the Arrow key, so the check in OnTriggerEnter keeps it hidden from
	/// then on; once the key exists this does nothing.
	/// </summary>
	public void hideArrow()
	{
        if (!CryptograpicEncryption.HasKey("Arrow"))
        {
            arrow.SetActive(false);
            CryptograpicEncryption.SetInt("Arrow", 1);
        }
	}
}
