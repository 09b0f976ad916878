using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using Smooth;

public partial class Player : NetworkBehaviour {

	[SyncVar(hook="OnNameChanged")]				//Variable serialisation for name change in server to client
	public string playerName;



	[SyncVar(hook="OnRandChanged")]				//Loading seed to Players present in server
	public int randShared;

	[SyncVar(hook="OnFinishCountChanged")]		//Assigning rank for each player on their finish to server
	public int finishCount;

	[SerializeField] private ToggleEvent onToggleShared;		//Event used for identifying local and remote players on instantiation
	[SerializeField] private ToggleEvent onToggleLocal;
	[SerializeField] private ToggleEvent onToggleRemote;

	[SerializeField] ParticleSystem ps;							//Particle system used for animating coins.
	public float playerSpeed = 0.2f;							//Local Player running speed
	float smoothTime = 0.3f;		// Camera smooth time variable 
	public bool isRegainSpeed = false;		// Regain slowed down speed variable  
	float currentTime = 0; 					// Regaining slowed down speed variable
	float waitTime = 5f; 					// Regaining slowed down speed timer variable
	bool isFinished = false; 				// Check Local Player finished
	[SerializeField] AudioSource[] coinSnd; 				//Coin collecting sound variable

	GameObject mainCamera; 									//Camera used for each player remote and local all in one scene

	GameplayUIManagerM gm; 

	bool isOnceCameraOff = true; 							//To control variable only single time in Udate() function
	bool isOnceCameraOn = true;								//Same as above
	Vector3 velocity = Vector3.zero; 
	float exitCountdown = 10.0f; 							//Variable used to countdown before returning to Lobby
	float returnCountdown = 9.0f; 							//Same as above
	float errorCountdown = 20.0f; 							//Variable used to countdown before return to lobby (Started in result screen)

	GameObject[] hurdles; 									//Array of hurdles generated

	float FlashLength = 0.5f;
	float t = 0;
	bool p1Finish; 											//First Player finish Flag
	bool p2Finish; 											//Second Player finish Flag

	bool isError = true; 

	AudioSource swipeSound, slideSound; 					//Character Jump and slide clips
	public static bool isSoundStop = true;
	int currentScore = 0;									//Score of Local Player
	float textBaseScoreIncreaseAnimationSpeed = 0.05f;
	float scoreAdd;
	float lerpSpeed;
	int currentCoinsScore = 0; 								//Total Coins collected
	int totalCoinScore; 
	GameObject ReturningTextGo; 							//Result screen GameObject
	GameObject ReturningCountGo;							//Coutdown variable GameObject 
	bool isOnceOpponentLeft = true; 						//To control variable only single time in Udate() function
	bool isOnceSetup = true;								// Same as above
	bool isOnceYouLeft = true;								// Same as above

	AudioSource ShootSound;									// Fish Shooting Sound for Local Character generated on Hurdle

	static bool isNoPlayer = false; 

	void Awake()
	{
		currentScore = 0;

		isNoPlayer = false;

	}

	void Start()
	{
		// Keeps the phone screen awake for the whole race.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		hurdles = GameObject.FindGameObjectsWithTag("Hurdles");
		mainCamera = Camera.main.gameObject; 
		EnablePlayer ();
		gm = GetComponent<GameplayUIManagerM> (); 
		ClientHurdleCalls (); 
		swipeSound = GetComponent<AudioSource> ();
		slideSound = GameObject.Find ("SlideSound").GetComponent<AudioSource> ();
		ReturningTextGo = GameObject.Find ("Returning");
		ReturningCountGo = GameObject.Find ("ReturningCount");
		ShootSound = GameObject.Find ("ShootSound").GetComponent<AudioSource> ();

		// Keys must be set before OnTriggerEnter reads or writes the coin total.
		CryptograpicEncryption.keys = new string [5];
		CryptograpicEncryption.keys [0] = "KEY_PH_0";
		CryptograpicEncryption.keys [1] = "KEY_PH_1";
		CryptograpicEncryption.keys [2] = "KEY_PH_2";
		CryptograpicEncryption.keys [3] = "KEY_PH_3";
		CryptograpicEncryption.keys [4] = "KEY_PH_4";

		ClientAssignLane (); 

	}

	/// <summary>
	/// Static, so it is shared by every Player in the process and outlives the objects it holds
	/// until OnDisable removes them.
	/// </summary>
	private static List<Player> players = new List<Player>(); //Player Class instance list holder 


