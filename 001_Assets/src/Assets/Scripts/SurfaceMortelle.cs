using UnityEngine;

[System.Serializable]
public class SurfaceMortelle : MonoBehaviour {
	private Vector3 LastDirectionProxy = Vector3.zero;
	private float JumpValueProxy;
	private bool GroundedProxy;
	private Vector3 RelativUP = Vector3.zero;
	
	public virtual void OnTriggerEnter (Collider other){
		if(other.name == "Perso"){
			if((((other.GetComponent("Perso SansPhysique")) as Perso).Dead==false)){
				(other.GetComponent("Perso SansPhysique") as Perso).Dead = true;
				if(transform.parent!=null){
				if(transform.parent.gameObject.name!="TriggerChute_v2"){
						(other.GetComponent("Perso SansPhysique") as Perso).RandomAudio((other.GetComponent("Perso SansPhysique") as Perso).DeathSound, (other.GetComponent("Perso SansPhysique") as Perso).AudioSourceDeath);
				}
						}else{
					(other.GetComponent("Perso SansPhysique") as Perso).RandomAudio((other.GetComponent("Perso SansPhysique") as Perso).DeathSound, (other.GetComponent("Perso SansPhysique") as Perso).AudioSourceDeath);
				}
			
			}}	
		}
	
	public virtual void Main (){
		gameObject.layer = 2;
	}
	
	
}
