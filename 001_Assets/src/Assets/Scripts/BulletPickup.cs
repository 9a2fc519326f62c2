/*
 * Hands its two projectile prefabs to the player's PlayerController and then removes itself. This
 * happens either when an object named "Perso" touches the trigger, or at Start once the game's
 * progress is far enough along.
 */
using UnityEngine;

[System.Serializable]
public class BulletPickup : MonoBehaviour {
	public GameObject Bullet;
	public GameObject BadBullet;
	
	
	public virtual void OnTriggerEnter (Collider other){
		if(other.gameObject.name == "Perso"){
			(other.gameObject.GetComponent("PlayerController") as PlayerController).Bullet = Bullet;
			(other.gameObject.GetComponent("PlayerController") as PlayerController).BadBullet = BadBullet;
			Destroy(gameObject);
		}
	}
	
	public virtual void Start (){
		// If WorldOperator's first MonoBehaviour, read as Gestion, has CurrentIndex of 140 or
		// more, the pickup is handed over at once without any contact.
		if(((Reference.Find("WorldOperator"))&&(((Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour))) as Gestion).CurrentIndex>=140)))
		{		
			(Reference.Find("Perso").GetComponent("PlayerController") as PlayerController).Bullet = Bullet;
			(Reference.Find("Perso").GetComponent("PlayerController") as PlayerController).BadBullet = BadBullet;			
			Destroy(this.gameObject);
		}
	}
	
	
	public virtual void Awake (){
		Main();
	}
	
	public virtual void Main (){
	}
	
		
}
