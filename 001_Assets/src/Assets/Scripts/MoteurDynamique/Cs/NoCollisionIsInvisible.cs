using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class NoCollisionIsInvisible : MonoBehaviour
{
	public NoCollisionIsInvisible()
	{
	}

	public virtual void OnBecameInvisible()
	{
		RuntimeServices.SetProperty(this.collider, "center", new Vector3(666f, 666f, 666f));
		return;
	}

	public virtual void OnBecameVisible()
	{
		RuntimeServices.SetProperty(this.collider, "center", new Vector3(0f, 0f, 0f));
		return;
	}

	public virtual void Awake (){
		Main();
	}
	
	public virtual void Main()
	{
		return;
	}
}
