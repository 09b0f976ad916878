using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the game at scene 0, or at the scene index or "race" given, and reads typed commands.
/// </summary>
public static class Program
{
	static readonly Dictionary<string, Vector3> directions = new Dictionary<string, Vector3> {
		{ "right", new Vector3 (1, 0, 0) }, { "upright", new Vector3 (1, 1, 0) },
		{ "up", new Vector3 (0, 1, 0) }, { "upleft", new Vector3 (-1, 1, 0) },
		{ "left", new Vector3 (-1, 0, 0) }, { "downleft", new Vector3 (-1, -1, 0) },
		{ "down", new Vector3 (0, -1, 0) }, { "downright", new Vector3 (1, -1, 0) },
	};

	const string help = "commands: wait [seconds] | key <Escape|LeftArrow|...> | swipe <up|down|left|right|upleft|...>\n" +
		"  click <button> | touch <object> [<part>] | leave <object> [<part>] | event <object> <method> | pause\n" +
		"  name <lobby name> | race [players] | opponent touch|leave <object> | opponent leaves\n" +
		"  ads on|off | online on|off | screen | help | quit";

	public static void Main (string[] args)
	{
		// With no argument the game starts at scene 0; "race" starts scene 5, then a race with the
		// second argument as the player count, 2 by default.
		string start = args.Length > 0 ? args [0] : "0";
		if (start == "race") {
			Host.Start (5);
			Host.StartRace (args.Length > 1 ? int.Parse (args [1]) : 2);
		} else {
			Host.Start (int.Parse (start));
		}
		Console.WriteLine (help);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Runs of spaces collapse, and a blank line is skipped instead of printing help.
			string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words [0] == "quit")
				break;
			// A bad number, an unknown key or direction, or a missing argument throws; the message
			// is printed and the loop goes on.
			try {
				Console.Write (Run (words));
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
			if (Application.quitRequested)
				break;
		}
		// Reached on quit, on a quit request or at end of input, so preferences are saved in all
		// three cases.
		PlayerPrefs.Save ();
	}

	static string Run (string[] words)
	{
		string arg = words.Length > 1 ? words [1] : null;
		switch (words [0]) {
		case "wait":
			// Uses the invariant culture, so "0.5" means half a second in every locale.
			Host.Wait (arg == null ? 1f : float.Parse (arg, System.Globalization.CultureInfo.InvariantCulture));
			return "";
		case "key":
			Host.Key ((KeyCode)Enum.Parse (typeof(KeyCode), arg, true));
			return "";
		case "swipe":
			Host.Swipe (directions [arg]);
			return "";
		case "click":
			return Host.Click (arg) ? "" : "no shown, active button " + arg + "\n";
		case "touch":
		case "leave":
			// A part that is named but not found is reported; the touch does not go ahead without
			// it.
			GameObject part = words.Length > 2 ? GameObject.Find (words [2]) : null;
			if (words.Length > 2 && part == null)
				return "nothing active named " + words [2] + "\n";
			return Host.Touch (arg, words [0] == "leave", part) ? "" : "nothing active named " + arg + "\n";
		case "event":
			return Host.Event (arg, words [2]) ? "" : "nothing active named " + arg + "\n";
		case "name":
			// With no name given, this passes an empty string.
			return Host.Name (string.Join (" ", words, 1, words.Length - 1)) ? "" : "not in the lobby\n";
		case "race":
			Host.StartRace (arg == null ? 2 : int.Parse (arg));
			return "";
		case "opponent":
			if (arg == "leaves")
				return Host.OpponentLeaves () ? "" : "no opponent\n";
			if (Host.Opponent == null)
				return "no opponent\n";
			return Host.Touch (words [2], arg == "leave", Host.Opponent) ? "" : "nothing active named " + words [2] + "\n";
		case "pause":
			Host.PauseApp ();
			return "";
		case "ads":
			Host.Ads (arg == "on");
			return "";
		case "online":
			Host.Online (arg == "on");
			return "";
		case "screen":
			return Host.Screen ();
		default:
			return help + "\n";
		}
	}
}
