/*
 * Shows one camera during a time span on a cutscene track, with an optional fade in at the start
 * and fade out at the end. PlayAtTime takes the current time. Inside the span it enables the
 * camera, sets the camera's viewport and depth, and drives a CameraFade component. Outside the
 * span it disables the camera and clears the fade. The start and end are clamped against the
 * neighbouring cuts found through the track, so cuts on one track can't overlap and each lasts at
 * least 0.1.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutsceneCut : MonoBehaviour {
	
	public CutsceneTrack Track;
	public Camera editedCamera;
	private CameraFade _cameraFade;
	public bool CrossfadeIn;
	public Texture2D FadeInTexture;
	public  bool FadeInUseTexture;
	public bool CrossfadeOut;
	[SerializeField]
	private float _timeStart;
	[SerializeField]
	private float _crossfadeIn = 0.1f;
	public Color FadeInColor = Color.black;
	[SerializeField]
	private float _crossfadeOut = 0.1f;
	public Color  FadeOutColor = Color.black;
	public Texture2D  FadeOutTexture;
	public bool FadeOutUseTexture;
	[SerializeField]
	private float _timeEnd = 999;
	[SerializeField]
	private int _depth = 10;
	public Rect rect = new Rect(0, 0, 1, 1);
	
	
	/// <summary>
	/// Track is assigned before the times because the time setters find neighbouring cuts through
	/// it. The one-second default length shrinks if the next cut, or the scene's maxTime, comes
	/// sooner.
	/// </summary>
	public static CutsceneCut Create(float a_timeStart, CutsceneTrack a_track) {
		GameObject go = new GameObject("[CUT] ");
		go.name += go.GetInstanceID();
		
		CutsceneCut cut = go.AddComponent<CutsceneCut>();
		cut.Track = a_track;
		cut.timeStart = a_timeStart;
		cut.timeEnd = a_timeStart + 1f;
		cut.transform.parent = a_track.transform;
		return cut;
	}
	
	/// <summary>
	/// Finds or adds a CameraFade on the edited camera on first use, so editedCamera must be set
	/// before this is read.
	/// </summary>
	public  CameraFade cameraFade {
		get {
			if(_cameraFade == null)
				_cameraFade = editedCamera.GetComponent<CameraFade>();
			
			if(_cameraFade == null)
				_cameraFade = editedCamera.gameObject.AddComponent<CameraFade>();
			
			return _cameraFade;
		}
	}
	
	public int depth
	{
		get { return _depth; }
		set { _depth = Mathf.Clamp(value, 0, 100); }
	}
	
	/// <summary>
	/// Letterboxes or pillarboxes the viewport to the forced ratio. With a forced ratio of 1.778 on
	/// a 1.333 screen, ratio is 0.75, giving height 0.75 at y 0.125. With the ratios swapped, ratio
	/// is 1.333, giving width 0.75 at x 0.125.
	/// </summary>
	public Rect GetForcedRect()
	{
		float forceRatio = Utils.ConvertRatio(Track.Group.scene.ForceRatio);
		float screenRatio = (float)Screen.width/(float)Screen.height;
		float ratio = screenRatio/forceRatio;

		Rect rect = new Rect();
		if(ratio < 1)
		{
			rect.width = 1;
			rect.height = ratio;
			rect.x = 0;
			rect.y = (1-ratio)/2f;
		} else
		{
			float inverseRatio = 1f/ratio;
			rect.width = inverseRatio;
			rect.height = 1;
			rect.x = (1f-inverseRatio)/2f;
			rect.y = 0f;
		}
		
		return rect; 
	}
	
	/// <summary>
	/// Reads 0 while the fade is off. The setter keeps the stored length between 0.1 and duration
	/// minus 0.1, so a 1 s cut allows 0.1 to 0.9.
	/// </summary>
	public float  crossfadeInTime {
		get {
			if(CrossfadeIn)	
				return _crossfadeIn;
			else
				return 0;
		}
		set { _crossfadeIn = Mathf.Clamp(value, 0.1f, duration - 0.1f); }
	}
	
	public float  crossfadeOutTime {
		get {
			if(CrossfadeOut)	
				return _crossfadeOut;
			else
				return 0;
		}
		set { _crossfadeOut = Mathf.Clamp(value, 0.1f, duration - 0.1f); }
	}
	
	[SerializeField]
	public string CameraName
	{
		get {
			if(editedCamera == null)
				return "???";
			else
				return editedCamera.name;
		}
	}
	
	/// <summary>
	/// The upper bound for timeEnd is the start of the next cut, or the scene's maxTime when no cut
	/// follows. minTime below mirrors this with the previous cut's end.
	/// </summary>
	public float maxTime {
		get {
			CutsceneCut cutAfter = GetAfter();
			if(cutAfter != null)
				 return cutAfter.timeStart;
			else
				return Track.Group.scene.maxTime;
		}
	}
	
	public float minTime {
		get {
			CutsceneCut cutBefore = GetBefore();
			if(cutBefore != null)
				return cutBefore.timeEnd;
			else
				return Track.Group.scene.minTime;
		}
	}
	
	public float duration
	{
		get { return _timeEnd-_timeStart; }
	}
	
	public float timeStart
	{
		get { return _timeStart; }
		// Assigning timeEnd to itself re-runs the end clamp against the new start. For example,
		// start 2 and end 3 moved to 5 gives start 2.9 and end 3.
		set { _timeStart = Mathf.Clamp(value, minTime, _timeEnd-0.1f); timeEnd = timeEnd; }
	}
	
	public float timeEnd
	{
		get { return _timeEnd; }
		set { _timeEnd = Mathf.Clamp(value, _timeStart + 0.1f, maxTime); }
	}
	
	public bool TimeFadeOut(float a_time)
	{
		return CrossfadeOut && (a_time >= timeEnd - _crossfadeOut) && (a_time <= timeEnd);
	}
	
	public bool TimeFadeIn(float a_time)
	{
		return CrossfadeIn && (a_time >= timeStart) && (a_time <= timeStart + _crossfadeIn);
	}
	
	/// <summary>
	/// Falls from 1 at timeStart to 0 after crossfadeInTime: start 2, fade 0.5 and time 2.25 give
	/// 0.5. It is only called when TimeFadeIn holds, so the divisor is not zero.
	/// </summary>
	public float GetInAlpha(float a_time) {
		return 1-(a_time - timeStart)*1/crossfadeInTime;
	}
	
	/// <summary>
	/// Rises from 0 to 1 across the last crossfadeOutTime before timeEnd: end 5, fade 0.5 and time
	/// 4.75 give 0.5.
	/// </summary>
	public float GetOutAlpha(float a_time) {
		return 1-(timeEnd - a_time)*1/crossfadeOutTime;
	}
	
	/// <summary>
	/// When the fade-in and fade-out windows overlap, fade in wins. With PreserveRatio on and no
	/// forced ratio, the camera's rect is left unchanged.
	/// </summary>
	public void PlayAtTime(float a_time) {
		if(editedCamera != null) {
			if((timeStart <= a_time) && (timeEnd >= a_time)) {
				editedCamera.enabled = true;
				if(!Track.Group.scene.PreserveRatio)
					editedCamera.rect = rect;
				else if(Track.Group.scene.ForceRatio != Cutscene.AspectRatio.None)
					editedCamera.rect = GetForcedRect();
				
				editedCamera.depth = depth;
				if(TimeFadeIn(a_time)) {
					if(FadeInUseTexture)
						cameraFade.SetFade(GetInAlpha(a_time), FadeInTexture);
					else
						cameraFade.SetFade(new Color(FadeInColor.r, FadeInColor.g, FadeInColor.b, GetInAlpha(a_time)));
				}
				else if(TimeFadeOut(a_time)) {
					if(FadeOutUseTexture)
						cameraFade.SetFade(GetOutAlpha(a_time), FadeOutTexture);
					else
						cameraFade.SetFade(new Color(FadeOutColor.r, FadeOutColor.g, FadeOutColor.b, GetOutAlpha(a_time)));
				}
				else
					cameraFade.ClearFade();
			}
			else {
				editedCamera.enabled = false;
				editedCamera.depth = 0;
				cameraFade.ClearFade();
			}
		}
	}
	
	/// <summary>
	/// Returns null instead of this cut when the track's lookup returns the cut itself.
	/// </summary>
	public  CutsceneCut GetBefore() {
		CutsceneCut cut = Track.GetCutBeforeTime(timeStart);
		if(cut != null && !cut.Equals(this))
			return cut;
		else
			return null;
	}
	
	public CutsceneCut GetAfter() {
		CutsceneCut cut = Track.GetCutAfterTime(timeEnd);
		if(cut != null && !cut.Equals(this))
			return cut;
		else
			return null;
	}
	
	public  void Destroy() {
		Track.Cuts.Remove(this);
		DestroyImmediate(gameObject);
	}
}
