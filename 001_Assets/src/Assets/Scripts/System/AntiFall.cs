/*
 * Destroys every game object whose collider enters this trigger.
 */
using UnityEngine;

[System.Serializable]

public class AntiFall : MonoBehaviour {


	public void Update (){
		}	
		
	public  void  OnTriggerEnter ( Collider other  ){
	 Destroy(other.gameObject);
		}	

	}
