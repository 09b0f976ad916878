using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The saved game. Each value is kept in PlayerPrefs under the caller's own key, as encoded text
/// rather than a plain number, so PlayerPrefs.Save and PlayerPrefs.DeleteKey act on it. The scripts
/// set keys before they read or write; a value must read back in every scene whatever keys holds,
/// so reading does not depend on it. A missing value reads 0.
/// </summary>
public static class CryptograpicEncryption
{
	public static string[] keys;

	public static void SetInt (string key, int value)
	{
		Write (key, value.ToString (CultureInfo.InvariantCulture));
	}

	public static int GetInt (string key)
	{
		return (int)Read (key);
	}

	public static void SetFloat (string key, float value)
	{
		Write (key, value.ToString ("R", CultureInfo.InvariantCulture));
	}

	public static float GetFloat (string key)
	{
		return (float)Read (key);
	}

	public static bool HasKey (string key)
	{
		return PlayerPrefs.HasKey (key);
	}

	static void Write (string key, string value)
	{
		PlayerPrefs.SetString (key, Convert.ToBase64String (Encoding.UTF8.GetBytes (value)));
	}

	static double Read (string key)
	{
		if (!PlayerPrefs.HasKey (key))
			return 0;
		string value = Encoding.UTF8.GetString (Convert.FromBase64String (PlayerPrefs.GetString (key)));
		return double.Parse (value, CultureInfo.InvariantCulture);
	}
}
