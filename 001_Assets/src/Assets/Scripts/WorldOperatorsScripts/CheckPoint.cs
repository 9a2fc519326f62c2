/*
 * Checkpoint trigger. On load it lights its lamp if Gestion's CurrentIndex has already reached
 * this Index. Entering it as "Perso" passes it to Gestion.UpdateRepop. Activation lights the lamp,
 * plays the checkpoint sound and emits particles.
 */
using UnityEngine;
using System;

[System.Serializable]

public class CheckPoint : MonoBehaviour {

	public int  Index;
	public int EnabledBy;
	public GameObject LinkedLight;
	public GameObject LinkedParticles;

	public void Awake (){
		if (Reference.Find("WorldOperator")) {
			if(LinkedLight != null) {
				// For example, with CurrentIndex 3, checkpoints with Index 0 to 3 start lit.
				if(Reference.Find("WorldOperator").GetComponent<Gestion>().CurrentIndex >= Index) {          
             		LinkedLight.GetComponent<Light>().enabled = true;
		 			}
				}
			}
		}

	public  void  OnTriggerEnter ( Collider other  ){
		if(other.name == "Perso") {
			if (Reference.Find("WorldOperator")) {
				Reference.Find("WorldOperator").GetComponent<Gestion>().UpdateRepop(gameObject);
				}
			}
		}

	public void  Activation (){
		if(LinkedLight != null) {          
             LinkedLight.GetComponent<Light>().enabled = true;
			// The sound plays only when a linked light exists.
			if(Reference.Find("AudioSource Checkpoint")) {
				Reference.Find("AudioSource Checkpoint").audio.Play();
				}
		 	}
		if(LinkedParticles != null) {
			// Emit sends a single burst of 15 particles.
			LinkedParticles.GetComponent<ParticleEmitter>().Emit(15);
			}
		}
	}
