/*
 * Times the four power-up modes whose static flags CoinDetection sets, draining the power meter
 * and ending each mode once its stored duration has passed. FixedUpdate does all the per-step
 * work: magnet and ride modes pull nearby coins in, and ride and isRajiniMode deactivate the
 * parents of col-tagged objects. When a ride ends it starts an isRajiniMode grace period that
 * BlinkAfterVM closes three seconds later. Every mode counts on one shared StartTimer, reset
 * whenever a mode expires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CollectableItems : MonoBehaviour {
    /// <summary>
    /// Written by CoinDetection on pickup and read each step here; Awake clears them because
    /// statics outlive a scene load.
    /// </summary>
    public static bool isMagnetizedCoin = false;
    public static bool isGems = false;
    public static bool isRajiniMode = false;
    public static bool isVehicleMode;
    public static bool is2xMode;
    /// <summary>
    /// Seconds elapsed in the current mode, shared by all modes; each active branch adds the step
    /// time and resets it on expiry.
    /// </summary>
    float  StartTimer;
    /// <summary>
    /// Durations in seconds, read from stored values in Start or defaulted to 10.
    /// </summary>
    float  MaxMagnetizedTime ;
    float MaxRajiniModeTime;
    float Max2xModeTime;
    float MaxVehicleModeTime;
    public GameObject magnet;
    private GameObject[] currentCoins;
    private GameObject[] currentCollider;
    public GameObject powerMeter;
    Animator RajiniChar;
    public GameObject chopper;
    public GameObject car;
    public GameObject skate;
    public GameObject sificar;
    GameObject cam;
    public GameObject particleRM;
    public GameObject particle2x;
    /// <summary>
    /// True during the grace after a ride, while the character blinks and the isRajiniMode particle
    /// stays hidden.
    /// </summary>
    bool isBlinking = false;
    GameObject[] AttitudeAnim1;
    public GameObject speedParticle;

    void Awake(){
        isMagnetizedCoin = false;
		isGems = false;
        isRajiniMode = false;
        isVehicleMode = false;
        is2xMode = false;
	}

	            // Use this for initialization

	void Start () {
        // The keys array is replaced before the four duration reads below, which go through the
        // same class.
        CryptograpicEncryption.keys = new string[5];
        CryptograpicEncryption.keys[0] = "KEYPART1";
        CryptograpicEncryption.keys[1] = "KEYPART2";
        CryptograpicEncryption.keys[2] = "KEYPART3";
        CryptograpicEncryption.keys[3] = "KEYPART4";
        CryptograpicEncryption.keys[4] = "KEYPART5";
    RajiniChar = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        // A stored duration wins; otherwise 10 is used and stored, so later runs read it back. The
        // three blocks below work the same way.
        if (CryptograpicEncryption.HasKey("MaxMagnetizedTime"))
        {
            MaxMagnetizedTime = CryptograpicEncryption.GetFloat("MaxMagnetizedTime");
        }
        else
        {
            MaxMagnetizedTime = 10;
            CryptograpicEncryption.SetFloat("MaxMagnetizedTime", MaxMagnetizedTime);
        }
        if (CryptograpicEncryption.HasKey("MaxRajiniModeTime"))
        {
           MaxRajiniModeTime = CryptograpicEncryption.GetFloat("MaxRajiniModeTime");
        }
        else
        {
            MaxRajiniModeTime = 10;
            CryptograpicEncryption.SetFloat("MaxRajiniModeTime", MaxRajiniModeTime);
        }
        if (CryptograpicEncryption.HasKey("Max2xModeTime"))
        {
            Max2xModeTime = CryptograpicEncryption.GetFloat("Max2xModeTime");
        }
        else
        {
            Max2xModeTime = 10;
            CryptograpicEncryption.SetFloat("Max2xModeTime", Max2xModeTime);
        }
        if (CryptograpicEncryption.HasKey("MaxVehicleModeTime"))
        {
            MaxVehicleModeTime = CryptograpicEncryption.GetFloat("MaxVehicleModeTime");
        }
        else
        {
            MaxVehicleModeTime = 10;
            CryptograpicEncryption.SetFloat("MaxVehicleModeTime", MaxVehicleModeTime);
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step, so timers and pulls run in seconds of
    /// game time. Nothing runs once ObstacleDetection.isGameOver is set, so meters freeze at game
    /// over.
    /// </summary>
    void FixedUpdate () {
        if (ObstacleDetection.isGameOver==false)
        {
            if (isMagnetizedCoin == true)
            {
                // Rebuilt every step so newly spawned coins are included; FindGameObjectsWithTag
                // returns only active objects, so collected coins drop out.
                currentCoins = GameObject.FindGameObjectsWithTag("coin");
                StartTimer = StartTimer + (1 * Time.deltaTime);
                // The meter drains 1/Max per second, reaching 0 as the timer reaches Max; with Max
                // 10 and a 0.02 s step it loses 0.002 per step over 500 steps.
                powerMeter.GetComponent<Image>().fillAmount -= 1.0f /MaxMagnetizedTime * Time.deltaTime;
                if (StartTimer >= (MaxMagnetizedTime))
                {
                    isMagnetizedCoin = false;
                    StartTimer = 0;
                    RajiniChar.SetLayerWeight(1, 0);
                    // Finding by tag works only while the meter is active; it is hidden, then
                    // refilled to 1 so the next pickup starts full.
                    GameObject.FindGameObjectWithTag("PowerMeter").SetActive(false);
                    magnet.SetActive(false);
                    powerMeter.GetComponent<Image>().fillAmount = 1f;
                }


                foreach (GameObject coin in currentCoins)
                {

                    // Coins within 15 units move straight toward the magnet at 20 units a second
                    // in world space.
                    if (Vector3.Distance(coin.transform.position, magnet.transform.position) < 15)
                    {
                        coin.transform.Translate((magnet.transform.position - coin.transform.position).normalized * 20f * Time.deltaTime, Space.World);
                    }
                }
            }
            // While SaveMeScript.isSavemeMode is set, neither the timer nor the meter runs for
            // this mode.
            if (isRajiniMode && SaveMeScript.isSavemeMode == false)
            {

                StartTimer = StartTimer + (1 * Time.deltaTime);
                
                powerMeter.GetComponent<Image>().fillAmount -= 1.0f /MaxRajiniModeTime * Time.deltaTime;
                
                // The particle stays off during the post-ride grace; once BlinkAfterVM clears
                // isBlinking it shows again for a picked-up rm.
                if (isBlinking == false)
                {
                    particleRM.SetActive(true);
                }
                if (StartTimer >= (MaxRajiniModeTime))
                {
                    isRajiniMode = false;
                    StartTimer = 0;
                    GameObject.FindGameObjectWithTag("PowerMeter").SetActive(false);
                    powerMeter.GetComponent<Image>().fillAmount = 1f;
                    particleRM.SetActive(false);
                }
            }
            // Each step deactivates the parent of every active col-tagged object, so every such
            // object needs a parent.
            if (isVehicleMode == true || isRajiniMode == true)
            {
                currentCollider = GameObject.FindGameObjectsWithTag("col");
                foreach (GameObject ObjectColl in currentCollider)
                {
                    ObjectColl.transform.parent.gameObject.SetActive(false);
                }
            }
            if (is2xMode == true)
            {

                particle2x.SetActive(true);
                StartTimer = StartTimer + (1 * Time.deltaTime);
                powerMeter.GetComponent<Image>().fillAmount -= 1.0f / Max2xModeTime * Time.deltaTime;
                if (StartTimer >= (Max2xModeTime))
                {
                    is2xMode = false;
                    StartTimer = 0;
                    GameObject.FindGameObjectWithTag("PowerMeter").SetActive(false);
                    powerMeter.GetComponent<Image>().fillAmount = 1f;
                    particle2x.SetActive(false);
                }
            }
            if (isVehicleMode == true)
            {
                // Both lists are rebuilt each step for the same reason as the magnet lookup.
                AttitudeAnim1 = GameObject.FindGameObjectsWithTag("AttitudeAnim1");
                currentCoins = GameObject.FindGameObjectsWithTag("coin");

                StartTimer = StartTimer + (1 * Time.deltaTime);

                powerMeter.GetComponent<Image>().fillAmount -= 1.0f /MaxVehicleModeTime * Time.deltaTime;
                // At the end of a ride the vehicles and ride sound stop, the run animation returns
                // and isRajiniMode starts as a grace period; BlinkAfterVM ends it after 3 seconds
                // unless MaxRajiniModeTime runs out first.
                if (StartTimer >= (MaxVehicleModeTime))
                {
                    isVehicleMode = false;
                    StartTimer = 0;
                    GameObject.FindGameObjectWithTag("PowerMeter").SetActive(false);
                    powerMeter.GetComponent<Image>().fillAmount = 1f;
                    RajiniChar.Play("RajiniRun");
                    chopper.SetActive(false);
                    car.SetActive(false);
                    skate.SetActive(false);
                    sificar.SetActive(false);
                    cam.GetComponent<CameraController>().UpdateCameraPosition();
                    isRajiniMode = true;
                    // Invoke counts scaled time, so pausing also delays the end of the grace.
                    Invoke("BlinkAfterVM", 3);
                    GameObject.Find("ChottaRajini").GetComponent<CharacterSelected>().StartBlink();
                    isBlinking = true;
                    speedParticle.SetActive(false);
                    // Moves DeactivateCoins back to -9 from the -5 or -6.5 CoinDetection set when
                    // the ride began.
                    GameObject.Find("DeactivateCoins").transform.localPosition = new Vector3(.18f, .25f, -9f);
                    // The sound to stop follows the same character mapping CoinDetection used to
                    // start it.
                    if (CryptograpicEncryption.GetInt("selectedCharacter") == 0)
                    {
                        GameObject.Find("RoboVehicleSound").GetComponent<AudioSource>().Stop();
                    }

                    if (CryptograpicEncryption.GetInt("selectedCharacter") == 1)
                    {
                        GameObject.Find("SkateSound").GetComponent<AudioSource>().Stop();
                    }

                    if (CryptograpicEncryption.GetInt("selectedCharacter") == 2)
                    {
                        GameObject.Find("ChopperSound").GetComponent<AudioSource>().Stop();
                    }

                    if (CryptograpicEncryption.GetInt("selectedCharacter") == 3 || CryptograpicEncryption.GetInt("selectedCharacter") == 4)
                    {
                        GameObject.Find("CarSound").GetComponent<AudioSource>().Stop();
                    }
                }
                // The pull still runs on the step the ride ends. Characters 0, 1, 3 and 4 draw
                // coins within 15 units toward the player at 40 units a second; character 2 draws
                // coins within 25 units toward the chopper.
                if (CryptograpicEncryption.GetInt("selectedCharacter") == 0)
                {
                    foreach (GameObject coin in currentCoins)
                    {
                        if (Vector3.Distance(coin.transform.position, RajiniChar.gameObject.transform.position) < 15)
                        {
                            coin.transform.Translate((RajiniChar.gameObject.transform.position - coin.transform.position).normalized * 40f * Time.deltaTime, Space.World);


                        }
                    }
                }

                if (CryptograpicEncryption.GetInt("selectedCharacter") == 1)
                {
                    foreach (GameObject coin in currentCoins)
                    {
                        if (Vector3.Distance(coin.transform.position, RajiniChar.gameObject.transform.position) < 15)
                        {
                            coin.transform.Translate((RajiniChar.gameObject.transform.position - coin.transform.position).normalized * 40f * Time.deltaTime, Space.World);


                        }
                    }
                }
                if (CryptograpicEncryption.GetInt("selectedCharacter") == 2)
                {
                    foreach (GameObject coin in currentCoins)
                    {
                        if (Vector3.Distance(coin.transform.position, chopper.transform.position) < 25)
                        {
                            coin.transform.Translate((chopper.transform.position - coin.transform.position).normalized * 40f * Time.deltaTime, Space.World);


                        }
                    }
                }
                if (CryptograpicEncryption.GetInt("selectedCharacter") == 3 || CryptograpicEncryption.GetInt("selectedCharacter") == 4)
                {
                    foreach (GameObject coin in currentCoins)
                    {
                        if (Vector3.Distance(coin.transform.position, RajiniChar.gameObject.transform.position) < 15)
                        {
                            coin.transform.Translate((RajiniChar.gameObject.transform.position - coin.transform.position).normalized * 40f * Time.deltaTime, Space.World);


                        }
                    }
                }

                // Every active AttitudeAnim1-tagged object is switched off each step of a ride, so
                // one that spawns mid-ride is caught on the next step.
                foreach (GameObject AttitudeAnim in AttitudeAnim1)
                {
                    AttitudeAnim.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Ends the grace period after a ride and lets the invincibility particle show again. The
    /// grace ran the shared timer and meter, so both start again for the next power-up.
    /// </summary>
    void BlinkAfterVM()
    {
        isRajiniMode = false;
        isBlinking = false;
        StartTimer = 0;
        powerMeter.GetComponent<Image>().fillAmount = 1f;
    }
}