	[ServerCallback]
	void OnEnable ()					//This function executes when a player is instantiated
	{   
		
		if(!NetworkServer.active)
			return;
		
		if (!players.Contains (this))
			players.Add (this);												//Checks if it is the first client. Using Players list

		// Static and set only on the server, since OnEnable returns early elsewhere. Awake resets
		// it to false on every new Player, so on a pure client it stays false and
		// NMCountdownCoroutine never ends the game there.
		if (players.Count == 2) 
		{
			isNoPlayer = false; 
		}
		else 
		{
			isNoPlayer = true; 
		}

	}

	[ServerCallback]
	void OnDisable ()					//This function executes when a player is disconnected from Server
	{																	
		if(!NetworkServer.active)
			return;

		if(players.Contains(this))
			players.Remove(this);			

		//To stop the countdown in case of player 1 who is result screen
		if (ReturningTextGo != null) 
			ReturningTextGo.GetComponent<Text> ().enabled = true;

		//Displaying result screen in uI
		PlayerCanvas.canvas.WriteGameStatusText ("You Won!"); 
		PlayerCanvas.canvas.WriteReturningText ("Opponent Left the Game");
	}

	void DisablePlayer ()		//Function to disable all assets attributed to the player
	{																
		onToggleShared.Invoke (false);

		if (isLocalPlayer)
			onToggleLocal.Invoke (false);

		else
			onToggleRemote.Invoke (false);
	}
	/// <summary>
	/// Shared assets are always toggled, then exactly one of the local or remote sets. Called from
	/// Start, where isLocalPlayer is already known.
	/// </summary>
	void EnablePlayer()				//Enable Local and remote player assets. Incase of First character (Local player) enable main camera during runtime. Deactivates otherwise
	{

		onToggleShared.Invoke(true);

		if(isLocalPlayer)
			onToggleLocal.Invoke(true);
		else
			onToggleRemote.Invoke(true);
	}
	void Update()
	
