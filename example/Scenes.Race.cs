using System.Collections.Generic;
using System.Linq;
using Prototype.NetworkLobby;
using Smooth;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Scene 5, the lobby: the lobby manager with the game's hook, and the players who joined. They
	/// are kept across the race, as the lobby sample keeps them, so a return finds them again.
	/// </summary>
	static void BuildLobby ()
	{
		if (Object.FindObjectOfType<NetworkLobbyManager> () != null)
			return;
		GameObject manager = Kit.Obj ("LobbyManager");
		Kit.Add<NetworkLobbyManager> (manager);
		Kit.Add<RajiniLobbyHook> (manager);
		for (int i = 1; i <= 2; i++)
			Kit.Add<LobbyPlayer> (Kit.Obj ("LobbyPlayer" + i, manager), "playerName", "Player" + i);
		Object.DontDestroyOnLoad (manager);
	}

	/// <summary>
	/// Scene 6, the race: this process hosts it (server and first client) and holds one game player
	/// per lobby player, the first one local.
	/// </summary>
	static void BuildRace ()
	{
		NetworkServer.active = NetworkClient.active = true;
		Kit.Add<HurdleRand> (Kit.Obj ("HurdleRand"));
		Kit.Add<SwipeManager> (Kit.Obj ("SwipeManager"));
		// The local camera: the local racer switches it off on its first frame, on again when the
		// race starts, and moves it after itself; meanwhile it is seen through its own camera.
		Kit.Add<Camera> (Kit.Obj ("LocalPlayerCamera", null, "MainCamera"));
		foreach (string sound in new[] { "SlideSound", "RunSound", "CollideObs", "Finish" })
			Kit.Sound (sound);
		AudioSource shoot = Kit.Sound ("ShootSound");
		AudioSource[] coinSounds = Enumerable.Range (1, 7).Select (i => Kit.Sound ("CoinSound" + i)).ToArray ();

		GameObject canvas = Kit.Ui ("PlayerCanvas", null);
		PlayerCanvas playerCanvas = Kit.Add<PlayerCanvas> (canvas);
		GameObject countdown = Kit.Ui ("CountdownScreen", canvas);
		GameObject finish = Kit.Image ("FinishScreen", canvas, false).gameObject;
		Text returning = Kit.Text ("Returning", canvas);
		Text returningCount = Kit.Text ("ReturningCount", canvas);
		returning.enabled = returningCount.enabled = false;
		NetworkLobbyManager lobby = Object.FindObjectOfType<NetworkLobbyManager> ();
		Kit.Add<PlayerCanvas> (canvas, "gameStatusText", Kit.Text ("GameStatusText", canvas),
			"RunScoreCount", Kit.Text ("RunScoreCount", canvas), "CoinScore", Kit.Text ("CoinScore", canvas),
			"CountdownTimer", Kit.Text ("CountdownTimer", countdown), "Winner", Kit.Text ("Winner", canvas),
			"logger", Kit.Text ("Logger", canvas), "ReturningCount", returningCount,
			"dotPosText", Kit.Text ("dotPosText", canvas), "returningText", returning,
			"positionText", Kit.Text ("PositionText", canvas), "RunScore", Kit.Text ("RunScore", finish),
			"CoinsCollected", Kit.Text ("CoinsCollected", finish), "p1Name", Kit.Text ("p1Name", canvas),
			"p2Name", Kit.Text ("p2Name", canvas), "vs", Kit.Text ("vs", canvas),
			"CountdownScreen", countdown, "FinishScreen", finish,
			"hostDotObj", Kit.Ui ("hostDotObj", canvas), "clientDotObj", Kit.Ui ("clientDotObj", canvas),
			"WinnerBar", Kit.Image ("WinnerBar", canvas, false).gameObject,
			"NM", lobby == null ? null : lobby.gameObject);
		Kit.Image ("Flash", canvas).color = new Color (1f, 1f, 1f, 0f);
		// Child 0 is shown by ExitApp, 1 by OnApplicationPause, 2 by PlayerLeftWin.
		GameObject refresh = Kit.Ui ("RefreshPanel", canvas);
		foreach (string popup in new[] { "ExitPopup", "LeftGamePopup", "OpponentLeftPopup" })
			Kit.Button ("GotoLoby", Kit.Ui (popup, refresh, false), playerCanvas.GotoLoby);

		GameObject startTile = Kit.Obj ("StartTile", null, "VillageTile");
		GameObject[] tiles = Enumerable.Range (1, 10).Select (i => Kit.Obj ("VillageTile" + i, null, "VillageTile", false)).ToArray ();
		Kit.Add<ObjectPoolsInitializersM> (Kit.Obj ("ObjectPoolsInitializers"), "pathObjects", tiles,
			"pathObjectsPoolSizes", Enumerable.Repeat (3, 10).ToArray ());
		List<GameObject> pieces = new List<GameObject> ();
		for (int i = 1; i <= 4; i++) {
			pieces.Add (Kit.Obj ("Environment" + i, null, null, false));
			Kit.Obj ("Houses", pieces [i - 1]);
		}
		Kit.Add<EnvironmentGeneratorM> (Kit.Obj ("EnvironmentGenerator"), "EnvironmentPrefabs", pieces,
			"CurrentPrefabs", new List<GameObject> (), "FinishedPrefab", new List<GameObject> (),
			"defaultgameobject", Kit.Obj ("Environment"), "aipool_number", 2);

		// The 18 hurdles that RandomHurdle places, each with a row of coins and one obstacle.
		string[] obstacles = { "obs", "FlyWalker", "WeightDropper", "BaseShooter", "Octopus" };
		for (int i = 0; i < 18; i++) {
			GameObject hurdle = Kit.Obj ("Hurdle" + (i + 1), null, "Hurdles");
			for (int c = 1; c <= 7; c++)
				Kit.Obj ("coin" + c, hurdle);
			string kind = obstacles [i % obstacles.Length];
			if (kind == "Octopus") {
				// The animator is on the parent, the trigger and its ink on the tagged child.
				GameObject octopus = Kit.Obj ("OctopusShooter", hurdle);
				Kit.Add<Animator> (octopus);
				Effects (Kit.Obj (kind, octopus, kind), 1);
			} else if (kind == "BaseShooter") {
				GameObject shooter = Kit.Obj (kind, hurdle, kind);
				Kit.Add<Animator> (shooter);
				Effects (shooter, 2);
			} else {
				Kit.Obj (kind, hurdle, kind);
			}
		}
		Kit.Obj ("HidePlayer");
		for (int i = 1; i <= 4; i++) {
			GameObject fireworks = Kit.Obj ("fp" + i);
			Kit.Add<AudioSource> (fireworks);
			Effects (fireworks, 2, true);
			for (int c = 1; c <= 2; c++)
				Kit.Add<Animator> (Kit.Obj ("Cracker" + c, fireworks));
		}

		int count = System.Math.Max (1, Engine.Objects.Count (go => go.GetComponent<LobbyPlayer> () != null));
		Host.Opponent = null;
		for (int i = 0; i < count; i++) {
			GameObject player = RacePlayer (i == 0, startTile, coinSounds, shoot);
			if (i == 0)
				Host.Runner = player;
			else
				Host.Opponent = player;
		}
	}

	/// <summary>
	/// A game player as the lobby spawns it, its own camera shown on the local one only.
	/// </summary>
	static GameObject RacePlayer (bool local, GameObject startTile, AudioSource[] coinSounds, AudioSource shoot)
	{
		GameObject player = Kit.Obj ("Player");
		Kit.Add<NetworkIdentity> (player, "isLocalPlayer", local);
		Kit.Add<CharacterController> (player);
		Kit.Add<AudioSource> (player);
		Kit.Add<SmoothSync> (player);
		GameObject camera = Kit.Obj ("PlayerCamera", player, "MainCamera", false);
		Kit.Add<Camera> (camera);
		Kit.Add<CameraControllerM> (camera);
		ToggleEvent onToggleLocal = new ToggleEvent ();
		onToggleLocal.AddListener (camera.SetActive);
		Animator animator = Kit.Add<Animator> (player);
		animator.transitions ["StartRun"] = "RajiniRun";
		Kit.Add<GameplayUIManagerM> (player, "RajiniAnimator", animator);
		Kit.Add<Player> (player, "onToggleShared", new ToggleEvent (), "onToggleLocal", onToggleLocal,
			"onToggleRemote", new ToggleEvent (), "ps", Kit.Add<ParticleSystem> (Kit.Obj ("CoinParticles", player)),
			"coinSnd", coinSounds);
		Kit.Add<PlayerControllerScriptM> (player);
		Kit.Add<HeadParticleManager> (player, "headParticle", Kit.Obj ("HeadParticle", player, null, false));
		Kit.Add<TrackGeneratorM> (player, "prevObject", startTile);
		Kit.Add<BaseShooterManager> (player, "Shoot", shoot);
		Kit.Add<ServerClientCom> (player);
		return player;
	}

	/// <summary>
	/// Particle children 0..count-1 of a shooter or firework, hidden until it fires unless shown.
	/// </summary>
	static void Effects (GameObject parent, int count, bool active = false)
	{
		for (int i = 1; i <= count; i++)
			Kit.Add<ParticleSystem> (Kit.Obj ("Particles" + i, parent, null, active));
	}
}
