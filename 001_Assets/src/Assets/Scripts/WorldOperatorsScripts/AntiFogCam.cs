/*
 * Turns scene fog off only while the camera this script sits on renders, then restores the
 * previous fog setting.
 */
using UnityEngine;

[System.Serializable]

public class AntiFogCam : MonoBehaviour {
	
	private bool revertFogState;
	
	public AntiFogCam (){
		revertFogState = true;
		}

	public void Update (){
		}
		
	public  void  OnPreRender (){
		revertFogState = RenderSettings.fog;
		RenderSettings.fog = false;
		}
		
	public  void  OnPostRender (){
		RenderSettings.fog = revertFogState;
		}
	}