	{
		// Runs once per instance, so both the local and remote copies start their own no-opponent
		// countdown.
		if (isOnceSetup) {												//Using bool to execute single time
			if (isLocalPlayer) {

				PlayerCanvas.canvas.WriteP1NameText (playerName);
				PlayerCanvas.canvas.WriteVSText ("vs");

				// Initial lane only; RpcLaneAssign overwrites it when it arrives.
				GetComponent< PlayerControllerScriptM >().laneIndex = -1;	//Switching lane to left to differentiate LocalPlayer from Remote Player
				StartCoroutine (NMCountdownCoroutine ()); //Function call to return to lobby in - - seconds incase of no opponent
			}
			else 
			{

				PlayerCanvas.canvas.WriteP2NameText(playerName);
				PlayerCanvas.canvas.WriteVSText ("vs");

				GetComponent< PlayerControllerScriptM >().laneIndex = 1	;		//Switching lane to right to differentiate LocalPlayer from Remote Player
				StartCoroutine (NMCountdownCoroutine ());
			}

			isOnceSetup = false;
		}
		if(!isLocalPlayer)				//Local pkayer executes
		{
			return;
		}
		PlayerCanvas.canvas.WriteP1NameText (playerName);				//Displaying character's name on the left top of the screen

		if (gm.isStart) 
		{		
			
			if (isOnceCameraOn) {

				mainCamera.SetActive (true);							//Enabling main camera on start of runtime
				isOnceCameraOn = false;
			}

				// Leaving is detected by exact text match, so this string must stay identical to
				// the one written in OnDisable. isOnceOpponentLeft keeps the Invoke from being queued
				// every frame.
				if (ReturningTextGo.GetComponent<Text> ().text == "Opponent Left the Game" && isOnceOpponentLeft) {		//Happens when opponent leaves game

					for (int i = 0; i < hurdles.Length; i++) {
						hurdles [i].SetActive (false);
					}
					gm.isStartControl = false; 
					PlayerCanvas.canvas.ShowFinishScreen ();
					isFinished = true;
					Invoke ("PlayerLeftWin", 5.0f);
					isOnceOpponentLeft = false;
				}
				// Must match the text written in OnApplicationPause exactly.
				if (ReturningTextGo.GetComponent<Text> ().text == "You Left the Game" && isOnceYouLeft) {

					for (int i = 0; i < hurdles.Length; i++) {
						hurdles [i].SetActive (false);
					}

					gm.isStartControl = false; 
					PlayerCanvas.canvas.ShowFinishScreen ();
					isFinished = true;
					Invoke ("PlayerLeftWin", 5.0f);
					isOnceYouLeft = false;
				}
			if (gm.isStartControl) 							//Swiping functionality 
			{
				if (SwipeManager.IsSwipingDown () || Input.GetKeyDown (KeyCode.DownArrow)) {
					gameObject.GetComponent<Animator> ().Play ("ShivajiSlide3", 0, 0);
					if (MainMenu.isSound) 
					{
						slideSound.Play ();
					}

				} 
			
				if (SwipeManager.IsSwipingUp () || Input.GetKeyDown (KeyCode.UpArrow)) {
					gameObject.GetComponent<Animator> ().Play ("ShivajiJump4", 0, 0);
					if (MainMenu.isSound) {
						swipeSound.Play ();
					}
				} 
				if (SwipeManager.IsSwipingLeft () || SwipeManager.IsSwipingDownLeft () || SwipeManager.IsSwipingUpLeft () || Input.GetKeyDown (KeyCode.LeftArrow)) {

					gameObject.GetComponent<Animator> ().Play ("LeftNew2", 0, 0);					//Swiping Left (2 animator transactions)
					if (MainMenu.isSound) {
						swipeSound.Play ();
					}
				}
				if (SwipeManager.IsSwipingRight () || SwipeManager.IsSwipingDownRight () || SwipeManager.IsSwipingUpRight () || Input.GetKeyDown (KeyCode.RightArrow)) {

					gameObject.GetComponent<Animator> ().Play ("RightNew2", 0, 0);					//Swiping Right (2 animator transactions)
					if (MainMenu.isSound) {
						swipeSound.Play ();
					}
				}


			}
				//Speed comeback to normal when character comes in contact with octopus/baseshooter
			

				if (isRegainSpeed) {
					if ((currentTime / waitTime) <= 1) {
						currentTime += Time.deltaTime * 2;
						// Mathf.Lerp clamps its factor to 0..1, so speed holds at 0.05 until the
						// ratio passes 0.3. Time runs at double rate, so the ratio reaches 0.3
						// after 0.75 s of real time and 1 after 2.5 s. At that point speed is
						// about 0.155 before the reset below snaps it to 0.2.
						playerSpeed = Mathf.Lerp (0.05f, 0.2f, ((currentTime / waitTime) - 0.3f));
					if (((currentTime / waitTime) + 0.5f) <= 1) {
						// Animator speed climbs from 0.5 and stops being written once it would
						// pass 1, which happens at ratio 0.5, about 1.25 s in real time.
						GetComponent<Animator> ().speed = (currentTime / waitTime) + 0.5f; 

					}
					}
					else 
					{
						 isRegainSpeed = false;
						 playerSpeed = 0.2f;
						 currentTime = 0; 
					}
				}
			
			//Movement of character

			transform.Translate (0, 0, playerSpeed);

			FinishScreenColor (); 
		} 
		else {

			if (isOnceCameraOff) {
				// Before the race starts the local camera is switched off once. It is switched on
				// again through this reference when isStart turns true: Camera.main would not find it.
				mainCamera = GameObject.Find("LocalPlayerCamera");
				mainCamera.SetActive (false);
				isOnceCameraOff = false;
			} 
		}
		// && binds tighter than ||, so the fade also runs whenever the opponent-left text is
		// shown, whatever the volume. Each frame removes about deltaTime of the remaining volume,
		// roughly 1.7% at 60 fps.
		if(isFinished && AudioListener.volume > 0 || ReturningTextGo.GetComponent<Text>().text == "Opponent Left the Game")	//Lerping or Fading stop sound before next level
		{
			if (MainMenu.isSound) {
				AudioListener.volume = Mathf.Lerp (AudioListener.volume, 0, Time.deltaTime); 		
			}
		}

	}
	void LateUpdate()					//Camera rotation update on each frame update
	{
		if (!isLocalPlayer)	//Local Player Executes
		{
			return;
		}

		if(gm.isStart && !isFinished)
		{


			Vector3 wantedPosition = gameObject.transform.TransformPoint (new Vector3 (0,3,-1));	//Assigning camera rotation to local player 
			// Follows a point 3 up and 1 behind in the runner's local space, easing in over about
			// 0.3 s.
			mainCamera.transform.position = Vector3.SmoothDamp (mainCamera.transform.position, wantedPosition, ref velocity,smoothTime); //camera's movement with the movement of the local character

			//Score
			if(!isRegainSpeed)
			{

				// 20 points a second of game time (deltaTime / 0.05), at any frame rate.
				scoreAdd += Time.deltaTime / textBaseScoreIncreaseAnimationSpeed;
				currentScore = Mathf.RoundToInt (scoreAdd);
				PlayerCanvas.canvas.WriteRunScoreCountText (currentScore.ToString ());	//Each frame update the score is seen on UI i.e PlayerUI canvas
			}
		}
	}



