/*
 * When the Target object enters the trigger, plays one random clip from Sons on this object's
 * AudioSource, unless that source is already playing.
 */
using UnityEngine;

[System.Serializable]
public class TriggerSoundPlayer : MonoBehaviour {
	
	public GameObject Target;
	public AudioClip[] Sons;
	
	public virtual void Update (){
	}
	
	public virtual void OnTriggerEnter (Collider other){
		if(other.gameObject == Target.gameObject){
			if(audio.isPlaying == false){
			audio.PlayOneShot(Sons[Mathf.RoundToInt(Random.value * (Sons.Length-1))]);
			}
		}
	}
	
	public virtual void Awake (){
		Main();
	}
	
	public virtual void Main (){
	}
}
