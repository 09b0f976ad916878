using System.Linq;
using System.Text;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part of the game: builds the scenes, runs the frame loop and hands the player's input
/// on. Program reads typed commands into these calls; the tests make the same calls.
/// </summary>
public static class Host
{
	public const int RaceScene = 6;

	/// <summary>
	/// The object whose trigger collider touches the track: the runner, or the local racer.
	/// </summary>
	public static GameObject Runner;

	/// <summary>
	/// The remote racer held by this host, or null in a race with no opponent.
	/// </summary>
	public static GameObject Opponent;

	public static void Start (int scene)
	{
		Engine.Reset ();
		Engine.SceneBuilder = Scenes.Build;
		SceneManager.LoadScene (scene);
		Engine.Frame ();
	}

	public static void Wait (float seconds)
	{
		Engine.Run (seconds);
	}

	public static void Key (KeyCode key)
	{
		Engine.PressKey (key);
		Engine.Frame ();
	}

	/// <summary>
	/// A finger pressed at the middle of the screen and released 200 pixels away, one frame later.
	/// </summary>
	public static void Swipe (Vector3 direction)
	{
		Vector3 middle = new Vector3 (UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
		Engine.MouseDown (middle);
		Engine.Frame ();
		Engine.MouseUp (middle + direction.normalized * 200f);
		Engine.Frame ();
	}

	/// <summary>
	/// Clicks the shown, interactable button of that name. Returns false when there is none.
	/// </summary>
	public static bool Click (string name)
	{
		Button button = Engine.Objects.Where (go => go.name == name && Shown (go))
			.Select (go => go.GetComponent<Button> ()).FirstOrDefault (b => b != null);
		if (button == null || !button.interactable)
			return false;
		button.onClick.Invoke ();
		Engine.Frame ();
		return true;
	}

	/// <summary>
	/// The runner's (or the given racer's) trigger meets the object: the object's scripts hear of it
	/// first, then the runner's, as the physics step would send it.
	/// </summary>
	public static bool Touch (string name, bool leave = false, GameObject runner = null)
	{
		runner = runner ?? Runner;
		GameObject other = Engine.Objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		if (other == null || runner == null)
			return false;
		string message = leave ? "OnTriggerExit" : "OnTriggerEnter";
		other.SendMessage (message, ColliderOf (runner), SendMessageOptions.DontRequireReceiver);
		runner.SendMessage (message, ColliderOf (other), SendMessageOptions.DontRequireReceiver);
		Engine.Frame ();
		return true;
	}

	/// <summary>
	/// An animation event: the clip calls the method on the animated object.
	/// </summary>
	public static bool Event (string name, string method)
	{
		GameObject go = GameObject.Find (name);
		if (go == null)
			return false;
		go.SendMessage (method);
		Engine.Frame ();
		return true;
	}

	/// <summary>
	/// The lobby's part when its players are ready: the race scene loads on the server, and the
	/// lobby hook hands each lobby player's choices to its game player. Lobby players past the
	/// given count have left the lobby first (1: a race with no opponent).
	/// </summary>
	public static void StartRace (int count = 2)
	{
		GameObject[] lobbyPlayers = Engine.Objects.Where (go => go.GetComponent<LobbyPlayer> () != null).ToArray ();
		foreach (GameObject left in lobbyPlayers.Skip (count))
			Object.Destroy (left);
		lobbyPlayers = lobbyPlayers.Take (count).ToArray ();
		SceneManager.LoadScene (RaceScene);
		LobbyHook hook = Object.FindObjectOfType<LobbyHook> ();
		NetworkManager manager = Object.FindObjectOfType<NetworkManager> ();
		Player[] players = Engine.Objects.Select (go => go.GetComponent<Player> ()).Where (p => p != null).ToArray ();
		for (int i = 0; i < players.Length && i < lobbyPlayers.Length; i++)
			hook.OnLobbyServerSceneLoadedForPlayer (manager, lobbyPlayers [i], players [i].gameObject);
		Engine.Frame ();
	}

	/// <summary>
	/// The local player types a name in the lobby.
	/// </summary>
	public static bool Name (string name)
	{
		LobbyPlayer player = Object.FindObjectOfType<LobbyPlayer> ();
		if (player == null)
			return false;
		player.playerName = name;
		return true;
	}

	/// <summary>
	/// The opponent's phone leaves the race: the server drops its game player and lobby player.
	/// </summary>
	public static bool OpponentLeaves ()
	{
		if (Opponent == null)
			return false;
		Object.Destroy (Opponent);
		foreach (GameObject left in Engine.Objects.Where (go => go.GetComponent<LobbyPlayer> () != null).Skip (1).ToArray ())
			Object.Destroy (left);
		Engine.Frame ();
		return true;
	}

	/// <summary>
	/// The phone sends the game to the background.
	/// </summary>
	public static void PauseApp ()
	{
		foreach (GameObject go in Engine.Objects.Where (go => go.activeInHierarchy).ToArray ())
			go.SendMessage ("OnApplicationPause", true, SendMessageOptions.DontRequireReceiver);
		Engine.Frame ();
	}

	public static void Ads (bool ready)
	{
		Advertisement.SetReady ("rewardedVideo", ready);
		Advertisement.SetReady ("video", ready);
	}

	public static void Online (bool online)
	{
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
	}

	/// <summary>
	/// An object is shown while it is active and neither it nor a parent is scaled to nothing.
	/// </summary>
	public static bool Shown (GameObject go)
	{
		if (!go.activeInHierarchy)
			return false;
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.localScale.x == 0)
				return false;
		return true;
	}

	public static Text TextOf (string name)
	{
		GameObject go = Engine.FindAny (name);
		return go == null ? null : go.GetComponent<Text> ();
	}

	/// <summary>
	/// What the phone shows: the scene, each shown text, the popups and screens, the buttons.
	/// </summary>
	public static string Screen ()
	{
		StringBuilder screen = new StringBuilder ();
		screen.AppendLine ("== scene " + SceneManager.GetActiveScene ().buildIndex + " ==");
		foreach (GameObject go in Engine.Objects.Where (Shown)) {
			Text text = go.GetComponent<Text> ();
			Button button = go.GetComponent<Button> ();
			if (text != null && text.enabled && !string.IsNullOrEmpty (text.text))
				screen.AppendLine (go.name + ": " + text.text.Replace ("\n", " "));
			if (button != null)
				screen.AppendLine ("[" + go.name + "]" + (button.interactable ? "" : " (off)"));
			else if (IsPopup (go.name))
				screen.AppendLine ("<" + go.name + ">");
		}
		return screen.ToString ();
	}

	static bool IsPopup (string name)
	{
		string lower = name.ToLowerInvariant ();
		return lower.Contains ("popup") || lower.Contains ("screen") || lower.Contains ("menu") || lower.Contains ("panel");
	}

	static Collider ColliderOf (GameObject go)
	{
		return go.GetComponent<Collider> () ?? go.AddComponent<Collider> ();
	}
}
