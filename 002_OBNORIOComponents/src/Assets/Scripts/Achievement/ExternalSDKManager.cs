/*
 * Keeps one persistent instance that broadcasts achievement save and load requests to components
 * in its own hierarchy. These requests are sent only after a wrapper reports itself loaded through
 * the OnWrapperLoaded message. That message takes effect once and may load LevelToLoad, and the
 * loaded and saved callbacks ask AchievementManager to refresh.
 */
using UnityEngine;


/// <summary>
/// Exemple of how to use Achievements
/// </summary>
public class ExternalSDKManager : MonoBehaviour
{
	public string LevelToLoad = "Uncanny"; //level to load when connection succeeded
	
	
	private static bool _wrapperLoaded = false;
	private static ExternalSDKManager _instance = null;

	
	
	public static bool IsWrapperLoaded()
	{
		return _instance != null && _wrapperLoaded == true;
	}

	public static void SaveAchievement(Achievement ach)
	{
		if (IsWrapperLoaded()) _instance.Save(ach);
	}

	
	public static void LoadAchievement(Achievement ach)
	{
		if (IsWrapperLoaded()) _instance.Load(ach);
	}
	
	
	public void Save(Achievement ach)
	{
		// DontRequireReceiver keeps the broadcast silent when no component handles the message.
		BroadcastMessage("SaveAchievement", ach, SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void Load(Achievement ach)
	{
		BroadcastMessage("LoadAchievement", ach, SendMessageOptions.DontRequireReceiver);
	}
	
	
	
	//#################################################################################
	//### CALLBACK
	//#################################################################################
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// The latest Awake wins, so a second manager replaces the static instance.
		_instance = this;
	}
	
	private void OnWrapperLoaded()
	{
		if (!_wrapperLoaded)
		{
			_wrapperLoaded = true;
			Debug.Log("WRAPPER LOADED");

			//autoload level
			if (LevelToLoad != string.Empty)
				Application.LoadLevel(LevelToLoad);
		}
	}
	
	
	private void OnAchievementsLoaded()
	{
		AchievementManager.Refresh();
	}
	
	
	private void OnAchievementsSaved()
	{
		AchievementManager.Refresh();
	}
}
