/*
 * Drives a two-player networked race through the Host helper and checks what the player sees. Race
 * starts scene 5, optionally names the local player, then starts a race for the given player
 * count. Each test advances simulated time with Host.Wait, feeds keys, swipes and trigger touches,
 * and asserts on positions, UI text, active objects and the logged Engine.Messages. The pre-race
 * countdown ends 9 s after the race starts, so most tests wait 9.1 s before steering.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// A null name keeps the default player name; with players set to 1, Host.Opponent stays null.
	/// </summary>
	static void Race (string name = null, int players = 2)
	{
		Host.Start (5);
		if (name != null)
			Host.Name (name);
		Host.StartRace (players);
	}

	/// <summary>
	/// Returns the forward distance the local runner covers in one 1/60 s wait, which is its
	/// per-frame speed: 0.2 when running freely and 0.05 while slowed by a hit.
	/// </summary>
	static float Step ()
	{
		float z = Host.Runner.transform.position.z;
		Host.Wait (1f / 60);
		return Host.Runner.transform.position.z - z;
	}

	/// <summary>
	/// Uses activeInHierarchy, so an active object under a hidden parent counts as inactive.
	/// </summary>
	static bool Active (string name) => Engine.FindAny (name).activeInHierarchy;

	/// <summary>
	/// The lobby name carries into the race scene as the runner's object name and the first name
	/// label, while the opponent keeps its default name.
	/// </summary>
	[Fact]
	public void LobbyToRace_LobbyNameIsTheRacersName ()
	{
		Race ("Rajini");
		Assert.Equal (Host.RaceScene, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal ("Rajini", Host.Runner.name);
		Assert.Equal ("Rajini", TextOf ("p1Name"));
		Assert.Equal ("Player2", TextOf ("p2Name"));
	}

	// The countdown from 10 reaches 0, and the runners start, 9 s in.
	[Fact]
	public void RaceStart_CountdownHurdlesLanesCameraScore ()
	{
		Race ();
		Host.Wait (1f);
		// Eighteen hurdles take the slots 0, 60, ..., 1020 once each. Hurdle1 sits at slot
		// HurdleRand.hRand, so its z is 60 times that value.
		float[] z = Enumerable.Range (1, 18).Select (i => Engine.FindAny ("Hurdle" + i).transform.position.z).ToArray ();
		Assert.Equal (60f * HurdleRand.hRand, z [0]);
		Assert.Equal (Enumerable.Range (0, 18).Select (i => 60f * i), z.OrderBy (v => v));
		// At 1 + 7.95 = 8.95 s, just before the countdown ends, the screen is still up and the
		// runner has not moved. At 9.05 s the screen is gone.
		Host.Wait (7.95f);
		Assert.True (Active ("CountdownScreen"));
		Assert.Equal (0f, Host.Runner.transform.position.z);
		Host.Wait (0.1f);
		Assert.False (Active ("CountdownScreen"));
		Host.Wait (1f);
		// The local runner takes the lane at x -2 and the opponent the lane at x 2.
		Assert.Equal (-2f, Host.Runner.transform.position.x, 3);
		Assert.Equal (2f, Host.Opponent.transform.position.x, 3);
		// Both the local camera and the remote camera trail the runner by 0.5 to 5 units.
		foreach (string name in new[] { "LocalPlayerCamera", "PlayerCamera" }) {
			Transform camera = Engine.Objects.First (go => go.name == name && go.activeInHierarchy).transform;
			Assert.InRange (Host.Runner.transform.position.z - camera.position.z, 0.5f, 5f);
		}
		// About one second of running gives a score of 15 to 25.
		Assert.InRange (int.Parse (TextOf ("RunScoreCount")), 15, 25);
	}

	[Fact]
	public void RaceControl_LanesJumpSlideAndNextTile ()
	{
		Race ();
		Host.Wait (9.1f);
		// Lanes step by 2. The right arrow moves the runner from -2 to 0 and a right swipe from 0
		// to 2, and each move settles within 0.5 s.
		Host.Key (KeyCode.RightArrow);
		Host.Wait (0.5f);
		Assert.Equal (0f, Host.Runner.transform.position.x, 3);
		Host.Swipe (new Vector3 (1, 0, 0));
		Host.Wait (0.5f);
		Assert.Equal (2f, Host.Runner.transform.position.x, 3);
		// The jump lifts the runner above 0.5 within 0.1 s. The 1 s wait lands it before the down
		// swipe starts the slide.
		Host.Key (KeyCode.UpArrow);
		Host.Wait (0.1f);
		Assert.True (Host.Runner.transform.position.y > 0.5f);
		Host.Wait (1f);
		Host.Swipe (new Vector3 (0, -1, 0));
		Assert.Equal ("ShivajiSlide3", Host.Runner.GetComponent<Animator> ().state);
		// Touching the start tile places a village tile at z 120, and eight environment clones
		// stay inactive.
		Host.Touch ("StartTile");
		Assert.Single (Engine.Objects, go => go.activeSelf && go.name.StartsWith ("VillageTile") && go.transform.position.z == 120f);
		Assert.Equal (8, Engine.Objects.Count (go => go.name.StartsWith ("Environment") && go.name.EndsWith ("(Clone)") && !go.activeSelf));
	}

	[Fact]
	public void RacePickupsAndHits_CoinSavedHitSlowsFlashesShowsEffect ()
	{
		// The saved coin total starts at 5, so one local coin must raise it to 6.
		CryptograpicEncryption.SetInt ("totalCoinScore", 5);
		Race ();
		Host.Wait (9.1f);
		Host.Touch ("coin1");
		// The opponent's pickup neither adds to the local count nor hides the coin.
		Host.Touch ("coin2", false, Host.Opponent);
		Assert.Equal ("1", TextOf ("CoinScore"));
		Assert.Equal (6, CryptograpicEncryption.GetInt ("totalCoinScore"));
		Assert.True (Active ("coin2"));
		Assert.True (Engine.FindAny ("CoinSound1").GetComponent<AudioSource> ().isPlaying);
		// A hit makes the flash fully opaque, shows the head particle and drops the per-frame step
		// to 0.05. The flash fades back to 0 within 0.3 s.
		Host.Touch ("obs");
		Assert.Equal (1f, Engine.FindAny ("Flash").GetComponent<Image> ().color.a);
		Assert.True (Active ("HeadParticle"));
		Assert.Equal (0.05f, Step (), 3);
		Host.Wait (0.3f);
		Assert.Equal (0f, Engine.FindAny ("Flash").GetComponent<Image> ().color.a, 3);
	}

	// The effect goes out through the server's command and its RPC (argument read back) without error.
	[Fact]
	public void Hit_SpeedComesBackTo02AndEffectEndsAfter2s ()
	{
		Race ();
		Host.Wait (9.1f);
		Host.Touch ("obs");
		// Timeline after the hit: at 0.7 s the step is still 0.05, and at about 2.3 s the particle
		// is off and the score has not moved since 0.7 s. By about 2.6 s the step is back to 0.2
		// and the score counts again.
		Host.Wait (0.7f);
		string score = TextOf ("RunScoreCount");
		Assert.Equal (0.05f, Step (), 3);
		Host.Wait (1.6f);
		Assert.False (Active ("HeadParticle"));
		Assert.Equal (score, TextOf ("RunScoreCount"));
		Host.Wait (0.3f);
		Assert.Equal (0.2f, Step (), 3);
		Assert.NotEqual (score, TextOf ("RunScoreCount"));
		Assert.DoesNotContain (Engine.Messages, m => m.StartsWith ("Error"));
	}

	// The lobby countdown from 10 returns at 9 s.
	[Fact]
	public void Finish_FirstPlaceScreenFireworksThenLobby ()
	{
		Race ("Rajini");
		Host.Wait (9.1f);
		Host.Touch ("Finish");
		// When the local runner crosses first, the winner text appears at once. The finish screen
		// waits for the WinScreen animation event.
		Assert.Equal ("Rajini Finished First!", TextOf ("Winner"));
		Assert.True (Active ("WinnerBar"));
		Host.Event ("Rajini", "WinScreen");
		Assert.True (Active ("FinishScreen"));
		Assert.Equal ("You Placed First!", TextOf ("GameStatusText"));
		Assert.Equal ("Waiting for 2nd player to finish", TextOf ("Returning"));
		// Touching fp1 starts the particle system in its first child.
		Host.Touch ("fp1");
		Assert.True (Engine.FindAny ("fp1").transform.GetChild (0).GetComponent<ParticleSystem> ().isPlaying);
		// Only the opponent's finish starts the lobby countdown. At 8.85 s the race scene is still
		// loaded, and at 9 s scene 5 is.
		Host.Touch ("Finish", false, Host.Opponent);
		Assert.Equal ("Returning to Lobby in...", TextOf ("Returning"));
		Host.Wait (8.85f);
		Assert.Equal (Host.RaceScene, SceneManager.GetActiveScene ().buildIndex);
		Host.Wait (0.15f);
		Assert.Equal (5, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void SecondPlace_CountdownOnlyAfterSecondFinish ()
	{
		Race ("Rajini");
		Host.Wait (9.1f);
		// With the opponent first, no countdown runs while the local runner is still racing, even
		// 10 s on. The local finish then shows second place and starts the count at 9.
		Host.Touch ("Finish", false, Host.Opponent);
		Assert.Equal ("Player2 Finished First!", TextOf ("Winner"));
		Host.Wait (10f);
		Assert.Equal ("", TextOf ("ReturningCount"));
		Host.Touch ("Finish");
		Host.Event ("Rajini", "WinScreen");
		Assert.Equal ("You Placed Second!", TextOf ("GameStatusText"));
		Assert.Equal ("Player2 Finished First!", TextOf ("Winner"));
		Assert.Equal ("9", TextOf ("ReturningCount"));
	}

	[Fact]
	public void OpponentLeaves_YouWon ()
	{
		Race ();
		Host.Wait (9.1f);
		// The opponent leaving mid-race awards the win and hides the hurdles, with no error
		// logged. About 5 s later a popup appears.
		Host.OpponentLeaves ();
		Assert.Equal ("You Won!", TextOf ("GameStatusText"));
		Assert.Equal ("Opponent Left the Game", TextOf ("Returning"));
		Assert.False (Active ("Hurdle1"));
		Host.Wait (5.1f);
		Assert.True (Active ("OpponentLeftPopup"));
		Assert.DoesNotContain (Engine.Messages, m => m.StartsWith ("Error"));
	}

	// The server went back to the lobby first: no first place comes, and the countdown from 9
	// quits the app 3 + 8 s after the line.
	[Fact]
	public void NoFirstPlace_ClientQuits ()
	{
		Race ();
		Host.Wait (9.1f);
		NetworkServer.active = false;
		Host.Touch ("Finish");
		Host.Wait (10.9f);
		// The checks at 10.9 s and 11.1 s bracket the quit request, and the race scene stays
		// loaded throughout.
		Assert.False (Application.quitRequested);
		Host.Wait (0.2f);
		Assert.True (Application.quitRequested);
		Assert.Equal (Host.RaceScene, SceneManager.GetActiveScene ().buildIndex);
	}

	// The no-opponent countdown from 20 quits 19 s in.
	[Fact]
	public void NoOpponent_GameEndsAfter19s ()
	{
		// Alone in the race, the finish screen with the restarting text is already up at 18.95 s,
		// and quit is requested by 19.15 s.
		Race (null, 1);
		Assert.Null (Host.Opponent);
		Host.Wait (18.95f);
		Assert.True (Active ("FinishScreen"));
		Assert.Equal ("Opponent Left the Game, \n Restarting Game...", TextOf ("Returning"));
		Assert.False (Application.quitRequested);
		Host.Wait (0.2f);
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void PauseApp_YouLeftTheGame ()
	{
		Race ();
		Host.Wait (9.1f);
		// Pausing the app counts as leaving the game. The loss text and the left-game popup appear
		// at once, the hurdles hide, and no error follows in the next 5 s.
		Host.PauseApp ();
		Assert.Equal ("You Loose!", TextOf ("GameStatusText"));
		Assert.Equal ("You Left the Game", TextOf ("Returning"));
		Assert.True (Active ("LeftGamePopup"));
		Assert.False (Active ("Hurdle1"));
		Host.Wait (5.1f);
		Assert.DoesNotContain (Engine.Messages, m => m.StartsWith ("Error"));
	}

	[Fact]
	public void ClientServerRoundTrip_FourLinesForTheLocalPlayer ()
	{
		// Messages must equal exactly these four lines in this order: one command and one RPC
		// round trip for the local player, with nothing else logged.
		Race ("Rajini");
		Assert.Equal (new[] { "I am the client: Rajini", "The client called me to run on the server: Rajini",
			"I am the server, I handle the important decisions: Rajini", "The server called me to run on the client: Rajini" },
			Engine.Messages);
	}
}
