/*
 * Queues achievements to load or save and drains the queues one item per frame in a coroutine that
 * runs while the application plays. Each achievement's earned flag is stored in PersistentData
 * under "ACH:" plus its name. Start launches the coroutine and announces OnWrapperLoaded to parent
 * objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandaloneSDK : MonoBehaviour
{
	Queue<Achievement> _toBeSaved = new Queue<Achievement>();
	Queue<Achievement> _toBeLoaded = new Queue<Achievement>();
	
	void SaveAchievement(Achievement ach)
	{		
		_toBeSaved.Enqueue(ach);
	}
	void LoadAchievement(Achievement ach)
	{
		_toBeLoaded.Enqueue(ach);
	}
	IEnumerator UpdateSession()
	{
		while(Application.isPlaying)
		{
			while(_toBeLoaded.Count > 0)
			{
				Achievement ach = _toBeLoaded.Dequeue();
				// Loading only unlocks. A stored false leaves the achievement as it is.
				if(PersistentData.GetBool("ACH:"+ach.name))
				{
					ach.Unlock();
				}
				yield return null;
				// Checked after the yield, so an item queued during that frame delays the
				// notification until the queue empties again.
				if(_toBeLoaded.Count == 0)
				{
					SendMessageUpwards("OnAchievementsLoaded");
				}
			}
			while(_toBeSaved.Count > 0)
			{
				Achievement ach = _toBeSaved.Dequeue();
				PersistentData.SetBool("ACH:"+ach.name,ach.earned);				
				yield return null;
				if(_toBeSaved.Count == 0)
				{
					SendMessageUpwards("OnAchievementsSaved");
				}
			}
			yield return null;
		}
	}
	
	void Start()
	{
		StartCoroutine("UpdateSession");
		SendMessageUpwards("OnWrapperLoaded");
	}
}