	 void OnNameChanged (string value) 			//Executes when Player name is sent over server
	{
		playerName = value;
		gameObject.name = playerName;

	}

	void OnFinishCountChanged (int value) {

		finishCount = value;

	}

	void OnTriggerEnter(Collider other) {				//used for lane difference for both character Local and Remote
		

		//Used for finish line for animations kick in and sound and server calls

		if (other.gameObject.name == "Finish") {

			gm.isStartControl = false; 
			isSoundStop = false; 
			gameObject.GetComponent<Animator> ().SetTrigger ("FinishRace");

			// If no first-place text has arrived when this runner crosses the line, a check is
			// scheduled in 3 s. ExitOnError then acts only if isError is still set.
			if (GameObject.Find ("Winner").GetComponent<Text> ().text == string.Empty) 
				Invoke ("ExitOnError", 3.0f); 


			if (MainMenu.isSound) {
				other.gameObject.GetComponent<AudioSource> ().Play ();

			}

			ClientWonCalls ();

		}

		//Hide Player removed from scene

		if (other.gameObject.name == "HidePlayer") {

			// Update moves the runner only while isStart is true. Disabling SmoothSync stops
			// sending this object's position.
			gm.isStart = false; 
			gameObject.GetComponent<Animator> ().Play ("RajiniIdleX"); 				//Character Idle
			GetComponent<SmoothSync> ().enabled = false;
			Debug.Log ("Stop Anim");


		}

		//Coins Collected

		// Only this device's own racer takes a coin; the opponent's copy passes through it.
		if (isLocalPlayer && (other.gameObject.name == "coin1" || other.gameObject.name == "coin2" || 
			other.gameObject.name == "coin3" || other.gameObject.name == "coin4" || 
			other.gameObject.name == "coin5" || other.gameObject.name == "coin6" ||
			other.gameObject.name == "coin7")) {
			
			
			currentCoinsScore++;
			// Read-increment-write on every coin, saved at once so the total survives a quit or
			// crash.
			totalCoinScore = CryptograpicEncryption.GetInt ("totalCoinScore") + 1;
			CryptograpicEncryption.SetInt ("totalCoinScore", totalCoinScore);
			PlayerPrefs.Save (); 
			other.gameObject.SetActive (false);
			PlayerCanvas.canvas.WriteCoinScoreText (currentCoinsScore.ToString ());
			ps.Emit (1);

		}

		if (other.gameObject.name == "coin1") {

			if (MainMenu.isSound) {
				coinSnd [0].Play ();
			}

		}

		if (other.gameObject.name == "coin2") {

			if (MainMenu.isSound) {
				coinSnd [1].Play ();
			}

		}

		if (other.gameObject.name == "coin3") {

			if (MainMenu.isSound) {
				coinSnd [2].Play ();
			}

		}
		if (other.gameObject.name == "coin4") {

			if (MainMenu.isSound) {
				coinSnd [3].Play ();
			}

		}
		if (other.gameObject.name == "coin5") {

			if (MainMenu.isSound) {
				coinSnd [4].Play ();
			}

		}
		if (other.gameObject.name == "coin6") {

			if (MainMenu.isSound) {
				coinSnd [5].Play ();
			}

		}
		if (other.gameObject.name == "coin7") {

			if (MainMenu.isSound) {
				coinSnd [6].Play ();
			}
					
		}

		//Sound for baseshooter and octopus

		if (other.gameObject.tag == "BaseShooter" || other.gameObject.tag == "Octopus") {
			if (MainMenu.isSound) {

				ShootSound.Stop (); 
			}
		}


		//Firework animations for winners announcement

		
		if (other.gameObject.name == "fp4") {

			other.gameObject.transform.GetChild (0).transform.gameObject.GetComponent<ParticleSystem> ().Play ();
		}
		
		if (other.gameObject.name == "fp1" && p1Finish) {
			
			other.gameObject.transform.GetChild (0).transform.gameObject.GetComponent<ParticleSystem> ().Play ();
			other.gameObject.transform.GetChild (1).transform.gameObject.GetComponent<ParticleSystem> ().Play ();
			other.gameObject.transform.GetChild (2).transform.gameObject.GetComponent<Animator> ().Play ("CrackerAnim");
			other.gameObject.transform.GetChild (3).transform.gameObject.GetComponent<Animator> ().Play ("CrackerAnim");
			if (MainMenu.isSound) {
				other.gameObject.GetComponent<AudioSource> ().Play ();
			}
		}
		
		if (other.gameObject.name == "fp2" && p1Finish) {
			
			other.gameObject.transform.GetChild (0).transform.gameObject.GetComponent<ParticleSystem> ().Play ();
			other.gameObject.transform.GetChild (1).transform.gameObject.GetComponent<ParticleSystem> ().Play ();
			other.gameObject.transform.GetChild (2).transform.gameObject.GetComponent<Animator> ().Play ("CrackerAnim");
			other.gameObject.transform.GetChild (3).transform.gameObject.GetComponent<Animator> ().Play ("CrackerAnim");
			if (MainMenu.isSound) {
				other.gameObject.GetComponent<AudioSource> ().Play ();
			}
		}
		
		if (other.gameObject.name == "fp3" && p1Finish) {
			
			other.gameObject.transform.GetChild (0).transform.gameObject.GetComponent<ParticleSystem> ().Play ();
			other.gameObject.transform.GetChild (1).transform.gameObject.GetComponent<ParticleSystem> ().Play ();
			other.gameObject.transform.GetChild (2).transform.gameObject.GetComponent<Animator> ().Play ("CrackerAnim");
			other.gameObject.transform.GetChild (3).transform.gameObject.GetComponent<Animator> ().Play ("CrackerAnim");
			if (MainMenu.isSound) {
				other.gameObject.GetComponent<AudioSource> ().Play ();
			}
		}





	}



