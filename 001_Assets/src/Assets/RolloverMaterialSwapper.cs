using UnityEngine;

[System.Serializable]
public class RolloverMaterialSwapper : MonoBehaviour
{
	/// <summary>
	/// Applied by ParentRollout, giving the object its normal look.
	/// </summary>
	public Material Material01;
	/// <summary>
	/// Applied by ParentRollover, giving the object its rollover look.
	/// </summary>
	public Material Material02;
	
	public void Update()
	{ }
	
	public void ParentRollout()
	{	 renderer.material = Material01;
	}
	
	public void ParentRollover()
	{ 	 renderer.material = Material02;
	}
}
