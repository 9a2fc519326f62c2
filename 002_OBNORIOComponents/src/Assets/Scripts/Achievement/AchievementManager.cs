using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Keeps the achievements of the game (set on this component) and unlocks, saves and notifies them.
/// The achievements are loaded through the ExternalSDKManager once its wrapper is loaded.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public List<Achievement> achievements = new List<Achievement>();
	public AchievementNotification notificationPrefab; //shown when an achievement is unlocked
	
	public static bool hasNewAchievement = false; //an achievement was unlocked since the achievements view was opened
	
	private static AchievementManager _instance = null;
	private bool _loaded = false;
	
	
	public static int countAchievements
	{
		get { return _instance != null ? _instance.achievements.Count : 0; }
	}
	
	public static Achievement GetAchievementByName(string a_name)
	{
		if (_instance != null)
			foreach (Achievement ach in _instance.achievements)
				if (ach.name == a_name) return ach;
		return null;
	}
	
	public static Achievement GetAchievementByIndex(int a_index)
	{
		if (a_index < 0 || a_index >= countAchievements) return null;
		return _instance.achievements[a_index];
	}
	
	public static bool IsAchievementExists(string a_name)
	{
		return GetAchievementByName(a_name) != null;
	}
	
	public static int GetAchievementTargetPoints(string a_name)
	{
		Achievement ach = GetAchievementByName(a_name);
		return ach != null ? ach.targetPoints : 0;
	}
	
	public static void UnlockAchievement(string a_name)
	{
		UnlockAchievement(a_name, true);
	}
	
	/// <summary>
	/// Unlocks the achievement, saves it through the wrapper and shows its notification. Unknown or already unlocked achievements are ignored.
	/// </summary>
	public static void UnlockAchievement(string a_name, bool a_notify)
	{
		Achievement ach = GetAchievementByName(a_name);
		if (ach == null || ach.earned) return;
		
		ach.Unlock();
		hasNewAchievement = true;
		ExternalSDKManager.SaveAchievement(ach);
		
		if (a_notify) NotifyAchievement(a_name);
	}
	
	public static void NotifyAchievement(string a_name)
	{
		if (_instance == null || _instance.notificationPrefab == null || !IsAchievementExists(a_name)) return;
		
		AchievementNotification notification = (AchievementNotification)Instantiate(_instance.notificationPrefab);
		notification.SendMessage("Notify", a_name); //each notification destroys itself
	}
	
	/// <summary>
	/// Saves every achievement through the wrapper.
	/// </summary>
	public static void NotifySave()
	{
		if (_instance != null)
			foreach (Achievement ach in _instance.achievements)
				ExternalSDKManager.SaveAchievement(ach);
	}
	
	/// <summary>
	/// Called when the wrapper has loaded or saved the achievements.
	/// </summary>
	public static void Refresh()
	{
		int earned = 0;
		for (int i = 0; i < countAchievements; i++)
			if (_instance.achievements[i].earned) earned++;
		Debug.Log("ACHIEVEMENTS: " + earned + "/" + countAchievements + " unlocked");
	}
	
	
	//#################################################################################
	//### CALLBACK
	//#################################################################################
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		_instance = this;
	}
	
	private void Update()
	{
		if (!_loaded && ExternalSDKManager.IsWrapperLoaded())
		{
			_loaded = true;
			foreach (Achievement ach in achievements)
				ExternalSDKManager.LoadAchievement(ach);
		}
	}
}