	void OnTriggerExit(Collider other) {

		if (other.gameObject.tag == "BaseShooter" || other.gameObject.tag == "Octopus") {
			if (MainMenu.isSound) { 
				ShootSound.Stop ();
			}
		}

	}

	[Client]
	void ClientWonCalls()
	{
		if (!NetworkClient.active)
			return;
		
		CmdServerWon ();
	}

	[Client]
	void ClientAssignLane()
	{
		if (!NetworkClient.active)
			return;

		CmdAssignLane ();
	}

	[Command]
	public void CmdServerWon() 							//Executed on client's call for finish called
	{
		Won();
	}

	[Command]
	public void CmdAssignLane() 						//Executed on client's call till the player count == 2 
	{
		AssignLane ();
	}

	[Server]
	public void AssignLane()							//Executed on client's call till the player count == 2 now
	{
		if(!NetworkServer.active)
			return;


		for (int i = 0; i < players.Count; i++) 
		{			
			// Sends the caller's netId to every Player. On each client the matching instance takes
			// lane 1 and all others -1, so the last player to call ends up in lane 1.
			players [i].RpcLaneAssign (this.netId);

		}
	}

	[Server]
	public void Won()									//Received sever call from player on finish line
	{
		if(!NetworkServer.active)
			return;

		// The rank comes from this object's own count. RpcGameOver copies the count into every
		// Player, so where that RPC also runs on the server, the next finisher goes from 1 to 2.
		finishCount = finishCount + 1;


		for (int i=0; i < players.Count; i++) 
		{
			players [i].RpcGameOver (this.netId, this.name, finishCount);

		}


	}

