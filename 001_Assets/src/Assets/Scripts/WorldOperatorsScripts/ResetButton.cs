/*
 * Clickable object that survives level loads. A press followed by a release on it loads the
 * "Reset" level.
 */
using UnityEngine;

[System.Serializable]

public class ResetButton : MonoBehaviour {
	 
	private bool  Antirepet;

	public void Update (){
		}

	public  void  OnMouseDown (){
		if(Antirepet == false) {
			Antirepet = true;
			}
		}
		
	public  void  OnMouseUp (){
		// The flag makes sure the release follows a press on this object.
		if(Antirepet) {
			Antirepet = false;
			Application.LoadLevel ("Reset");
			}
		}

	public void Awake (){
		Main();
	}

	public void Main (){
		DontDestroyOnLoad (this) ; 
		}

	}
