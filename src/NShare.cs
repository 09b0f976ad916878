/*
 * Opens the Android share sheet with plain text by building an ACTION_SEND intent and starting it
 * from Unity's current activity.
 */
using UnityEngine;
using UnityEngine.Events;


public static class NShare
{
	public static void ShareAndroid(string body)
	{
		using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"))
		{
			using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent"))
			{
				// The builder calls return the same intent, and each returned Java reference is
				// disposed at once. The intent itself is kept for startActivity.
				using (intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"))) { }
				using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body)) { }
				using (intentObject.Call<AndroidJavaObject>("setType", "text/plain")) { }

				using (var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (var currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					currentActivity.Call("startActivity", intentObject);
			}
		}
	}
}
