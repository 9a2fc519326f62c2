/*
 * Plays an intro video between fades. On start it applies a saved fullscreen resolution and a
 * saved start-button mapping. When the video ends, or Escape or the start button is pressed, it
 * checks for any of three save-slot files. If one is found it loads "Start", otherwise "Scene
 * Resolution".
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]

public class PlayVideoUncanny : MonoBehaviour {
	 public GameObject Fondu;
	 public MovieTexture TargetVideo;
 	 public AudioSource TargetAudio;
	 private bool  SaveExist;
	 /// <summary>
	 /// This is the default skip button, and LoadInputStart may replace it from a file.
	 /// </summary>
	 private KeyCode InputStartButton = KeyCode.Joystick3Button7;
	
	public void Awake (){
		TargetVideo.loop = TargetAudio.loop = false;
		TargetVideo.Stop();
		TargetAudio.Stop();
		if(!Application.isEditor){
		Screen.showCursor = false;
		}
		
		// The file holds width then height as two Int32 values.
		if (System.IO.File.Exists (Application.dataPath + "\\Resolution.data")) {
			FileStream file = new FileStream(Application.dataPath + "\\Resolution.data", FileMode.Open, FileAccess.Read);
			BinaryReader bReader = new BinaryReader(file);
			float Largeur = Mathf.Floor(bReader.ReadInt32());
			float Hauteur = Mathf.Floor(bReader.ReadInt32());
			Screen.SetResolution((int)Largeur, (int)Hauteur, true);
			bReader.Close( );
			file.Close( ); 
		} else {
			// With no saved file, the last entry of Screen.resolutions is applied in fullscreen.
			Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length-1].width, Screen.resolutions[Screen.resolutions.Length-1].height, true);
		}
		
		
		LoadInputStart();
		StartCoroutine(PlayVideo());
		}

	public IEnumerator PlayVideo (){
		yield return null ;
        Color fonduColor = Fondu.guiTexture.color;
        fonduColor.a = 0.5f;
        Fondu.guiTexture.color = fonduColor;
        yield return new WaitForSeconds(1f);
        yield return FadeManager.WaitForFadeOut(Fondu, 3);
		TargetVideo.Play();
		TargetAudio.Play();
        while (TargetVideo.isPlaying) yield return null; 
		TargetVideo.Stop();
		TargetAudio.Stop();
	
		// Finding any one slot file is enough, and the later checks are then skipped.
		if (System.IO.File.Exists (Application.dataPath + "\\Slot01.data")) {					
				SaveExist = true;	
			}		
		else 
			if (System.IO.File.Exists (Application.dataPath + "\\Slot02.data")) {					
				SaveExist = true;	
			}
		else 
			if (System.IO.File.Exists (Application.dataPath + "\\Slot03.data")) {					
				SaveExist = true;	
			}		
			else		
			{ 
				SaveExist = false;
			}	
		
		
		yield return new WaitForSeconds(1f);
		if( SaveExist) {
		Application.LoadLevel("Start");
			} else {
				Application.LoadLevel("Scene Resolution");				
				}
		}	
	
	public void Update (){
		// Skipping runs the same slot check and level choice as the end of the video, without
		// waiting for the coroutine.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(InputStartButton)) {
			
		if (System.IO.File.Exists (Application.dataPath + "\\Slot01.data")) {					
				SaveExist = true;	
			}		
		else 
			if (System.IO.File.Exists (Application.dataPath + "\\Slot02.data")) {					
				SaveExist = true;	
			}
		else 
			if (System.IO.File.Exists (Application.dataPath + "\\Slot03.data")) {					
				SaveExist = true;	
			}		
			else		
			{ 
				SaveExist = false;
			}	
			
			
			if( SaveExist) {
			Application.LoadLevel("Start");
				} else {
					Application.LoadLevel("Scene Resolution");				
					}
			}
		}

	public  void  LoadInputStart (){
		FileStream file;
		string filePath = Application.dataPath + "\\_InputStart.data";
		if (System.IO.File.Exists (filePath)) {				
			file = new FileStream(filePath, FileMode.Open, FileAccess.Read);			
		 	BinaryReader bReader = new BinaryReader(file);
	       
			// The file stores the KeyCode's enum name as a length-prefixed string. Enum.Parse
			// throws if the name doesn't match a KeyCode member.
			InputStartButton =  (KeyCode)System.Enum.Parse(typeof (KeyCode), bReader.ReadString());
		
		
		bReader.Close( );
		file.Close( );			 
		} else {
			return;
			}	
		
		}
		
	}
