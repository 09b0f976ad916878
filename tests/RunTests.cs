/*
 * Tests the single-player endless run in scenes 2 and 3 through the Host helper. Run starts a
 * scene, lets it settle for 0.1 s and clicks StartGame, asserting that the button was there; a
 * test can call Run again to begin a fresh run. Saved values go through CryptograpicEncryption: a
 * test seeds a key before a run, then reads it back to see what the run stored. Static flags such
 * as laneIndex, isRajiniMode and isGameOver are read directly, and seeding UnityEngine.Random
 * makes the post-crash rolls repeatable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The single-player run, scenes 2 (SiFi) and 3 (Village).
/// </summary>
public class RunTests : GameTest
{
	// As on a fresh start of the game: scene loads keep these statics.
	public RunTests ()
	{
		ObjectPoolManagerM.Instance.objectsPool.Clear ();
	}

	/// <summary>
	/// Build index of the loaded scene. 1 is the scene that the menu and game-over exits lead to.
	/// </summary>
	static int Scene => SceneManager.GetActiveScene ().buildIndex;

	static bool Shown (string name) => Host.Shown (Engine.FindAny (name));

	static AudioSource Sound (string name) => Engine.FindAny (name).GetComponent<AudioSource> ();

	/// <summary>
	/// The saved gem total.
	/// </summary>
	static int Gems => CryptograpicEncryption.GetInt ("totalGemsScore");

	static void Run (int scene)
	{
		Host.Start (scene);
		Host.Wait (0.1f);
		Assert.True (Host.Click ("StartGame"));
	}

	/// <summary>
	/// Touches coin1 to coin7 in turn and wraps around, so 10 coins are coin1 to coin7 then coin1
	/// to coin3 (i = 8 gives coin2). The callers expect every touch to count, even on a repeated
	/// coin.
	/// </summary>
	static void Coins (int count)
	{
		for (int i = 0; i < count; i++)
			Host.Touch ("coin" + (i % 7 + 1));
	}

	[Fact]
	public void RunSceneChanges_RestartAndMenuWithTimeRunning ()
	{
		Run (3);
		Host.Key (KeyCode.LeftArrow);
		Host.Key (KeyCode.Escape);
		// Restarting from the pause menu reloads scene 3 with the lane back at 0 and with time and
		// audio running. The pause therefore does not carry into the new run.
		Assert.True (Host.Click ("ClearLoad"));
		Assert.Equal (3, Scene);
		Assert.Equal (0, PlayerControllerScript.laneIndex);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (AudioListener.pause);
		Assert.True (Host.Click ("StartGame"));
		Host.Key (KeyCode.Escape);
		// Going to the menu from the pause menu shows the loading text and reaches scene 1 within
		// 1.2 s, again unpaused.
		Assert.True (Host.Click ("LoadMainMenuPause"));
		Assert.True (Shown ("LoadingText2"));
		Host.Wait (1.2f);
		Assert.Equal (1, Scene);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (AudioListener.pause);
		Run (2);
		// After a crash and the 3 s wait for the game-over screen, LoadScene also leads to scene
		// 1.
		Host.Touch ("Obstacles_Barrier_Avoid");
		Host.Wait (3);
		Assert.True (Host.Click ("LoadScene"));
		Assert.Equal (1, Scene);
	}

	[Fact]
	public void Missions_GoalMetSavesFlagAndShowsBannerFor3s ()
	{
		// One coin takes the saved count from 249 to the 250 goal, which saves isS1M2 at once. The
		// banner is still up at 2.9 s and gone by 3.1 s.
		CryptograpicEncryption.SetInt ("Coins5000", 249);
		Run (2);
		Host.Touch ("coin1");
		Assert.True (CryptograpicEncryption.HasKey ("isS1M2"));
		Assert.True (Shown ("MissionCompleted"));
		Assert.Equal ("Collect 250 Coins", TextOf ("MissionText"));
		Host.Wait (2.9f);
		Assert.True (Shown ("MissionCompleted"));
		Host.Wait (0.2f);
		Assert.False (Shown ("MissionCompleted"));
	}

	[Fact]
	public void Run_StartLanesJumpScoreAndSavedCharacterWithVehicle ()
	{
		CryptograpicEncryption.SetInt ("selectedCharacter", 2);
		Host.Start (3);
		Host.Wait (0.5f);
		// Before StartGame the lane key is ignored and the score reads 0.
		Host.Key (KeyCode.LeftArrow);
		Assert.Equal (0, PlayerControllerScript.laneIndex);
		Assert.Equal ("0", TextOf ("ScoreCount"));
		Assert.True (Host.Click ("StartGame"));
		Assert.Equal ("RajiniRun", Host.Runner.GetComponent<Animator> ().state);
		Assert.True (Engine.FindAny ("RunSound").GetComponent<AudioSource> ().isPlaying);
		// The left arrow moves the runner to x -2 and a right swipe brings it back to 0, each
		// within 0.5 s. The jump raises y in the same frame as the key.
		Host.Key (KeyCode.LeftArrow);
		Host.Wait (0.5f);
		Assert.Equal (-2f, Host.Runner.transform.position.x, 3);
		Host.Swipe (new Vector3 (1, 0, 0));
		Host.Wait (0.5f);
		Assert.Equal (0f, Host.Runner.transform.position.x, 3);
		Host.Key (KeyCode.UpArrow);
		Assert.True (Host.Runner.transform.position.y > 0);
		Assert.True (int.Parse (TextOf ("ScoreCount")) > 0);
		// Shivaji is the model shown at the start, and touching vm swaps in Chopper.
		Assert.True (Shown ("Shivaji"));
		Assert.False (Shown ("Robo2") || Shown ("Chopper"));
		Host.Touch ("vm");
		Assert.True (Shown ("Chopper"));
		GameObject coin = Engine.FindAny ("coin1");
		// The coin gets a Collider and the trigger message is sent to Chopper by hand, so a score
		// of 1 shows that the vehicle itself collects coins.
		Engine.FindAny ("Chopper").SendMessage ("OnTriggerEnter", coin.AddComponent<Collider> ());
		Assert.Equal ("1", TextOf ("Score"));
	}

	[Fact]
	public void Pickups_CoinsGemsDoubleCoinsAndArrowHint ()
	{
		Run (2);
		// The first coin and the gem each count 1 and play their sounds.
		Host.Touch ("coin1");
		Host.Touch ("Gem");
		Assert.Equal ("1", TextOf ("Score"));
		Assert.Equal ("1", TextOf ("GemsCount"));
		Assert.True (Sound ("CoinSound1").isPlaying && Sound ("GemSound").isPlaying);
		// After 2x the next coin adds 2, so the score and the saved coin total read 1 + 2 = 3
		// while gems stay at 1.
		Host.Touch ("2x");
		Host.Touch ("coin2");
		Assert.Equal ("3", TextOf ("Score"));
		Assert.Equal (3, CryptograpicEncryption.GetInt ("totalCoinScore"));
		Assert.Equal (1, Gems);
		// The arrow hint shows on its first trigger and hides on click. A second trigger in the
		// same run does not show it again.
		Host.Touch ("ArrowTrigger");
		Assert.True (Shown ("arrow"));
		Assert.True (Host.Click ("arrow"));
		Assert.False (Shown ("arrow"));
		Host.Touch ("ArrowTrigger");
		Assert.False (Shown ("arrow"));
	}

	[Fact]
	public void Crash_DeathNewHighRunAndGameOverCountingUp ()
	{
		// The saved high run of 5 is below the score this run reaches, so the crash overwrites it
		// with currentScore and enables the lootbox button.
		CryptograpicEncryption.SetFloat ("highRun", 5);
		Run (3);
		Host.Wait (1);
		Coins (10);
		Host.Touch ("Village_Obstacle_Hay");
		Assert.StartsWith ("SivajiDeath", Host.Runner.GetComponent<Animator> ().state);
		int score = CoinDetection.currentScore;
		Assert.Equal (score, CryptograpicEncryption.GetFloat ("highRun"));
		Assert.True (Engine.FindAny ("Lootbox").GetComponent<Button> ().interactable);
		// The game-over screen appears 3 s after the crash, between the 2.9 s and 3.1 s checks.
		Host.Wait (2.9f);
		Assert.False (Shown ("GameOverScreen"));
		Host.Wait (0.2f);
		Assert.True (Shown ("GameOverScreen"));
		// The coin count starts at 0 and climbs about one coin per half second: 4 or 5 after 2.5
		// s, and all 10 by 5.1 s.
		Assert.Equal ("0", TextOf ("CoinCountGO"));
		Host.Wait (2.5f);
		Assert.InRange (int.Parse (TextOf ("CoinCountGO")), 4, 5);
		Host.Wait (2.6f);
		Assert.Equal ("10", TextOf ("CoinCountGO"));
		Assert.Equal (score.ToString (), TextOf ("HighRunCount"));
	}

	[Fact]
	public void SaveMe_FiveGemsThenTenThenNone ()
	{
		CryptograpicEncryption.SetInt ("totalGemsScore", 20);
		Run (2);
		Host.Touch ("Obstacles_Barrier_Avoid");
		// With 20 gems, the first save costs 5 (20 to 15), saves S1M3 and turns on Rajini mode,
		// which ends within 3 s without a game over.
		Assert.Equal ("Save Me 5x", TextOf ("SaveMeButtonText"));
		Assert.True (Host.Click ("savemeGemButton"));
		Assert.Equal (15, Gems);
		Assert.True (CryptograpicEncryption.HasKey ("S1M3"));
		Assert.True (CollectableItems.isRajiniMode);
		Host.Wait (3);
		Assert.False (CollectableItems.isRajiniMode);
		Assert.False (Shown ("GameOverScreen"));
		Host.Touch ("Hurdles");
		Host.Touch ("Obstacles_Barrier_Slide");
		// The second offer costs 10 and leaves 5 gems. The third crash shows no popup, and the
		// game-over screen follows within 3 s.
		Assert.Equal ("Save Me 10x", TextOf ("SaveMeButtonText"));
		Assert.True (Host.Click ("savemeGemButton"));
		Assert.Equal (5, Gems);
		Host.Wait (3);
		Host.Touch ("Hurdles");
		Host.Touch ("SciFi_ElectrifyJump");
		Assert.False (Shown ("SaveMePopup"));
		Host.Wait (3);
		Assert.True (Shown ("GameOverScreen"));
	}

	[Fact]
	public void Escape_PausesResumesAndLeavesGameOver ()
	{
		Host.Start (2);
		Host.Wait (0.1f);
		// Escape before StartGame does not pause.
		Host.Key (KeyCode.Escape);
		Assert.False (Shown ("PauseMenu"));
		Host.Click ("StartGame");
		Host.Key (KeyCode.Escape);
		// Pausing stops time and audio, and the score text stays the same over a 1 s wait.
		Assert.True (Shown ("PauseMenu"));
		Assert.Equal (0f, Time.timeScale);
		Assert.True (AudioListener.pause);
		string score = TextOf ("ScoreCount");
		Host.Wait (1);
		Assert.Equal (score, TextOf ("ScoreCount"));
		Host.Key (KeyCode.Escape);
		Assert.False (Shown ("PauseMenu"));
		Assert.Equal (1f, Time.timeScale);
		Assert.False (AudioListener.pause);
		// After a crash, Escape brings no pause menu. Once the game-over screen is up 3 s later,
		// Escape leaves for scene 1.
		Host.Touch ("Obstacles_Barrier_Avoid");
		Host.Key (KeyCode.Escape);
		Assert.False (Shown ("PauseMenu"));
		Host.Wait (3);
		Host.Key (KeyCode.Escape);
		Assert.Equal (1, Scene);
	}

	[Fact]
	public void SceneDressing_SlideCameraShootersAndMusic ()
	{
		Run (2);
		Transform cam = Camera.main.transform;
		// The slow-motion trigger moves the main camera to SlideCamPos within 1.5 s. The
		// ResetSloMo event sends it back to OrignalCamPos within 3 s.
		Host.Touch ("SlomoTrigger");
		Host.Wait (1.5f);
		Assert.True (Vector3.Distance (cam.position, Engine.FindAny ("SlideCamPos").transform.position) < 0.1f);
		Host.Event ("ChottaRajini", "ResetSloMo");
		Host.Wait (3);
		Assert.True (Vector3.Distance (cam.position, Engine.FindAny ("OrignalCamPos").transform.position) < 0.1f);
		// Touching the shooter plays its shot and its sound, and the touch flagged true stops
		// both.
		Host.Touch ("SciFi_Obstacle_BaseShooter");
		Assert.True (Engine.FindAny ("Shot2").GetComponent<ParticleSystem> ().isPlaying && Sound ("ShootSound").isPlaying);
		Host.Touch ("SciFi_Obstacle_BaseShooter", true);
		Assert.False (Engine.FindAny ("Shot2").GetComponent<ParticleSystem> ().isPlaying || Sound ("ShootSound").isPlaying);
		// The background music loops on the clip held in LoopBGM.LoopClip.
		Assert.True (Sound ("BGM").isPlaying && Sound ("BGM").loop);
		Assert.Same (Engine.FindAny ("BGM").GetComponent<LoopBGM> ().LoopClip, Sound ("BGM").clip);
	}

	[Fact]
	public void Animation_EventsAndStateBehaviours_SetFlagsRunSoundAndStep ()
	{
		Run (3);
		// JumpCheck and ControllerOFFSlide each set their flag, and ControllerON clears both.
		Host.Event ("ChottaRajini", "JumpCheck");
		Host.Event ("ChottaRajini", "ControllerOFFSlide");
		Assert.True (Animationevent.isJumping && Animationevent.isSlideDeath);
		Host.Event ("ChottaRajini", "ControllerON");
		Assert.False (Animationevent.isJumping || Animationevent.isSlideDeath);
		// The host plays no animator transitions: the states are entered as the controller would.
		Animator animator = Host.Runner.GetComponent<Animator> ();
		// Entering RajiniRun starts RunSound at volume 0.12. Entering RajiniSlide2 sets isSliding
		// and stops the sound, and entering RajiniRun again clears isSliding.
		animator.Play ("RajiniRun");
		Assert.True (Sound ("RunSound").isPlaying);
		Assert.Equal (0.12f, Sound ("RunSound").volume);
		// fixedDeltaTime is first moved away from 0.02, so the later check for 0.02 shows that
		// entering the slide state resets it.
		Time.fixedDeltaTime = 0.005f;
		animator.Play ("RajiniSlide2");
		Assert.True (Animationevent.isSliding);
		Assert.False (Sound ("RunSound").isPlaying);
		Assert.Equal (0.02f, Time.fixedDeltaTime);
		animator.Play ("RajiniRun");
		Assert.False (Animationevent.isSliding);
	}

	[Fact]
	public void SaveMe_OfferNeedsGemsForTheCrashOrAReadyAdOnline ()
	{
		CryptograpicEncryption.SetInt ("totalGemsScore", 9);
		Run (2);
		// With 9 gems the first save costs 5 and leaves 4. The second crash finds too few gems,
		// labels the button No Gems and shows no popup.
		Host.Touch ("Obstacles_Barrier_Avoid");
		Assert.True (Host.Click ("savemeGemButton"));
		Host.Wait (3);
		Host.Touch ("Hurdles");
		Host.Touch ("Obstacles_Barrier_Avoid");
		Assert.Equal ("No Gems", TextOf ("SaveMeButtonText"));
		Assert.False (Shown ("SaveMePopup"));
		// The next runs set carrier reachability, ready ads and Host.Online(true) in turn. The
		// popup appears only in the last of these runs, and it offers only the ad button.
		Run (2);
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Host.Touch ("Obstacles_Barrier_Avoid");
		Assert.False (Shown ("SaveMePopup"));
		Host.Ads (true);
		Run (2);
		Host.Touch ("Obstacles_Barrier_Avoid");
		Assert.False (Shown ("SaveMePopup"));
		Run (2);
		Host.Online (true);
		Host.Touch ("Obstacles_Barrier_Avoid");
		Assert.False (Shown ("savemeGemButton"));
		// The ad revive clears the game-over state, leaves the 4 gems untouched and keeps time at
		// 1.
		Assert.True (Host.Click ("savemeAdButton"));
		Assert.False (ObstacleDetection.isGameOver);
		Assert.Equal (4, Gems);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void SaveMe_InterstitialOrRatePromptAfterCrash_SeededRolls ()
	{
		Host.Ads (true);
		Run (2);
		UnityEngine.Random.InitState (1); // rolls an interstitial, no prompt
		Host.Touch ("Obstacles_Barrier_Avoid");
		Host.Wait (3.7f);
		// The interstitial flag is set 3.7 s after the crash, time still runs at 1, and no prompt
		// shows.
		Assert.True (SaveMeScript.isIntres);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Shown ("RateSharePopup"));
		CryptograpicEncryption.SetInt ("ShareRate", 1);
		Run (2);
		UnityEngine.Random.InitState (6); // rolls the prompt, no interstitial
		Host.Touch ("Obstacles_Barrier_Avoid");
		Host.Wait (3.7f);
		Assert.False (SaveMeScript.isIntres);
		Assert.True (Shown ("RateSharePopup"));
		// The rate button in the prompt starts disabled.
		Assert.False (Engine.FindAny ("RateBtn").GetComponent<Button> ().interactable);
		Host.Ads (false);
		CryptograpicEncryption.SetInt ("totalGemsScore", 5);
		Run (2);
		UnityEngine.Random.InitState (6); // the prompt's roll, then a save
		Host.Touch ("Obstacles_Barrier_Avoid");
		Assert.True (Host.Click ("savemeGemButton"));
		Host.Wait (3.7f);
		// Even with the same seed as the second run, the gem save keeps the popup inactive 3.7 s
		// later.
		Assert.False (Engine.FindAny ("RateSharePopup").activeSelf);
	}

	[Fact]
	public void Crash_LootboxOnlyForBeatenHighRunWithTenCoins ()
	{
		// First run: 1 s of running and 10 coins store a high run above 0, but the lootbox button
		// stays disabled.
		Run (2);
		Host.Wait (1);
		Coins (10);
		Host.Touch ("Obstacles_Barrier_Avoid");
		float first = CryptograpicEncryption.GetFloat ("highRun");
		Assert.True (first > 0);
		Assert.False (Engine.FindAny ("Lootbox").GetComponent<Button> ().interactable);
		// Second run: only 9 coins, and the button stays disabled.
		Run (2);
		Host.Wait (2);
		Coins (9);
		Host.Touch ("Obstacles_Barrier_Avoid");
		Assert.False (Engine.FindAny ("Lootbox").GetComponent<Button> ().interactable);
		// Third run: 10 coins with no wait does not beat the stored high run. The high run stays
		// unchanged and the text reads Lootbox Not Available.
		Run (2);
		Coins (10);
		Host.Touch ("Obstacles_Barrier_Avoid");
		Assert.False (Engine.FindAny ("Lootbox").GetComponent<Button> ().interactable);
		Assert.Equal (first, CryptograpicEncryption.GetFloat ("highRun"));
		Assert.Equal ("Lootbox Not Available", TextOf ("LootboxText"));
	}

	[Fact]
	public void Fall_IntoWaterOrCutPath_NotWhileInvincible ()
	{
		Run (3);
		// The cut path plays the fall without ending the game. Water plays the fall and ends the
		// game with a splash. After rm, water does neither.
		Host.Touch ("PathCutCollider");
		Assert.Equal ("RajiniFall", Host.Runner.GetComponent<Animator> ().state);
		Assert.False (ObstacleDetection.isGameOver);
		Run (3);
		Host.Touch ("Water");
		Assert.Equal ("RajiniFall", Host.Runner.GetComponent<Animator> ().state);
		Assert.True (ObstacleDetection.isGameOver && Engine.FindAny ("Splash").GetComponent<ParticleSystem> ().isPlaying);
		Run (3);
		Host.Touch ("rm");
		Host.Touch ("Water");
		Assert.NotEqual ("RajiniFall", Host.Runner.GetComponent<Animator> ().state);
		Assert.False (ObstacleDetection.isGameOver);
	}

	[Fact]
	public void PowerUps_EndAtTheirSavedDuration ()
	{
		string[] names = { "Magnet", "2x", "vm", "rm" };
		string[] keys = { "MaxMagnetizedTime", "Max2xModeTime", "MaxVehicleModeTime", "MaxRajiniModeTime" };
		for (int i = 0; i < 4; i++) {
			// The durations saved as 2 + i seconds are Magnet 2, 2x 3, vm 4 and rm 5. Each meter
			// is still up 0.1 s before its end and gone 0.1 s after.
			CryptograpicEncryption.SetFloat (keys [i], 2 + i);
			Run (2);
			Host.Touch (names [i]);
			Host.Wait (1.9f + i);
			Assert.True (Shown ("MagnetMeter"));
			// Magnet and vm pull coin7 closer than z 9, and vm and rm clear the barrier.
			bool pulls = names [i] == "Magnet" || names [i] == "vm", clears = names [i] == "vm" || names [i] == "rm";
			Assert.Equal (pulls, Engine.FindAny ("coin7").transform.position.z < 9);
			Assert.Equal (clears, !Shown ("Obstacles_Barrier_Avoid"));
			Host.Wait (0.2f);
			Assert.False (Shown ("MagnetMeter"));
		}
		// A ride of 4 s, its 3 s grace, then a magnet of 2 s from a new tile.
		Run (2);
		Host.Touch ("vm");
		// 7.1 s is just past the ride plus its grace, so Rajini mode is off. The vehicle and
		// magnet keys still hold 4 and 2 from the loop.
		Host.Wait (7.1f);
		Assert.False (CollectableItems.isRajiniMode);
		new GameObject ("Magnet");
		Host.Touch ("Magnet");
		Host.Wait (1.9f);
		Assert.True (Shown ("MagnetMeter"));
	}

	[Fact]
	public void Pool_BlockPastTheEndGoesBackAndIsSpawnedAgain ()
	{
		Run (2);
		// The scene's own block is still active, so this spawn makes a new clone named
		// VillageTile1(Clone).
		GameObject block = Engine.FindAny ("TrackBlock");
		GameObject copy = ObjectPoolManagerM.Instance.Spawn (PoolTypeM.VillageTile1, Vector3.zero);
		Assert.Equal ("VillageTile1(Clone)", copy.name);
		// By 50.1 s the block has run past the end and been deactivated. The next spawn reuses
		// that very object, reactivated at z 60.
		Host.Wait (50.1f);
		Assert.False (block.activeSelf);
		Assert.Same (block, ObjectPoolManagerM.Instance.Spawn (PoolTypeM.VillageTile1, Vector3.forward * 60));
		Assert.True (block.activeSelf);
		Assert.Equal (60f, block.transform.position.z);
		// copy is still active, so a further spawn does not hand it back.
		Assert.NotSame (copy, ObjectPoolManagerM.Instance.Spawn (PoolTypeM.VillageTile1, Vector3.zero));
	}

	[Fact]
	public void Swipes_NearestOfEight_ShortDragsIgnored ()
	{
		Run (2);
		Host.Wait (0.2f);
		// Swipes snap to the nearest of eight directions 45° apart. (-1,1) is up-left, a lane
		// change to -1. (0.6,1) lies about 59° from the x axis, nearer 45° than 90°, so it counts
		// as up-right: back to lane 0 with no jump.
		Host.Swipe (new Vector3 (-1, 1, 0));
		Assert.Equal (-1, PlayerControllerScript.laneIndex);
		Host.Swipe (new Vector3 (0.6f, 1, 0));
		Assert.Equal (0, PlayerControllerScript.laneIndex);
		Assert.Equal (0f, Host.Runner.transform.position.y);
		Vector3 middle = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
		// A 40-pixel drag is too short to count. Had it counted as a left swipe, the lane would
		// read -1 at the next check.
		Engine.MouseDown (middle);
		Engine.Frame ();
		Engine.MouseUp (middle + new Vector3 (-40, 0, 0));
		Engine.Frame ();
		// (-0.3,-1) lies at about 253°, nearer 270° than 225°, so it is a plain down swipe that
		// keeps lane 0. (0.2,1) lies at about 79°, so it is up and starts a jump.
		Host.Swipe (new Vector3 (-0.3f, -1, 0));
		Assert.Equal (0, PlayerControllerScript.laneIndex);
		Host.Swipe (new Vector3 (0.2f, 1, 0));
		Assert.True (Host.Runner.transform.position.y > 0);
	}

	[Fact]
	public void Coins5000_CountsOnlyWhileSet1OrSet7CoinGoalIsOpen ()
	{
		Run (2);
		// With fresh keys, one coin makes Coins5000 read 1.
		Host.Touch ("coin1");
		Assert.Equal (1, CryptograpicEncryption.GetInt ("Coins5000"));
		// With isS1M2 set and isMSet1 at 2, a coin leaves the count at 1.
		CryptograpicEncryption.SetInt ("isS1M2", 1);
		CryptograpicEncryption.SetInt ("isMSet1", 2);
		Run (2);
		Host.Touch ("coin1");
		Assert.Equal (1, CryptograpicEncryption.GetInt ("Coins5000"));
		// With isMSet1 at 7 counting resumes, and under 2x one coin adds 2, giving 3. Setting
		// isS7M2 then stops the count again.
		CryptograpicEncryption.SetInt ("isMSet1", 7);
		Run (2);
		Host.Touch ("2x");
		Host.Touch ("coin1");
		Assert.Equal (3, CryptograpicEncryption.GetInt ("Coins5000"));
		CryptograpicEncryption.SetInt ("isS7M2", 1);
		Run (2);
		Host.Touch ("coin1");
		Assert.Equal (3, CryptograpicEncryption.GetInt ("Coins5000"));
	}
}
