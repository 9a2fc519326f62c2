/*
 * Unlocks or only notifies the named achievement when a collider whose GameObject name equals
 * instigator enters this trigger, logging each action first.
 */
using UnityEngine;

public class TriggerAchievement : MonoBehaviour 
{
	public string achievementName;
	
	public bool unlock = true;
	public bool notify = true;
	public string instigator = "Perso";
	public bool triggerOnce = true;
	
	void OnTriggerEnter(Collider other){
			if (other.gameObject.name == instigator){
			Trigger ();
		}
	}
	
	private void Trigger()
	{
		if(unlock){
			Debug.Log("unlock: " + achievementName);
			AchievementManager.UnlockAchievement(achievementName, notify);}
		else if(notify){
			Debug.Log("notify: " + achievementName);
			AchievementManager.NotifyAchievement(achievementName);}//Appel a la methode Notify()
		// Destroy(this) removes just this component, so later entries no longer fire while the
		// GameObject stays.
		if(triggerOnce){
			Destroy(this);}
	}
	
	[ContextMenu("Notify")]
	private void Notify()
	{
		AchievementManager.NotifyAchievement(achievementName);
		
	}
}
