/*
 * Shows three collectibles, each with a material from ArrayMaterial picked from a three-entry
 * input list in which a 0 maps to index 1 and any other value maps to index 0. Display sets all
 * three at once, either on their renderers or on their GUI textures. DisplayPlusPlus starts
 * CoroutineDisplay, which sets the renderer materials one at a time, twelve frames apart, and then
 * invokes CouroutineCollectible on the Gestion component of WorldOperator. ParentRollover swaps
 * material 1 for material 2 on each collectible that shows it, and ParentRollout swaps it back.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class CollectibleDisplay : MonoBehaviour {
	
	public Material[] ArrayMaterial;
	
	public GameObject Collectible01;
	public GameObject Collectible02;
	public GameObject Collectible03;

	public int LinkedLevelIndex = 666;
		
	public void Update () {
		
	}
	
	public void Display (object TheArray) {
		
		IList TheSource = (IList)TheArray;
		int[] TheArrayList = new int[3];
		
		TheArrayList[0] = System.Convert.ToInt32(TheSource[0]);
		TheArrayList[1] = System.Convert.ToInt32(TheSource[1]);
		TheArrayList[2] = System.Convert.ToInt32(TheSource[2]);

		//============= BOÎTE
		if(Collectible01.renderer != null)
		{
			//modification de l'array list
			if(TheArrayList[0] == 0)
			TheArrayList[0] = 1;
			else
			TheArrayList[0] = 0;
			
			if(TheArrayList[1] == 0)
			TheArrayList[1] = 1;
			else
			TheArrayList[1] = 0;
			
			if(TheArrayList[2] == 0)
			TheArrayList[2] = 1;
			else
			TheArrayList[2] = 0;
		
			Collectible01.renderer.material = ArrayMaterial[TheArrayList[0]];
			Collectible02.renderer.material = ArrayMaterial[TheArrayList[1]];
			Collectible03.renderer.material = ArrayMaterial[TheArrayList[2]];
		}
		
		//============= GUI
		if(Collectible01.guiTexture != null)
		{
			// The flip above runs only when Collectible01 has a renderer, so without one this
			// block uses the raw input values as indexes.
			Collectible01.guiTexture.texture = ArrayMaterial[TheArrayList[0]].mainTexture;
			Collectible02.guiTexture.texture = ArrayMaterial[TheArrayList[1]].mainTexture;
			Collectible03.guiTexture.texture = ArrayMaterial[TheArrayList[2]].mainTexture;
		}

	}
	
	public void DisplayPlusPlus (object TheArray) {
		
		// Starting the coroutine by its string name lets StopCoroutine stop it with the same name.
		StartCoroutine("CoroutineDisplay", TheArray);
		
	}
	
	public IEnumerator CoroutineDisplay (object TheArray){
		
		IList TheSource = (IList)TheArray;
		int[] ProxiArray = new int[3];
		
		ProxiArray[0] = System.Convert.ToInt32(TheSource[0]);
		ProxiArray[1] = System.Convert.ToInt32(TheSource[1]);
		ProxiArray[2] = System.Convert.ToInt32(TheSource[2]);
		
		//modification de l'array list
		if(ProxiArray[0] == 0)
		ProxiArray[0] = 1;
		else
		ProxiArray[0] = 0;
		
		if(ProxiArray[1] == 0)
		ProxiArray[1] = 1;
		else
		ProxiArray[1] = 0;
		
		if(ProxiArray[2] == 0)
		ProxiArray[2] = 1;
		else
		ProxiArray[2] = 0;
			
		// Each yield waits one frame, so the first material appears after twelve frames and each
		// of the next two twelve frames later.
		for(int Frame = 0; Frame < 12; Frame++)
		yield return null;
	
		Collectible01.renderer.material = ArrayMaterial[ProxiArray[0]];
		
		for(int Frame = 0; Frame < 12; Frame++)
		yield return null;

		Collectible02.renderer.material = ArrayMaterial[ProxiArray[1]];

		for(int Frame = 0; Frame < 12; Frame++)
		yield return null;

		Collectible03.renderer.material = ArrayMaterial[ProxiArray[2]];
		
		// This call happens only after all three materials are set, and it goes by name through
		// the UnityScript runtime.
		UnityRuntimeServices.Invoke(Reference.Find("WorldOperator").GetComponent("Gestion"), "CouroutineCollectible", new object[0], typeof(MonoBehaviour));

	}
	
	public void ParentRollout () {
		
		// The comparison uses main textures, so a collectible showing material 0 or any other
		// texture is left unchanged.
		if(Collectible01.renderer.material.mainTexture == ArrayMaterial[2].mainTexture)
		Collectible01.renderer.material = ArrayMaterial[1];
		
		if(Collectible02.renderer.material.mainTexture == ArrayMaterial[2].mainTexture)
		Collectible02.renderer.material = ArrayMaterial[1];
		
		if(Collectible03.renderer.material.mainTexture == ArrayMaterial[2].mainTexture)
		Collectible03.renderer.material = ArrayMaterial[1];
		
	}
	
	public void ParentRollover () {
		
		if(Collectible01.renderer.material.mainTexture == ArrayMaterial[1].mainTexture)
		Collectible01.renderer.material = ArrayMaterial[2];
		
		if(Collectible02.renderer.material.mainTexture == ArrayMaterial[1].mainTexture)
		Collectible02.renderer.material = ArrayMaterial[2];
		
		if(Collectible03.renderer.material.mainTexture == ArrayMaterial[1].mainTexture)
		Collectible03.renderer.material = ArrayMaterial[2];
		
	}
}
