/*
 * Gives the camera it sits on its own fog and ambient light. Unity calls OnPreRender and
 * OnPostRender only for scripts on a Camera. The global RenderSettings values are saved, replaced
 * for that camera's render, and then put back, so other cameras see the scene's own settings.
 */
using UnityEngine;

[System.Serializable]
public class SwitchRenderSettings : MonoBehaviour {
	
	private bool PreviousFog = false;
	private Color PreviousLightColor = Color.black;
	private Color PreviousFogColor = Color.black;
	private float PreviousFogDensity = 0.0f;
	
	public bool NewFog = false;
	public Color NewLightColor = Color.black;
	public Color NewFogColor = Color.black;
	public float NewFogDensity = 0.0f;
	
	public virtual void Update (){
				
	}
	
	public virtual void OnPreRender (){
		// Saving has to come before overwriting, or OnPostRender would restore this camera's own
		// values.
		PreviousFog = RenderSettings.fog;
		PreviousLightColor = RenderSettings.ambientLight;
		PreviousFogColor = RenderSettings.fogColor;
		PreviousFogDensity = RenderSettings.fogDensity;
		RenderSettings.fogColor = NewFogColor;
		RenderSettings.fogDensity = NewFogDensity;
		RenderSettings.fog = NewFog;
		RenderSettings.ambientLight = NewLightColor;
	}

	public virtual void OnPostRender (){
		RenderSettings.fogColor = PreviousFogColor;
		RenderSettings.fogDensity = PreviousFogDensity;
		RenderSettings.fog = PreviousFog;
		RenderSettings.ambientLight = PreviousLightColor;
	}
	
	public virtual void Awake (){
		Main();
	}
	
	public virtual void Main (){
	}
}