	[ClientRpc]
	void RpcGameOver(NetworkInstanceId networkID, string name, int count)			//Update rank from 1 and 2 of each player
	{

		finishCount = count;

		// Every Player instance on every client gets this call. Only the instance that finished
		// writes its result text.
		if(this.netId == networkID && count == 1)											//Condition for first player
		{
			PlayerCanvas.canvas.WriteWinnerText(name + " Finished First!");					//Assigning UI text for winner bar
			PlayerCanvas.canvas.ShowWinnerBar();
			// Clearing this stops ExitOnError from starting the lobby countdown once a first place
			// is known.
			isError = false; 
		}

		if (this.netId == networkID && count == 2) 											//Condition for second player
		{
			PlayerCanvas.canvas.WriteReturningText ("Returning to Lobby in...");
		}

		if(isLocalPlayer)
		{
			if(this.netId == networkID && count == 1)
			{
				p1Finish = true;
			}
			else if(this.netId == networkID && count == 2)
			{
				p2Finish = true;
			}

			// Only the local player starts the countdown, and only after the second finish, so
			// each client runs it once.
			if(count == 2)																	//Countdown initiation only when 2nd player completes game
			{
				StartCoroutine(ExitCountdownCoroutine());
			}
		}
	}

	[ClientRpc]
	void RpcLaneAssign(NetworkInstanceId networkID)
	{
		if(this.netId == networkID)															//Local player assigned to lane 2 i.e LaneIndex = 1
		{
			GetComponent< PlayerControllerScriptM >().laneIndex = 1;
		}
		else 
		{
			GetComponent< PlayerControllerScriptM >().laneIndex = -1;							//Remote player assigned to lane 1 i.e LaneIndex = -1
		}
	}

	void BackToLobby()
	{
		FindObjectOfType<NetworkLobbyManager>().ServerReturnToLobby ();						//Load lobby on server
	}

	void OnRandChanged (int value)															//Receives changed hurdle variable on client
	{
		randShared = value; 
	}

	[Client]
	void ClientHurdleCalls()													
	{
		if(!NetworkClient.active)
			return;

		CmdServerHurdleCalls (); 
	}
	[Command]
	public void CmdServerHurdleCalls ()
	{
		ServerHurdleCalls (); 
	}
	[Server]
	public void ServerHurdleCalls()
	{
		if(!NetworkServer.active)
			return;

		randShared = HurdleRand.hRand;									//Sharing random variable with sever
	}

	public void RandomHurdle()
	{
		if(isLocalPlayer)
		{
			for (int i = 0; i < 18; i++) 
			{
				if (hurdles [i] != null)
				hurdles [i].transform.position = new Vector3 (0, 0, 60 * ((i + randShared) % 18));
				
			}

		}
	}

	/// <summary>
	/// Counts from 10. Each whole-second boundary crossed writes the new floor (9 down to 0), and
	/// reaching 0 returns the server to the lobby about 10 s after the start.
	/// </summary>
	public IEnumerator ExitCountdownCoroutine () 												//Countdown variable for both character before initiation of result screen
	{
		float remainingTime = exitCountdown;
		int floorTime = Mathf.FloorToInt(remainingTime);

		while (remainingTime > 0)
		{
			yield return null;

			remainingTime -= Time.deltaTime;
			int newFloorTime = Mathf.FloorToInt(remainingTime);

			if (newFloorTime != floorTime)
			{
				floorTime = newFloorTime;
				PlayerCanvas.canvas.WriteReturnCountText(floorTime.ToString());
				if(floorTime == 0)
				{
					BackToLobby();
				}
			}
		}
	}

	public void WinScreen()
	{
		if (isLocalPlayer) {

			PlayerCanvas.canvas.ShowFinishScreen ();
			GameObject.Find ("RunSound").GetComponent<AudioSource> ().Stop ();
			isFinished = true;
			PlayerCanvas.canvas.WriteRunScoreText ("Score: " + currentScore.ToString ());
			PlayerCanvas.canvas.WriteCoinsCollectedText ("Coins: " + currentCoinsScore.ToString ());

			if (ReturningCountGo != null) {

				ReturningCountGo.GetComponent<Text> ().enabled = true;
			}
			if (ReturningTextGo != null) {

				ReturningTextGo.GetComponent<Text> ().enabled = true;

			}
			if (p1Finish) {

				PlayerCanvas.canvas.WriteGameStatusText ("You Placed First!");
				PlayerCanvas.canvas.WriteReturningText ("Waiting for 2nd player to finish");
			}
			if (p2Finish) {

				PlayerCanvas.canvas.WriteGameStatusText ("You Placed Second!");
			}
		}
	}

