using UnityEngine;

/// <summary>
/// Shows a short Android toast, made and shown on the current activity's UI thread.
/// </summary>
public class androidToast : MonoBehaviour
{
	public void showToastOnUiThread(string toastString)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
			AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
			AndroidJavaObject toast = toastClass.CallStatic<AndroidJavaObject>("makeText", context, toastString, toastClass.GetStatic<int>("LENGTH_SHORT"));
			toast.Call("show");
		}));
	}
}
