/*
 * Moves the collider's center to (666, 666, 666) in local space when no camera renders the object,
 * and back to the origin when one does.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class NoCollisionIsInvisible : MonoBehaviour
{

	public virtual void OnBecameInvisible()
	{
		RuntimeServices.SetProperty(this.collider, "center", new Vector3(666f, 666f, 666f));
	}

	public virtual void OnBecameVisible()
	{
		RuntimeServices.SetProperty(this.collider, "center", new Vector3(0f, 0f, 0f));
	}

	public virtual void Awake (){
		Main();
	}
	
	public virtual void Main()
	{
	}
}