	public void PlayerLeftWin() 																//Executes when player leaves game midway
	{
		gm.isStart = false;
		gm.isStartControl = false;
		gameObject.GetComponent<Animator> ().Play ("RajiniIdleX"); 
		GetComponent<SmoothSync> ().enabled = false;
		// Relies on RefreshPanel child order: 0 is used by ExitApp, 1 by OnApplicationPause, 2
		// here.
		GameObject.Find ("RefreshPanel").transform.GetChild (2).gameObject.SetActive (true);	//Using refresh bar as popup on UI of result screen


	}

	void FinishScreenColor() 																	//Color flashing on winner's screen
	{		
		if (isFinished) {

			// t runs from 0 to 1 over FlashLength (0.5 s) and then stops rising, so the colour
			// settles at WhiteSC.
			reqColor = Color.Lerp (AlphaSC, WhiteSC, t); 

			GameObject.Find ("FinishScreen").GetComponent<Image> ().color = reqColor;

			if (t < 1) {
				t += Time.deltaTime / FlashLength;
			}

		}
	}


	/// <summary>
	/// Same stepping as ExitCountdownCoroutine but from 9, and it quits instead of returning to the
	/// lobby.
	/// </summary>
	public IEnumerator ReturnCountdownCoroutine () 												//Countdown timer for return to main screen
	{
		float remainingTime = returnCountdown;
		int floorTime = Mathf.FloorToInt (remainingTime);

		while (remainingTime > 0) 
		{
			yield return null;

			remainingTime -= Time.deltaTime;
			int newFloorTime = Mathf.FloorToInt (remainingTime);

			if (newFloorTime != floorTime) {
				floorTime = newFloorTime;
				PlayerCanvas.canvas.WriteReturnCountText (floorTime.ToString ());
				if (floorTime == 0) {
					BackToMain ();
				}
			}
		}

	}

	public IEnumerator NMCountdownCoroutine () 													//Countdown timer failure to join a game (network issues)
	{
		float remainingTime = errorCountdown;
		int floorTime = Mathf.FloorToInt (remainingTime);

		while (remainingTime > 0) 
		{
			yield return null;

			remainingTime -= Time.deltaTime;
			int newFloorTime = Mathf.FloorToInt (remainingTime);

			if (newFloorTime != floorTime) 
			{ 		
				floorTime = newFloorTime;

				// From the last five seconds on, with isNoPlayer set, the finish screen is redrawn
				// each second. The count goes 4..0 and the app quits at 0, 20 s after the
				// countdown began.
				if (floorTime <= 4 && isNoPlayer == true) 
				{
					
					for (int i = 0; i < hurdles.Length; i++) {
						hurdles [i].SetActive (false);
					}

					PlayerCanvas.canvas.ShowFinishScreen ();
					GameObject.Find ("RunSound").GetComponent<AudioSource> ().Stop ();
					isFinished = true;
					gm.isStartControl = false;
					PlayerCanvas.canvas.WriteReturnCountText (floorTime.ToString ());

					if (ReturningCountGo != null) {

						ReturningCountGo.GetComponent<Text> ().enabled = true;
					}
					if (ReturningTextGo != null) {

						ReturningTextGo.GetComponent<Text> ().enabled = true;

					}
					PlayerCanvas.canvas.WriteReturningText ("Opponent Left the Game, \n Restarting Game...");


				}
				if (floorTime == 0 && isNoPlayer == true) {
					BackToMain ();
				}
			}
		}

	}

	void ExitOnError()																			//Server went back to Lobby before client, so this function exits the client app
	{
		if (isError)
		StartCoroutine(ReturnCountdownCoroutine()); 

	}

	void BackToMain()																			//Quits the application
	{
		Application.Quit (); 

	}

	void OnApplicationPause(bool pause) 															//If user has choosen to exit game, the countdowns and actions dependent on sever calls are stops all other player is returned to lobby
	{
		if (pause) {

			if (ReturningTextGo != null) 
				ReturningTextGo.GetComponent<Text> ().enabled = true;

			// Written into the shared result text so that Update's isOnceYouLeft branch picks it up
			// on resume.
			PlayerCanvas.canvas.WriteGameStatusText ("You Loose!");
			PlayerCanvas.canvas.WriteReturningText ("You Left the Game");

			GameObject.Find ("RefreshPanel").transform.GetChild (1).gameObject.SetActive (true);
		}

	}

	void ExitApp()
	{
		GameObject.Find ("RefreshPanel").transform.GetChild (0).gameObject.SetActive (true);
	}

}
