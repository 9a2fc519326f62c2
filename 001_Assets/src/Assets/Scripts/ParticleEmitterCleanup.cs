/*
 * Destroys its own GameObject once no ParticleEmitter remains on it or its children.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ParticleEmitterCleanup : MonoBehaviour
{
	public virtual void FixedUpdate()
	{
		if (gameObject.GetComponentInChildren(typeof(ParticleEmitter)) == null)
			Destroy(gameObject);
	}
}
