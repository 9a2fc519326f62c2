/*
 * Sets this object's renderer material by counting how many of three input flags are zero and
 * using that count as an index into MaterialArray.
 */
using UnityEngine;
using System.Collections;

public class BitMaterialSelector : MonoBehaviour {
	
	public Material[] MaterialArray;
	
	public int LinkedLevelIndex = 666;
		
	public void Update () {
		
	}
	
	public void Display (object TheArray) {
		
		IList TheSource = (IList)TheArray;
		int[] TheArrayList = new int[3];
		
		TheArrayList[0] = System.Convert.ToInt32(TheSource[0]);
		TheArrayList[1] = System.Convert.ToInt32(TheSource[1]);
		TheArrayList[2] = System.Convert.ToInt32(TheSource[2]);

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
		
		// Each entry is now 1 where the input was 0, so the sum counts zeros: input 1,0,0 becomes
		// 0,1,1 and gives index 2; MaterialArray needs four entries to cover the range 0 to 3.
		int TheIndexInMaterialArray = TheArrayList[0] + TheArrayList[1] + TheArrayList[2];
		renderer.material = MaterialArray[TheIndexInMaterialArray];
	
	}
}
