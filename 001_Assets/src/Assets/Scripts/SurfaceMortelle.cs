/*
 * Kills the player on contact and puts this object on layer 2. In Unity, layer 2 is the built-in
 * Ignore Raycast layer.
 */
using UnityEngine;

[System.Serializable]
public class SurfaceMortelle : MonoBehaviour {
	private Vector3 LastDirectionProxy = Vector3.zero;
	private float JumpValueProxy;
	private bool GroundedProxy;
	private Vector3 RelativUP = Vector3.zero;
	
	public virtual void OnTriggerEnter (Collider other){
		if(other.name == "Perso"){
			// The Dead check means repeated contacts kill and sound only once.
			if((((other.GetComponent("PlayerController")) as PlayerController).Dead==false)){
				(other.GetComponent("PlayerController") as PlayerController).Dead = true;
				// The death sound plays unless the parent is named TriggerChute_v2; an object with
				// no parent always plays it.
				if(transform.parent!=null){
				if(transform.parent.gameObject.name!="TriggerChute_v2"){
						(other.GetComponent("PlayerController") as PlayerController).RandomAudio((other.GetComponent("PlayerController") as PlayerController).DeathSound, (other.GetComponent("PlayerController") as PlayerController).AudioSourceDeath);
				}
						}else{
					(other.GetComponent("PlayerController") as PlayerController).RandomAudio((other.GetComponent("PlayerController") as PlayerController).DeathSound, (other.GetComponent("PlayerController") as PlayerController).AudioSourceDeath);
				}
			
			}}	
		}
	
	public virtual void Awake (){
		Main();
	}
	
	public virtual void Main (){
		gameObject.layer = 2;
	}
	
	
}
