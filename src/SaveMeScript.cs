/*
 * Handles the runner's death and the revive offer. When the runner hits a named obstacle while
 * ObstacleDetection.isGameOver is set, OnTriggerEnter chooses a gem-paid or ad-based save-me
 * popup, then schedules the game-over screen, an interstitial and a rate/share prompt with Invoke.
 * FixedUpdate drains the popup's ring, and once the game-over panel is at scale 1 it counts coins,
 * gems and run score up over waitTime. SaveMeAction revives the runner and sets isCancelGO to
 * false, so the pending ShowGameOverScreen hides the panel instead of showing it. Panels are shown
 * and hidden by setting their localScale to 1 or 0, and static flags share mode state with other
 * classes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SaveMeScript : MonoBehaviour 
{
    /// <summary>
    /// Found by name in Start. FixedUpdate treats its localScale.x being exactly 1 as the signal to
    /// switch from the main UI to the results UI.
    /// </summary>
    private GameObject GameOverScreen; 
    private GameObject RajiniAnimator;
    private GameObject SaveMePopup;
    private int newGems;
    /// <summary>
    /// Counts game-over hits in this instance: 1 offers a 5-gem save, 2 offers a 10-gem save, and 3
    /// or more offer no popup.
    /// </summary>
    private int savemeCount ;
    /// <summary>
    /// Gem price of the offer on screen, 5 or 10. SaveMeAction subtracts it only when isGemReward
    /// is true.
    /// </summary>
    private int savemeGems;
    /// <summary>
    /// The last Obstacles_TruckSandCol collider touched. SaveMeAction deactivates its parent on
    /// revive.
    /// </summary>
    private GameObject otherGameObject;
    public GameObject TrainSwitch ;
    public static bool isRajiniFall, isSavemeMode = false;
    public GameObject GOScreen, MainUI ;
    public AudioSource deathSound ;
    private float currentTime ;
    public GameObject PauseBtn ;
    public static bool isPausedMode, onTrain, isSaveMeReward;
    public GameObject savemeGemButton, savemeAdButton ;
    /// <summary>
    /// True while the shown offer charges gems, false for the ad offer, so an ad-based save deducts
    /// nothing.
    /// </summary>
    public bool isGemReward = false ;
    public GameObject RateShare ;

    /// <summary>
    /// Read when the 3 second ShowGameOverScreen Invoke fires. True shows the game-over panel, and
    /// false, set only by SaveMeAction, hides it.
    /// </summary>
    bool isCancelGO = true;
    /// <summary>
    /// Seconds the results count-up takes to reach its final values.
    /// </summary>
    float waitTime = 5.0f;
    /// <summary>
    /// Drawn from 1 to 9 on each death. DelayIntAds acts on values below 7, and ShowShare acts only
    /// on 9.
    /// </summary>
    private int RandNum ;
    /// <summary>
    /// Counts revives in this component instance only; it is not stored between scene loads.
    /// </summary>
    int savemeUsed ;
    public static bool isIntres;
    public Button RateBtn ;

    /// <summary>
    /// Static fields keep their values across scene reloads, so each load resets them here before
    /// any trigger or FixedUpdate runs. TrainSwitch must be assigned in the inspector.
    /// </summary>
    void Awake()
    {
        isSavemeMode = false;
        isRajiniFall = false;
        TrainSwitch.SetActive(false);
        isPausedMode = false;
        onTrain = false;
        isSaveMeReward = false;
        isIntres = false ;

     }
    // Use this for initialization
    void Start () 
	{
		// The key array is filled before any CryptograpicEncryption.GetInt or HasKey call in this
		// class uses it.
		CryptograpicEncryption.keys = new string[5];
		CryptograpicEncryption.keys[0] = "KEY_PLACEHOLDER_0";
		CryptograpicEncryption.keys[1] = "KEY_PLACEHOLDER_1";
		CryptograpicEncryption.keys[2] = "KEY_PLACEHOLDER_2";
	    CryptograpicEncryption.keys[3] = "KEY_PLACEHOLDER_3";
		CryptograpicEncryption.keys[4] = "KEY_PLACEHOLDER_4";
		
		
		// GameObject.Find returns only active objects, so these must be active when Start runs.
		// Hiding them later with scale 0 rather than SetActive(false) keeps them active.
		GameOverScreen = GameObject.Find("GameOverScreen");
		RajiniAnimator = GameObject.Find("ChottaRajini") ;
		SaveMePopup = GameObject.Find("SaveMePopup") ;
		
	}
	
	void OnTriggerEnter(Collider other)
    {
        // Matching uses exact names, including the space in the tree names. An instance whose name
        // differs, such as an instantiated copy with "(Clone)" appended, will not trigger the
        // save-me path.
        if (other.name == "Obstacles_Barrier_Avoid" || other.name == "Obstacles_Barrier_Slide" ||
            other.name == "Obstacles_Barrier_SlideJump" || other.name == "Obstacles_Bridge_Leftway" ||
            other.name == "Obstacles_Bridge_RightWay" || other.name == "Obstacles_Bridge_MiddleWay" ||
            other.name == "Obstacles_Bridge_TwoWay" || other.name == "Obstacle_FruitSeller" ||
            other.name == "Obstacles_TruckSandCol" || other.name == "Village_Obstacle_Hay" ||
           other.name == "Water"  || other.name == "Village_Obstacle_Slide Tree" ||
            other.name == "Village_Obstacle_Jump Tree" || other.name == "Village_Obstacle_Tractor" 
            || other.name == "Obstacles_Fruitstall" || other.name == "Enemies" || 
            other.name == "Village_Obstacle_Bull" || other.name == "Obstacles_Village_Ganesha"
            || other.name == "EndTrainCollider"  || other.name == "TreeCollider"
            || other.name == "Obstacles_TreeJump" || other.name == "SlideTreeSlide"
            || other.name == "SciFi_GreenScreenJump" || other.name == "DigitalScreen_GreenRed"
            || other.name == "DigitalScreen_RedAvoid" || other.name == "SciFi_ElectrifyJump"
            || other.name == "SciFi_Obstacle_FlyWalker" || other.name == "SciFi_Obstacle_WeightDropper"
            || other.name == "SciFi_Obstacle_BaseShooter"
            || other.name == "Obstacle_Octopus" || other.name == "SciFi_ElectrifySlide"
            || other.name == "SciFi_ElectrifyUpandDown" || other.name == "Obstacles_Barrier_JumpOnly")
        {


			// Nothing happens unless another class has already set isGameOver before this trigger
			// fires.
			if( ObstacleDetection.isGameOver)
			{
                isPausedMode = true;
                savemeCount++ ;
                PauseBtn .SetActive(false) ;
                // The integer Random.Range excludes its maximum, so both values fall between 1 and
                // 9. appNum < 5 is true for 4 of the 9 values.
                int appNum = UnityEngine.Random.Range(1, 10);
                RandNum = UnityEngine.Random.Range(1, 10);
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2)
                {
                    GameObject.Find("ShootSound").GetComponent<AudioSource>().Stop();
                }
				// Every branch below sets isCancelGO to true, so the game-over panel appears after
				// 3 seconds unless SaveMeAction runs first.
				if( savemeCount < 3)
				{
					if( savemeCount == 1 )
					{
						// The order of preference is: gems when the player can pay and appNum is 1
						// to 4; otherwise a rewarded ad when one is ready and the device is
						// online; otherwise gems when no ad is ready; otherwise no popup.
						if( CryptograpicEncryption.GetInt("totalGemsScore") >= 5 && appNum < 5)
						{
							savemeGemButton.SetActive(true) ;
							savemeAdButton.SetActive(false) ;
							GameObject.Find("SaveMeButtonText").GetComponent<Text>().text = "Save Me 5x" ;
							savemeGems = 5;
							SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(1 , 1, 1);
						    isCancelGO = true;
							isGemReward = true ;
							GameObject.Find("AvailableGems").GetComponent<Text>().text = CryptograpicEncryption.GetInt("totalGemsScore").ToString() + " Gems Available" ;
						}
						else if( UnityAdvertisement.Instance.IsReadyRewarded() && (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) )
						{
							savemeGemButton.SetActive(false) ;
							savemeAdButton.SetActive(true) ;
							isSaveMeReward = true ;
							GameObject.Find("SaveMeAdsButtonText").GetComponent<Text>().text = "Save Me" ;
							SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(1 , 1, 1);
						    isCancelGO = true;
							isGemReward = false ;
							GameObject.Find("AvailableGems").GetComponent<Text>().text = string.Empty ;
						}
						else if( CryptograpicEncryption.GetInt("totalGemsScore") >= 5 && !UnityAdvertisement.Instance.IsReadyRewarded())
						{
							savemeGemButton.SetActive(true) ;
							savemeAdButton.SetActive(false) ;
							GameObject.Find("SaveMeButtonText").GetComponent<Text>().text = "Save Me 5x" ;
							savemeGems = 5;
							SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(1 , 1, 1);
						    isCancelGO = true;
							isGemReward = true ;
							GameObject.Find("AvailableGems").GetComponent<Text>().text = CryptograpicEncryption.GetInt("totalGemsScore").ToString() + " Gems Available" ;
						}	
						else
						{
							// The text is set, but the popup is scaled to 0, so the player sees
							// only the game-over panel after the delay.
							GameObject.Find("SaveMeButtonText").GetComponent<Text>().text = "No Gems" ;
							SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(0 , 0, 0);
						    isCancelGO = true;
						}
					}
					
					if( savemeCount == 2 )
					{
						// Same order of preference as the first death, at the 10-gem price.
						if( CryptograpicEncryption.GetInt("totalGemsScore") >= 10 && appNum < 5 )
						{
							savemeGemButton.SetActive(true) ;
							savemeAdButton.SetActive(false) ;
							GameObject.Find("SaveMeButtonText").GetComponent<Text>().text = "Save Me 10x" ;
							savemeGems = 10;
							SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(1 , 1, 1);
						    isCancelGO = true;
							isGemReward = true ;
							GameObject.Find("AvailableGems").GetComponent<Text>().text = CryptograpicEncryption.GetInt("totalGemsScore").ToString() + " Gems Available" ;
						}
						else if( UnityAdvertisement.Instance.IsReadyRewarded() && (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) )
						{
							isSaveMeReward = true ;
							savemeGemButton.SetActive(false) ;
							savemeAdButton.SetActive(true) ;
							GameObject.Find("SaveMeAdsButtonText").GetComponent<Text>().text = "Save Me" ;
							SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(1 , 1, 1);
						    isCancelGO = true;
							isGemReward = false ;
							GameObject.Find("AvailableGems").GetComponent<Text>().text = string.Empty ;
						}
						else if( CryptograpicEncryption.GetInt("totalGemsScore") >= 10 && !UnityAdvertisement.Instance.IsReadyRewarded())
						{
							savemeGemButton.SetActive(true) ;
							savemeAdButton.SetActive(false) ;
							GameObject.Find("SaveMeButtonText").GetComponent<Text>().text = "Save Me 10x" ;
							savemeGems = 10;
							SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(1 , 1, 1);
						    isCancelGO = true;
							isGemReward = true ;
							GameObject.Find("AvailableGems").GetComponent<Text>().text = CryptograpicEncryption.GetInt("totalGemsScore").ToString() + " Gems Available" ;
						}
						else
						{
							GameObject.Find("SaveMeButtonText").GetComponent<Text>().text = "No Gems" ;
							SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(0 , 0, 0);
						    isCancelGO = true;
						}
					}
				}
				else
				{
				    // From the third death on, no offer is made and the panel follows after 3
				    // seconds.
				    isCancelGO = true;
				    SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(0 , 0, 0);
					Debug.Log(RandNum);
				}

				// These three share roughly the same 3 second delay as the save-me ring, so a save
				// within that window must cancel them; SaveMeAction cancels the interstitial and the
				// prompt, and relies on isCancelGO being false for the screen.
				Invoke("ShowGameOverScreen",3);
				deathSound.Play();
                Invoke("DelayIntAds", 3.7f);
                Invoke("ShowShare", 3);

                // Build index 2 also hides the first child of the Canvas object. The shown code
                // does not restore it on revive.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2)
                {
                    GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(false);

                }



            }   
        }
        // "Water" appears in both name lists, so one Water hit can run the game-over path, this
        // fall path and the splash below.
        if(other.gameObject.name == "PathCutCollider" || other.gameObject.name == "Water")
		{
			// SaveMeAction also sets isRajiniMode for 3 seconds, so falls are ignored during that
			// revive window.
			if(!CollectableItems.isRajiniMode  && !CollectableItems.isVehicleMode)
			{
				isRajiniFall = true;
				RajiniAnimator.GetComponent<Animator>().Play("RajiniFall");
		        
                

                Debug.Log("Fall");
				deathSound.Play();
				
			}	
        }

        if (other.name == "Obstacles_TruckSandCol")
        {
            otherGameObject = other.gameObject;
        }

        if(other.name == "Water")
        {
            // The first child of the water object must carry a ParticleSystem.
            other.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Play(true);
        }

        // The shooter and octopus effects are stopped on any contact, whether or not the run has
        // ended.
        if (other.gameObject.tag == "BaseShooter")
        {
            other.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            other.gameObject.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
            other.gameObject.GetComponent<Animator>().enabled = false;
        }

        if(other.gameObject.tag == "Octopus")
        {
            other.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            other.gameObject.transform.parent.gameObject.GetComponent<Animator>().enabled = false;
        }

    }

    /// <summary>
    /// Runs 3 seconds after death unless SaveMeAction cancels it. The rate button is disabled once
    /// a ShareRate key exists.
    /// </summary>
    void ShowShare()
    {
        if (RandNum == 9)
        {

            RateShare.SetActive(true);

        }

        if (CryptograpicEncryption.HasKey("ShareRate"))
        {

            RateBtn.interactable = false;

        }


    }

    /// <summary>
    /// Setting timeScale to 0 also halts FixedUpdate and scaled Invoke timers until something else
    /// changes timeScale.
    /// </summary>
    void DelayIntAds()
    {
        if (RandNum < 7 && UnityAdvertisement.Instance.IsReadyInterstitial())
        {

                isIntres = true;
                Time.timeScale = 0f;
                UnityAdvertisement.Instance.ShowInterstitial();
          
        }
    }

	/// <summary>
	/// Train state toggles on leaving these colliders, not on entering them.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.name == "onTrainCol"){

            this.TrainSwitch.SetActive(true);
            onTrain = true;
		}
        if(other.name == "offTrainCol"){
			
			this.TrainSwitch.SetActive(false);
            onTrain = false;
        }
	}

    void FixedUpdate()
    {
        // The drain runs only while isGameOver is set and the fill is above 0. The Image clamps
        // fillAmount at 0, so subtracting 1/3 per second empties a full ring in about 3 seconds.
        if (ObstacleDetection.isGameOver && SaveMePopup.transform.GetChild(0).GetComponent<Image>().fillAmount != 0)
        {
            SaveMePopup.transform.GetChild(0).GetComponent<Image>().fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            // ceil(fill × 60 / 20) equals ceil(fill × 3). A fill of 1 shows 3, 0.5 shows 2 (1.5
            // rounded up), and 0.3 shows 1.
            SaveMePopup.transform.GetChild(1).GetComponent<Text>().text = Mathf.CeilToInt((SaveMePopup.transform.GetChild(0).GetComponent<Image>().fillAmount * 60f) / 20f).ToString();
        }

        // Polled on every physics step. Exact comparison works because scale is only ever set to
        // exactly 1 or 0.
        if (GameOverScreen.GetComponent<RectTransform>().transform.localScale.x == 1) 
		{   
			GOScreen.SetActive(true) ;
			MainUI.SetActive(false);
			GameObject.Find("BGM").GetComponent<AudioSource>().Stop();
		    if(SceneManager.GetActiveScene().buildIndex == 3)
            {
            	GameObject.Find("RainSound").GetComponent<AudioSource>().Stop() ;
        	}
            // TImer: one step for the three count-ups together
            currentTime += Time.deltaTime;
            // Lerp clamps t at 1. With 200 coins and waitTime 5, the display shows 100 at 2.5
            // seconds and stays at 200 from 5 seconds on. Values of 0 or 1 are shown directly.
            if(CoinDetection.currentCoinsScore > 1)
            {
                GameObject.Find("CoinCountGO").GetComponent<Text>().text = Mathf.FloorToInt(Mathf.Lerp(0f, CoinDetection.currentCoinsScore, currentTime / waitTime)).ToString();
            }
            else
            {
                GameObject.Find("CoinCountGO").GetComponent<Text>().text = CoinDetection.currentCoinsScore.ToString();
            }

            if (CoinDetection.currentGemScore > 1)
            {
                GameObject.Find("GemsCountGO").GetComponent<Text>().text = Mathf.FloorToInt(Mathf.Lerp(0f, CoinDetection.currentGemScore, currentTime / waitTime)).ToString();
            }
            else
            {
                GameObject.Find("GemsCountGO").GetComponent<Text>().text = CoinDetection.currentGemScore.ToString();
            }

            // The float score is rounded up once before interpolating, so the count ends on the
            // same integer shown in the else branch.
            if (Mathf.CeilToInt(CoinDetection.currentScore) > 1)
            {
                GameObject.Find("HighRunCount").GetComponent<Text>().text = Mathf.FloorToInt(Mathf.Lerp(0f, Mathf.CeilToInt(CoinDetection.currentScore), currentTime / waitTime)).ToString();
            }
            else
            {
                GameObject.Find("HighRunCount").GetComponent<Text>().text = Mathf.CeilToInt(CoinDetection.currentScore).ToString();
            }



        }
        else
        {
            GOScreen.SetActive(false);
            MainUI.SetActive(true);
        }
    }
	/// <summary>
	/// Invoked 3 seconds after death or after ShowGameOver. A call that arrives after a revive
	/// finds isCancelGO false and keeps the panel hidden.
	/// </summary>
	void ShowGameOverScreen()
	{	

         if(isCancelGO)
         {
            
            GameOverScreen.GetComponent<RectTransform>().transform.localScale = new Vector3(1 , 1, 1);
            SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(0 , 0, 0);
            StopSound();
            
            
         }
         else
         {
            GameOverScreen.GetComponent<RectTransform>().transform.localScale = new Vector3(0 , 0, 0);
            
         }
        
     }

    /// <summary>
    /// Public entry that forces the game-over outcome: it sets isCancelGO back to true and
    /// schedules the panel 3 seconds later.
    /// </summary>
    public void ShowGameOver()
    {
        isCancelGO = true;
        Invoke("ShowGameOverScreen",3);
    }

    public void SaveMeAction()
    {
        // Deducts the price read when the offer was made from the stored total. An ad-based save
        // skips this.
        if( isGemReward)
        {
            newGems = CryptograpicEncryption.GetInt("totalGemsScore") - savemeGems ;
            CryptograpicEncryption.SetInt("totalGemsScore",newGems) ;
        }   
        CancelInvoke("DelayIntAds");
        CancelInvoke("ShowShare");
        SaveMePopup.GetComponent<RectTransform>().transform.localScale = new Vector3(0 , 0, 0);
        isCancelGO = false;
        ObstacleDetection.isGameOver = false;
        GameplayUIManager.isStart = true;
        RajiniAnimator.GetComponent<Animator>().Play("RajiniIdle");
        RajiniAnimator.GetComponent<Animator>().SetTrigger("StartRun");
        SaveMePopup.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
        // isRajiniMode makes OnTriggerEnter skip the fall path. SaveMeRM clears it and
        // isSavemeMode 3 seconds later.
        CollectableItems.isRajiniMode = true;
        isSavemeMode = true;
        Invoke("SaveMeRM", 3.0f);
        // Requires a CharacterSelected component on this same GameObject.
        gameObject.GetComponent<CharacterSelected>().StartBlink();
        if (otherGameObject != null)
        {
            otherGameObject.transform.parent.gameObject.SetActive(false);
        }
		isRajiniFall = false;
        PauseBtn .SetActive(true) ;
        isPausedMode = false;
        // S1M3 is written as 1 on the first revive only, while the key is still missing.
        if(!CryptograpicEncryption.HasKey("S1M3"))
        {
			CryptograpicEncryption.SetInt("S1M3", 1);
                
        }
        // While MSet2Completed exists and S3M1 is missing, the second revive in this instance
        // writes S3M1.
        if(CryptograpicEncryption.HasKey("MSet2Completed") && !CryptograpicEncryption.HasKey("S3M1")) 
        {
            ++savemeUsed;
            if(savemeUsed == 2)
            {
                 CryptograpicEncryption.SetInt("S3M1",1);
            }
        }
         // PlayerPrefs.Save writes pending PlayerPrefs changes to disk.
         PlayerPrefs.Save();

    }


	/// <summary>
	/// Ends the revive window started by SaveMeAction's 3 second Invoke.
	/// </summary>
	void SaveMeRM()
	{
        CollectableItems.isRajiniMode = false;
        isSavemeMode = false;
       
    }

	/// <summary>
	/// Each named object must exist in the active scene, otherwise Find returns null and
	/// GetComponent throws. Build indexes 3 and 2 each stop their own extra sounds.
	/// </summary>
	void StopSound()
	{  
		GameObject.Find("RunSound").GetComponent<AudioSource>().Stop() ;
		if(SceneManager.GetActiveScene().buildIndex == 3)
        {
            GameObject.Find("RainSound").GetComponent<AudioSource>().Stop();
            GameObject.Find("CarSound").GetComponent<AudioSource>().Stop() ;
            GameObject.Find("ChopperSound").GetComponent<AudioSource>().Stop() ;
            
        }
        else if(SceneManager.GetActiveScene().buildIndex == 2)
        {
            GameObject.Find("RoboVehicleSound").GetComponent<AudioSource>().Stop() ;
            GameObject.Find("SkateSound").GetComponent<AudioSource>().Stop() ;
        }
    }
}
