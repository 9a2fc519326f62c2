/*
 * Plays a closing video with its audio between two fades of the Fondu overlay, then loads the
 * "Reset" level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class PlayEndVideo : MonoBehaviour {
	 public GameObject Fondu;
	 public MovieTexture TargetVideo;
 	 public AudioSource TargetAudio;
	
	public void Awake (){
	// Looping is turned off so that the isPlaying wait below can end.
	TargetVideo.loop = TargetAudio.loop = false;
	TargetVideo.Stop();
	TargetAudio.Stop();
	StartCoroutine(PlayVideo());
		}

	public IEnumerator PlayVideo (){
		
		// Waiting one frame lets the scene finish loading before the overlay is changed.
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
		yield return new WaitForSeconds(1f);
        yield return FadeManager.WaitForFadeIn(Fondu, 3);
		Application.LoadLevel("Reset");
		}	
	
	public void Update (){
		}		
		
	}
