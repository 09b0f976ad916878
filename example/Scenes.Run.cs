using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scenes 2 (SiFi) and 3 (Village), the single-player run, as their scene files would hold them.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The runner, its camera, the track with pickups and obstacles, the run's screens and sounds.
	/// The two levels differ in their own sounds, SiFi's shooters and the first child of its Canvas.
	/// </summary>
	static void BuildRun (int index)
	{
		// Index 2 is SiFi; any other index builds Village.
		bool sifi = index == 2;

		// Sounds, the ones found by name first; in SiFi the last is ShootSound.
		GameObject sounds = Kit.Obj ("Sounds");
		// Order matters: own [2] is passed to BaseShooterManager as ShootSound.
		AudioSource[] own = (sifi ? new[] { "RoboVehicleSound", "SkateSound", "ShootSound" } : new[] { "RainSound", "CarSound", "ChopperSound" })
			.Select (name => Kit.Sound (name, sounds)).ToArray ();
		Kit.Sound ("RunSound", sounds);
		Kit.Add<LoopBGM> (Kit.Sound ("BGM", sounds).gameObject, "StartClip", new AudioClip (), "LoopClip", new AudioClip ());
		AudioSource death = Kit.Sound ("DeathSound", sounds), gem = Kit.Sound ("GemSound", sounds), pickup = Kit.Sound ("CoinPickup", sounds);
		// CoinSound1 to CoinSound7, the same seven numbers as the coin1 to coin7 names on the
		// track.
		AudioSource[] coinSounds = Enumerable.Range (1, 7).Select (i => Kit.Sound ("CoinSound" + i, sounds)).ToArray ();

		// The camera: ObstacleDetection reads the lootbox's Animator three children down, and its
		// glow, the ParticleSystem at child 2 of the lootbox.
		GameObject cam = Kit.Obj ("Main Camera", null, "MainCamera");
		// Same offset as OrignalCamPos below, so the camera starts where CameraController would
		// return it.
		cam.transform.position = new Vector3 (0, 3, -3);
		Kit.Add<Camera> (cam);
		GamePause pause = Kit.Add<GamePause> (cam);
		// Camera > LootboxView > LootboxStand > LootBox3D, the three levels that ObstacleDetection
		// walks.
		GameObject box = Kit.Obj ("LootBox3D", Kit.Obj ("LootboxStand", Kit.Obj ("LootboxView", cam)));
		Animator boxAnimator = Kit.Add<Animator> (box);
		// Creation order sets the child indices: Box is 0 and LootParticle is 1, which puts Glow
		// at 2.
		Kit.Obj ("Box", box);
		GameObject lootParticle = Kit.Obj ("LootParticle", box, null, false);
		Kit.Add<ParticleSystem> (Kit.Obj ("Glow", box));
		Lootbox lootbox = Kit.Add<Lootbox> (box);

		// The runner: the trigger whose scripts hear every pickup and obstacle. ObstacleDetection
		// hides its child 10 > 1 > 0 in a crash on a train.
		GameObject runner = Kit.Obj ("ChottaRajini", null, "Player");
		Host.Runner = runner;
		Animator animator = Kit.Add<Animator> (runner);
		Kit.Add<CharacterController> (runner);
		GameplayUIManager gameplay = Kit.Add<GameplayUIManager> (runner);
		PlayerControllerScript controller = Kit.Add<PlayerControllerScript> (runner, "changeLaneSpeed", 10f);
		CoinDetection detection = Kit.Add<CoinDetection> (runner);
		SaveMeScript saveMe = Kit.Add<SaveMeScript> (runner);
		if (sifi)
			Kit.Add<BaseShooterManager> (runner, "Shoot", own [2]);
		Kit.Add<ObsEnabler> (runner);
		Kit.Add<Animationevent> (runner);
		// Starting a run moves to the RajiniRun state.
		animator.transitions ["StartRun"] = "RajiniRun";
		animator.behaviours ["RajiniRun"] = new RajiniStateBehaviorM { behaviorState = RajiniStates.RUN };
		// SLIDE1 + 0, 1 and 2 give SLIDE1 to SLIDE3. This relies on the three values being
		// consecutive in RajiniStates.
		for (int i = 1; i <= 3; i++)
			animator.behaviours ["RajiniSlide" + i] = new RajiniStateBehaviorM { behaviorState = RajiniStates.SLIDE1 + i - 1 };
		// Same order as the menu's five character names, so one character index selects the same
		// model.
		GameObject[] models = new[] { "Robo2", "Robo1", "Shivaji", "Basha", "Kabali" }.Select (name => Kit.Obj (name, runner)).ToArray ();
		// One Spects per model, at the same index as that model.
		GameObject[] spects = models.Select (model => Kit.Add<MeshRenderer> (Kit.Obj ("Spects", model)).gameObject).ToArray ();
		foreach (GameObject model in models)
			Kit.Add<SkinnedMeshRenderer> (model);
		// Indices used below: 0 SifiCar, 1 Skate, 2 Chopper, 3 Car. All start inactive.
		GameObject[] vehicles = new[] { "SifiCar", "Skate", "Chopper", "Car" }.Select (name => Kit.Obj (name, runner, null, false)).ToArray ();
		vehicles [2].transform.localPosition = new Vector3 (0, 6, 0);
		GameObject teeth = Kit.Obj ("Teeth", runner);
		// Effects must be the runner's child 10, after five models, four vehicles and Teeth. Trail
		// comes before Ground, so 10 > 1 > 0 reaches Shadow.
		GameObject effects = Kit.Obj ("Effects", runner);
		Kit.Obj ("Trail", effects);
		Kit.Obj ("Shadow", Kit.Obj ("Ground", effects));
		GameObject magnet = Kit.Obj ("RajiniMagnet", runner, null, false);
		GameObject bag = Kit.Obj ("Bag", runner, "bag");
		// Sits 9 units behind the runner.
		Kit.Obj ("DeactivateCoins", runner).transform.localPosition = new Vector3 (.18f, .25f, -9f);
		GameObject trainSwitch = Kit.Obj ("TrainSwitch", runner, "TrainSwitch");
		GameObject slideCam = Kit.Obj ("SlideCamPos", runner), camPos = Kit.Obj ("OrignalCamPos", runner);
		slideCam.transform.localPosition = new Vector3 (2, 1, -2);
		camPos.transform.localPosition = new Vector3 (0, 3, -3);
		GameObject particleRM = Kit.Obj ("ParticleRM", runner, null, false), particle2x = Kit.Obj ("Particle2x", runner, null, false);
		GameObject speedParticle = Kit.Obj ("SpeedParticle", runner, null, false);
		GameObject blast = Kit.Add<ParticleSystem> (Kit.Obj ("PickupBlast", runner)).gameObject;
		ParticleSystem coinBurst = Kit.Add<ParticleSystem> (Kit.Obj ("CoinBurst", runner));
		Kit.Add<CharacterSelected> (runner, "rajiniChar", models, "rajiniSpects", spects,
			"rajiniTeethUp", new[] { Kit.Obj ("TeethUp1", teeth), Kit.Obj ("TeethUp2", teeth) },
			"rajiniTeethDown", new[] { Kit.Obj ("TeethDown1", teeth), Kit.Obj ("TeethDown2", teeth) },
			"vehicle", vehicles, "vmTexture", new Texture[] { new Texture (), new Texture (), new Texture (), new Texture () },
			"vmMaterial", new Material ());
		Kit.Add<CoinDetectionChopper> (vehicles [2], "ps", coinBurst, "coinpickup", pickup, "coinSnd", coinSounds);
		Kit.Add<CameraController> (cam, "target", runner.transform, "slideCamPos", slideCam.transform, "orignalCamPos", camPos.transform);

		// The manager: scene changes, power-up timers, missions, swipes, tile pools, bend reset.
		GameObject manager = Kit.Obj ("GameManager");
		LoadSceneManager loader = Kit.Add<LoadSceneManager> (manager);
		Kit.Add<SwipeManager> (manager);
		// Ten village tiles, all inactive, each with a pool size of 1.
		Kit.Add<ObjectPoolsInitializers> (manager,
			"pathObjects", Enumerable.Range (1, 10).Select (i => Kit.Obj ("VillageTile" + i, null, null, false)).ToArray (),
			"pathObjectsPoolSizes", Enumerable.Repeat (1, 10).ToArray ());
		Kit.Add<BendReset> (manager, "environmentMaterials", new[] { new Material () }, "environmentAlphaMaterials", new[] { new Material () });

		// The screens. In SiFi a crash hides the Canvas's child 0.
		GameObject canvas = Kit.Ui ("Canvas", null);
		// Made first so it becomes the Canvas's child 0. In Village, child 0 is MainUI.
		if (sifi)
			Kit.Image ("SciFiFrame", canvas);
		GameObject hud = Kit.Ui ("MainUI", canvas);
		Kit.Text ("Score", hud, "0");
		Kit.Text ("GemsCount", hud, "0");
		Text distance = Kit.Text ("ScoreCount", hud, "0");
		// Pause button and Resume do what Escape does, but cannot set CoinDetection.isPaused.
		GameObject pauseMenu = Kit.Ui ("PauseMenu", canvas, false);
		// The menu is shown first, then the game is paused.
		GameObject pauseBtn = Kit.Button ("PauseBtn", hud, () => {
			pauseMenu.SetActive (true);
			pause.gamePause ();
		}).gameObject;
		GameObject meter = Kit.Ui ("MagnetMeter", hud, false);
		meter.tag = "PowerMeter";
		GameObject fill = Kit.Image ("PowerMeterFill", meter).gameObject;
		GameObject icon = Kit.Image ("PowerIcon", meter).gameObject;
		// The arrow starts hidden; clicking it calls hideArrow.
		GameObject arrow = Kit.Button ("arrow", hud, detection.hideArrow, false).gameObject;
		GameObject banner = Kit.Ui ("MissionCompleted", hud, false);
		Kit.Text ("MissionText", banner);

		// The start screen with the missions; its button also lets right moves through (fs1).
		GameObject startPanel = Kit.Ui ("StartPanel", canvas);
		// Order: hide the panel, start the game, then fs1.
		Kit.Button ("StartGame", startPanel, () => {
			startPanel.SetActive (false);
			gameplay.StartGame ();
			controller.fs1 ();
		});
		GameObject missions = Kit.Ui ("MissionPanel", startPanel);
		Kit.Text ("SetNumber", missions);
		for (int i = 1; i <= 3; i++)
			Kit.Text ("CurrentMission" + i + "Text", Kit.Image ("CurrentMission" + i, missions).gameObject);

		GameObject startText2 = Kit.Text ("StartText2", pauseMenu, "Paused").gameObject;
		GameObject loadingText2 = Kit.Text ("LoadingText2", pauseMenu, "Loading...", false).gameObject;
		Image progBar = Kit.Image ("ProgressBar", pauseMenu);
		Kit.Button ("Resume", pauseMenu, () => {
			pauseMenu.SetActive (false);
			pause.gameResume ();
		});
		Kit.Button ("LoadMainMenuPause", pauseMenu, loader.LoadMainMenuPause);
		// Reloads this same level, 2 or 3.
		Kit.Button ("ClearLoad", pauseMenu, () => loader.ClearLoad (index));

		GameObject goScreen = Kit.Ui ("GOScreen", canvas);
		Kit.Button ("ClearLoad", goScreen, () => loader.ClearLoad (index));
		Kit.Button ("LoadScene", goScreen, () => loader.LoadScene (1));
		GameObject loadingText = Kit.Text ("LoadingText", goScreen, "Loading...", false).gameObject;
		GameObject rateShare = Kit.Ui ("RateSharePopup", goScreen, false);
		Button rateBtn = Kit.Button ("RateBtn", rateShare, loader.RateGame);
		Kit.Button ("ShareGame", rateShare, loader.ShareGame);

		// Shown by scaling it to 1; active all along, since its texts are found by name.
		GameObject gameOver = Kit.Ui ("GameOverScreen", canvas);
		gameOver.transform.localScale = Vector3.zero;
		foreach (string name in new[] { "CoinCountGO", "GemsCountGO", "HighRunCount", "HighRunTotal" })
			Kit.Text (name, gameOver, "0");
		// LootBoxClose below disables this button, so one lootbox is opened per game over.
		Button lootButton = Kit.Button ("Lootbox", gameOver, lootbox.LootBoxGenerator);
		Kit.Text ("LootboxText", gameOver);
		GameObject lootPopUp = Kit.Ui ("LootPopUp", gameOver, false);
		GameObject coinsLoot = Kit.Ui ("CoinsLoot", lootPopUp), gemsLoot = Kit.Ui ("GemsLoot", lootPopUp);
		Kit.Text ("CoinsLootText", coinsLoot);
		Kit.Text ("GemsLootText", gemsLoot);
		Kit.Button ("LootboxPlay", lootPopUp, lootbox.LootboxPlay);
		Kit.Button ("LootBoxClose", lootPopUp, () => {
			lootbox.LootBoxClose ();
			lootButton.interactable = false;
			lootPopUp.SetActive (false);
		});

		// Shown by scaling it to 1; child 0 is the ring, child 1 the seconds left.
		GameObject popup = Kit.Ui ("SaveMePopup", canvas);
		popup.transform.localScale = Vector3.zero;
		// Made in this order so that Ring is child 0 and Countdown is child 1.
		Kit.Image ("Ring", popup);
		Kit.Text ("Countdown", popup, "3");
		foreach (string name in new[] { "SaveMeButtonText", "SaveMeAdsButtonText", "AvailableGems" })
			Kit.Text (name, popup);
		GameObject gemButton = Kit.Button ("savemeGemButton", popup, saveMe.SaveMeAction).gameObject;
		GameObject adButton = Kit.Button ("savemeAdButton", popup, loader.ShowRewardedAds).gameObject;
		Kit.Button ("ShowGameOver", popup, saveMe.ShowGameOver);
		GameObject noReward = Kit.Ui ("NoRewardPopup", canvas, false);

		// The track: a block coming toward the runner, coins in three lanes, gems, power-ups,
		// obstacles (each with a "col" child that power-ups clear) and triggers.
		GameObject track = Kit.Obj ("Track");
		Kit.Add<BlockScript> (Kit.Obj ("TrackBlock", track), "poolType", PoolTypeM.VillageTile1);
		// x = i % 3 * 2 - 2 cycles through lanes -2, 0 and 2, and z runs from 4 to 24. For
		// example, i = 5 gives coin6 at (2, 0, 9).
		for (int i = 0; i < 21; i++)
			Kit.Obj ("coin" + (i % 7 + 1), track, "coin").transform.position = new Vector3 (i % 3 * 2 - 2, 0, 4 + i);
		// Ten gems in the middle lane at z 30 to 39.
		for (int i = 0; i < 10; i++)
			Kit.Obj ("Gem", track, "gem").transform.position = new Vector3 (0, 0, 30 + i);
		foreach (string name in new[] { "Magnet", "2x", "vm", "rm" }) {
			GameObject power = Kit.Obj (name, track);
			// All four power-ups share one spot, 1 up at z 45.
			power.transform.position = new Vector3 (0, 1, 45);
			Kit.Add<PowerUpsEnableDisable> (power);
			Kit.Add<LookAtCamera> (power);
		}
		GameObject hurdles = Kit.Obj ("Hurdles", track, "Hurdles");
		Kit.Add<HurdlesEnabler> (hurdles);
		// Only the third obstacle differs between the levels.
		foreach (string name in new[] { "Obstacles_Barrier_Avoid", "Obstacles_Barrier_Slide", sifi ? "SciFi_ElectrifyJump" : "Village_Obstacle_Hay" }) {
			GameObject obstacle = Kit.Obj (name, hurdles);
			Kit.Add<ObstacleDetection> (obstacle);
			Kit.Obj ("col", obstacle, "col");
		}
		GameObject water = Kit.Obj ("Water", track);
		Kit.Add<ParticleSystem> (Kit.Obj ("Splash", water));
		Kit.Add<ObstacleDetection> (water);
		foreach (string name in new[] { "PathCutCollider", "WaterJumpTrigger", "onTrainCol", "offTrainCol" })
			Kit.Obj (name, track);
		Kit.Obj ("ArrowTrigger", track, "arrow");
		Kit.Obj ("AttitudeAnim1", track, "AttitudeAnim1");
		Kit.Add<SlomoTrigger> (Kit.Obj ("SlomoTrigger", track));
		if (sifi) {
			// Shooters: two shots under the base shooter, the ink under the octopus's arm.
			GameObject shooter = Kit.Obj ("SciFi_Obstacle_BaseShooter", track, "BaseShooter");
			Kit.Add<Animator> (shooter);
			Kit.Add<ObstacleDetection> (shooter);
			Kit.Add<ParticleSystem> (Kit.Obj ("Shot1", shooter, null, false));
			Kit.Add<ParticleSystem> (Kit.Obj ("Shot2", shooter, null, false));
			GameObject octopus = Kit.Obj ("Octopus", track);
			Kit.Add<Animator> (octopus);
			GameObject arm = Kit.Obj ("Obstacle_Octopus", octopus, "Octopus");
			Kit.Add<ObstacleDetection> (arm);
			Kit.Add<ParticleSystem> (Kit.Obj ("Ink", arm, null, false));
		}

		// Added again once the HUD, pause menu and game over screen exist, since it needs objects
		// from all three.
		Kit.Add<CoinDetection> (runner, "magnetMeter", meter, "RajiniChar", animator, "Magnet", magnet,
			"pickupBlast", blast, "ps", coinBurst, "coinPickup", pickup, "powerIconBar", icon,
			"powerIcon", Kit.Sprites (7), "speedParticle", speedParticle, "GemSound", gem,
			"LoadingText", loadingText, "PauseMenu", pauseMenu, "coinSnd", coinSounds, "ScoreCount", distance,
			"arrow", arrow);
		Kit.Add<SaveMeScript> (runner, "TrainSwitch", trainSwitch, "GOScreen", goScreen, "MainUI", hud,
			"deathSound", death, "PauseBtn", pauseBtn, "savemeGemButton", gemButton, "savemeAdButton", adButton,
			"RateShare", rateShare, "RateBtn", rateBtn);
		Kit.Add<MagnetizedCoin> (bag, "meter", fill);
		// Uses the vehicle indices from where vehicles was made.
		Kit.Add<CollectableItems> (manager, "magnet", magnet, "powerMeter", fill, "chopper", vehicles [2],
			"car", vehicles [3], "skate", vehicles [1], "sificar", vehicles [0], "particleRM", particleRM,
			"particle2x", particle2x, "speedParticle", speedParticle);
		Kit.Add<Missions> (manager, "missionTextBar", Kit.Sprites (2), "missionCompleted", banner, "currentMissionSet", missions);
		Kit.Add<LoadSceneManager> (manager, "progBar", progBar, "startText2", startText2, "loadingText2", loadingText2,
			"NoRewardAwailable", noReward);
		Kit.Add<Lootbox> (box, "lootPopUp", lootPopUp, "GemsLoot", gemsLoot, "CoinsLoot", coinsLoot,
			"lootbox3D", boxAnimator, "lootParticle", lootParticle);
	}
}
