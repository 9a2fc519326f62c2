/*
 * Holds one serializable achievement record whose unlocked state comes from points: it is earned
 * once currentPoints reaches targetPoints. SetPoints and AddPoints ask AchievementManager to
 * notify only on the change from not earned to earned, while Unlock sets the points directly and
 * sends no notification.
 */
using UnityEngine;


[System.Serializable]
public class Achievement
{
	public string name = "untitled";
	public Texture2D iconLocked;
	public Texture2D iconUnlocked;
	public Texture2D notification;
	public int targetPoints;
	public int currentPoints;
	public string UID = string.Empty;
	
	public Achievement()
	{
	}
	
	public override string ToString()
	{
		return "ACH " +
		       "'" + name + "' " +
		       "UNLOCKED:" + earned + " " +
		       "PTS:" + targetPoints + " " +
		       "UID:" + UID;
	}

	public Texture2D currentIcon
	{
		get
		{
			if (earned) return iconUnlocked;
			else return iconLocked;
		}
	}
	
	/// <summary>
	/// Ratio of current to target points, e.g. 3 of 4 gives 0.75; it is not clamped, so points
	/// above the target give more than 1.
	/// </summary>
	public float progress{ 
		get{ return (float)currentPoints / (float)targetPoints; }
	}
	
	public bool earned{ get{ return currentPoints >= targetPoints; } }
	public void Unlock() { currentPoints = targetPoints; }
	public void SetPoints(int a_points)
	{ 
		bool unlockedBefore = earned;
		
		currentPoints = a_points;

		if (earned && !unlockedBefore) AchievementManager.NotifyAchievement(name);
	}
	public void AddPoints(int a_points){ SetPoints( currentPoints + a_points ); }
}
