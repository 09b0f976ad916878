using System;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

// The engine's state is static and shared: the tests run one at a time (xunit.runner.json too).
[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a fresh save, as a first start on a new phone, with sound and music on and
/// no ad ready; the host starts the scene the test names.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest ()
	{
		PlayerPrefs.FilePath = Path.Combine (Path.GetTempPath (), "runner-tests-playerprefs.txt");
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
		MainMenu.isSound = MainMenu.isMusic = true;
		Player.isSoundStop = true;
		SlomoTrigger.clerp = SlomoTrigger.clerpFinish = false;
		NetworkServer.active = NetworkClient.active = false;
		Host.Ads (false);
	}

	public void Dispose ()
	{
		// A racer leaves the server's static list only while the server is up, so a test that cut
		// it off would hand its racers on to the next race.
		NetworkServer.active = true;
		Engine.Reset ();
	}

	/// <summary>
	/// The text shown by the object of that name, or null when there is none.
	/// </summary>
	protected static string TextOf (string name)
	{
		var text = Host.TextOf (name);
		return text == null ? null : text.text;
	}
}
