/*
 * Handles a water surface for the player and for projectiles. Start spawns one ripple emitter,
 * switched off, at this object's x and y with z at 0. The ripple then tracks the player's x while
 * the player is inside. Entering and leaving spawn splash prefabs just below the surface, and
 * every splash plays a random sound.
 */
using UnityEngine;


[System.Serializable]
public class TriggerEau : MonoBehaviour {
	
	public GameObject PrefabRiple;
	public GameObject PrefabJump;
	public GameObject PrefabLand;
	private GameObject TargetRiple;
	public AudioClip[] AudioClips;
	public AudioSource[] AudioSources;
	
	public virtual void RandomSon (){
		// Plays on the first of three sources that is idle; if all three are busy, no sound plays.
		// At least three AudioSources and one clip are needed.
		if(AudioSources[0].isPlaying == false){
		// Random.value from 0 to 1 is scaled by the last index and rounded; with 4 clips, 0.6
		// gives 1.8, which rounds to 2. The first and last clips are picked half as often as the
		// others.
		AudioSources[0].PlayOneShot(AudioClips[Mathf.RoundToInt(Random.value * (AudioClips.Length-1))]);
		}else if(AudioSources[1].isPlaying == false){
		AudioSources[1].PlayOneShot(AudioClips[Mathf.RoundToInt(Random.value * (AudioClips.Length-1))]);
		}else if(AudioSources[2].isPlaying == false){
		AudioSources[2].PlayOneShot(AudioClips[Mathf.RoundToInt(Random.value * (AudioClips.Length-1))]);
		}
	}
	
	
	public virtual void Update (){
	
	}
	
	public virtual void Start (){
		TargetRiple = (GameObject)Instantiate(PrefabRiple, new Vector3(transform.position.x, transform.position.y,0), PrefabRiple.transform.rotation);
		(TargetRiple.GetComponent(typeof(ParticleEmitter))as ParticleEmitter).emit =false;
	}
	
	public virtual void OnTriggerStay (Collider other){
		if(other.gameObject.name =="Perso"){
				Vector3 ripplePosition = TargetRiple.transform.position;
				ripplePosition.x = other.transform.position.x;
				TargetRiple.transform.position = ripplePosition;
				
				
		}
	}
	
	public virtual void OnTriggerEnter (Collider other){
		if(other.gameObject.name =="Perso"){
			// The splash spawns 0.05 below this trigger's y, at the player's x.
			Instantiate(PrefabLand, new Vector3(other.transform.position.x, transform.position.y - 0.05f,0), PrefabLand.transform.rotation);
			RandomSon();
			(TargetRiple.GetComponent(typeof(ParticleEmitter))as ParticleEmitter).emit =true;
		}
		// Any object with a Projectil component also gets a splash and sound, but the ripple is
		// left alone.
		if(other.gameObject.GetComponent("Projectil")!=null){
			Instantiate(PrefabLand, new Vector3(other.transform.position.x, transform.position.y - 0.05f,0), PrefabLand.transform.rotation);
			RandomSon();
		}

	}
	
	public virtual void OnTriggerExit (Collider other){
		if(other.gameObject.name =="Perso"){
			Instantiate(PrefabJump, new Vector3(other.transform.position.x, transform.position.y - 0.05f,0), PrefabJump.transform.rotation);
			RandomSon();
			(TargetRiple.GetComponent(typeof(ParticleEmitter))as ParticleEmitter).emit =false;
		}

	
	
	
	}
	
	public virtual void Awake (){
		Main();
	}
	
	public virtual void Main (){
	}

}
