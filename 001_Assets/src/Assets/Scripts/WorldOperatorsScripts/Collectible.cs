/*
 * Pickup object. Unless it is marked Void, it registers with Gestion on load. When "Perso" touches
 * it, it reports the pickup, spawns an optional effect and destroys itself.
 */
using UnityEngine;

[System.Serializable]

public class Collectible : MonoBehaviour {
	
	private GameObject PointeurSurGestion;
	public GameObject EffetParticules;
	public bool Rare;
	public bool Void;
	

	public void Awake (){
		if (Reference.Find("WorldOperator")) {
		// Void items are never registered, so the field stays null for them.
		if(Void == false) {
			PointeurSurGestion = Reference.Find("WorldOperator");
			PointeurSurGestion.GetComponent<Gestion>().AddCollectible(gameObject);
	   		}	
		}
	}
		
	public  void  OnTriggerEnter ( Collider other  ){
		if(other.gameObject.name == "Perso") {
			// The lookup is done again here so that Void items, which have no cached reference,
			// still report the pickup.
			PointeurSurGestion = Reference.Find("WorldOperator");
		if(PointeurSurGestion != null) {
			PointeurSurGestion.GetComponent<Gestion>().PickupCollectible(gameObject);
			}
				if(EffetParticules != null) {			
					// The effect spawns 0.6 units toward negative z from the item.
					Instantiate(EffetParticules, transform.position + new Vector3(0,0, -0.6f), EffetParticules.transform.rotation);
				}
			Destroy(gameObject);
			}
		}
}
