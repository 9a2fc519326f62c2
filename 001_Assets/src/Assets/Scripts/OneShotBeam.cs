using UnityEngine;
using UnityScript.Lang;

public class OneShotBeam : MonoBehaviour {
	
	public void Update () {
	
	}
	
	public void OnTriggerEnter (Collider other) {
		
		//on regarde si l'objet dans lequel on rentre est une poutre one shot
		if(other.collider.gameObject.GetComponent("FireBeam"))
		{
			// The beam is deleted only when Metal is exactly false. A null or non-bool value
			// leaves it in place.
			if(false.Equals(UnityRuntimeServices.GetProperty(other.collider.gameObject.GetComponent("FireBeam"), "Metal")))
			{
				UnityRuntimeServices.Invoke(other.collider.gameObject.GetComponent("FireBeam"), "Delete", new object[0], typeof(MonoBehaviour));
			}
		}
	}
	
	public void Awake () {
		Main();
	}
	
	public void Main () {
		
		//if not, on met gravity à false
		if (!this.gameObject.rigidbody)
		{
			this.gameObject.AddComponent("Rigidbody");
			
			this.rigidbody.useGravity= false;
			
			this.rigidbody.isKinematic=true;
		}
	}
}
