// Stand-in for the Unity engine: pointer event handlers that the host delivers as the
// EventSystem would, scene loading, and the social platform's local user. Unity itself does not
// run here.
using System;

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene last loaded, for the host to build.
		/// </summary>
		public static string loadedScene;

		/// <summary>
		/// Ends the running scene, its objects destroyed, and names the one to load.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Console.WriteLine("scene: " + sceneName);
			Engine.Clear();
			loadedScene = sceneName;
		}
	}
}

namespace UnityEngine
{
	/// <summary>
	/// Play Games is the active social platform, so its player is the local user.
	/// </summary>
	public static class Social
	{
		public static GooglePlayGames.BasicApi.LocalPlayer localUser => GooglePlayGames.PlayGamesPlatform.Instance.localUser;
	}
}
