/*
 * Destroys the GameObject of any collider that enters this trigger with a Projectil component.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ProjectileDestroyer : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.collider.gameObject.GetComponent("Projectil") != null)
			Destroy(other.collider.gameObject);
	}
}
