/*
 * A persistent singleton that tracks per-level achievement progress, a TQP count and a perfect
 * flag. Every write to either is mirrored to PersistentData, so progress survives a reload. The
 * private handlers, reached by message or context menu, update that progress and unlock
 * achievements through AchievementManager. Per-level achievement names are a prefix plus the
 * loaded level name, for example PERFECT_PREFIX followed by the level name.
 */
using UnityEngine;

public class OBNORIOAchievements : MonoBehaviour {
	
	public static KeyCode alternateSkipKey = KeyCode.JoystickButton7;
	
	
	/// <summary>
	/// The first instance wins. Later copies destroy their own game object in Awake.
	/// </summary>
	static OBNORIOAchievements _instance;
	
	public static OBNORIOAchievements instance { get { return _instance;}}
	
	public bool debugMode = false;
		
	public string TQP_PREFIX = "MAXTQP:";
	public string PERFECT_PREFIX = "PERFECT:";
	public string COMPLETE_PREFIX = "COMPLETE:";
	public string ALL_COLLECTIBLE = "ALL_COLLECTIBLES";
	
	public string[] FRAGMENT = new string[]{"FRAGMENT1","FRAGMENT2","FRAGMENT3"};
	public string THREE_BEAM_STRUCTURE = "THREE_BEAM";
	public string SQUEEZE = "SQUEEZE";
	public string FIRST_FRAGMENT = "FIRST_FRAGMENT";
	
	int _tqpCounter;
	/// <summary>
	/// Each assignment also persists the value under CURRENT_LEVEL_TQP_COUNTER.
	/// </summary>
	public int tqpCounter
	{
		get{ return _tqpCounter; }
		set {
			_tqpCounter = value;
			PersistentData.SetInt("CURRENT_LEVEL_TQP_COUNTER",_tqpCounter);
		}
	}
	bool _perfect;
	public bool perfect
	{
		get{ return _perfect; }
		set {
			_perfect = value;
			PersistentData.SetBool("CURRENT_LEVEL_PERFECT",_perfect);
		}
	}
	
	//Action methods
	[ContextMenu("OnLevelStarted")]
	void OnLevelStarted()
	{
		// A level starts with no TQP events and as perfect. Only OnAvatarRespawn clears the
		// perfect flag.
		tqpCounter = 0;
		perfect = true;
	}
	[ContextMenu("OnLevelCompleted")]
	void OnLevelCompleted()
	{
		if(perfect)
		{
			AchievementManager.UnlockAchievement(PERFECT_PREFIX+Application.loadedLevelName);
		}
		if(AchievementManager.IsAchievementExists(COMPLETE_PREFIX+Application.loadedLevelName))
		{
			AchievementManager.UnlockAchievement(COMPLETE_PREFIX+Application.loadedLevelName);
		}
		if(AchievementManager.IsAchievementExists(TQP_PREFIX+Application.loadedLevelName))
		{
			// The TQP achievement unlocks when the count is at or below its target points.
			// Example: with a target of 3, a count of 2 unlocks it and a count of 4 does not.
			int maxTqp = AchievementManager.GetAchievementTargetPoints(TQP_PREFIX+Application.loadedLevelName);
			if(tqpCounter <= maxTqp)
			{
				AchievementManager.UnlockAchievement(TQP_PREFIX+Application.loadedLevelName);
			}
		}
	}
	void OnPickupRare()
	{
		AchievementManager.UnlockAchievement(FIRST_FRAGMENT);
	}
	void OnCountRare(int count)
	{
		// Each fragment achievement unlocks once the count reaches its own target. Example: a
		// count of 2 against targets 1, 2 and 3 unlocks the first two.
		for(int i = 0 ; i < FRAGMENT.Length ; ++i)
		{
			Achievement fragment = AchievementManager.GetAchievementByName(FRAGMENT[i]);
			if(fragment != null && count >= fragment.targetPoints)
			{
				AchievementManager.UnlockAchievement(FRAGMENT[i]);
			}
		}
	}
	void OnPickupCollectible()
	{
		
	}
	void OnCountCollectible(int count)
	{
		Achievement allCollectibles = AchievementManager.GetAchievementByName(ALL_COLLECTIBLE);
		if(allCollectibles != null && count >= allCollectibles.targetPoints)
		{
			AchievementManager.UnlockAchievement(ALL_COLLECTIBLE);
		}
	}
	void OnThreeBeam()
	{
		AchievementManager.UnlockAchievement(THREE_BEAM_STRUCTURE);
	}
	void OnSqueeze()
	{
		AchievementManager.UnlockAchievement(SQUEEZE);
	}
	[ContextMenu("OnMidLevelReached")]
	void OnMidLevelReached()
	{
		
	}
	[ContextMenu("OnAvatarRespawn")]
	void OnAvatarRespawn()
	{
		perfect = false;
	}
	[ContextMenu("OnNewTQP")]
	void OnNewTQP()
	{
		++tqpCounter;
	}
	
	//Init
	
	void Awake()
	{
		if(_instance!=null)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		
		// Reads into the backing fields directly, so loading does not write the same values
		// straight back.
		_perfect = PersistentData.GetBool("CURRENT_LEVEL_PERFECT");
		_tqpCounter = PersistentData.GetInt("CURRENT_LEVEL_TQP_COUNTER");
	}
	
	void OnGUI()
	{
		if(debugMode)
		{
			// The debug overlay covers the full width and the top 30% of the screen.
			GUILayout.BeginArea(new Rect(){width = Screen.width * 1.0f, height = Screen.height * 0.3f});
			GUILayout.BeginVertical();
			GUILayout.Label("current level name: " + Application.loadedLevelName);
			GUILayout.Label("perfect: " + perfect);
			GUILayout.Label("tqpCounter: " + tqpCounter);
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}
}
