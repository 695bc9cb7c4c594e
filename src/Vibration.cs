using UnityEngine;

/// <summary>
/// Vibrates the phone through the activity's "vibrator" system service.
/// </summary>
public static class Vibration
{
	public static void Vibrate(long milliseconds)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject vibrator = activity.Call<AndroidJavaObject>("getSystemService", "vibrator");
		vibrator.Call("vibrate", milliseconds);
	}
}
