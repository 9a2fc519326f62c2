/*
 * Reacts to objects entering this trigger. A kinematic rigidbody, other than the excluded wheel
 * and "Feu" objects, is released into physics and flung with random spin. "PlaqueMetalBoss"
 * instead gets a small random tilt and loses its collider.
 */
using UnityEngine;

[System.Serializable]

public class TriggerKinematikLV12 : MonoBehaviour {
	
	float  Force;
	
	public TriggerKinematikLV12 (){
	Force = 25;	
		}
	
	public void Update (){
		}

	public  void  OnTriggerEnter ( Collider other  ){
		// The name checks keep the listed objects out of the launch branch even when they have a
		// rigidbody.
		if (other.gameObject.rigidbody && other.gameObject.name != "roue02" && other.gameObject.name != "roue01" && other.gameObject.name != "roue01cassee" && other.gameObject.name != "roue02cassee" && other.gameObject.name != "Feu" ) {
			if (other.gameObject.rigidbody.isKinematic) {
				other.gameObject.rigidbody.isKinematic = false;
				// Layer 2 is Unity's built-in Ignore Raycast layer, and turning the collider into
				// a trigger stops it from colliding further.
				other.gameObject.layer = 2;
				other.collider.isTrigger = true;
				// With Force 25, x and y each fall between -12.5 and 37.5 and z between -20 and
				// 20.
				other.gameObject.rigidbody.velocity = new Vector3(Force/2 + (-1 + Random.value *2)*Force , Force/2 + (-1 + Random.value *2)*Force, (-1 + Random.value *2)*20);
				other.gameObject.rigidbody.AddTorque(new Vector3(5 + Random.value *2, 5+ Random.value *2, 5 + Random.value *2), ForceMode.VelocityChange);
			}
		} else {
			if (other.gameObject.name == "PlaqueMetalBoss" ) {
				// Each axis is nudged by a random angle from -5 to 5 degrees.
				float angleX = other.gameObject.transform.eulerAngles.x + (-5 + Random.value *10);
				Vector3 angles = other.gameObject.transform.eulerAngles;
				angles.x = angleX;
				other.gameObject.transform.eulerAngles = angles;
				float angleY = other.gameObject.transform.eulerAngles.y + (-5 + Random.value *10);
				angles = other.gameObject.transform.eulerAngles;
				angles.y = angleY;
				other.gameObject.transform.eulerAngles = angles;
				Destroy (other.collider);
			}
		}
	}
}
