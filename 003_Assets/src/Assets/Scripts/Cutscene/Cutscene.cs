using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A cutscene: its groups (one per animated object) play their tracks as the clock runs from inPoint to outPoint.
/// The groups' targets receive OnCutsceneStart, OnCutsceneEvent(name) and OnCutsceneStop.
/// </summary>
public class Cutscene : MonoBehaviour {
	
	public enum AspectRatio {
		None,
		Ratio4_3,
		Ratio16_10,
		Ratio16_9,
		Ratio235_1
	}
	
	public List<CutsceneGroup> Groups = new List<CutsceneGroup>();
	public float minTime = 0f;
	public float maxTime = 60f;
	public float inPoint = 0f;
	public float outPoint = 10f;
	public bool PlayOnStart = false;
	public bool PreserveRatio = false;
	public AspectRatio ForceRatio = AspectRatio.None;
	public float time;
	
	[HideInInspector]
	public CutsceneGroup selectedGroup;
	[HideInInspector]
	public CutsceneKey selectedKey;
	[HideInInspector]
	public CutsceneClip selectedClip;
	
	private bool _playing = false;
	
	public static bool TrackIsFiltered(CutsceneTrack a_track, CutsceneTrack.TrackType[] a_filters) {
		if(a_filters == null)
			return false;
		return System.Array.IndexOf(a_filters, a_track.Type) >= 0;
	}
	
	public bool IsPlaying {
		get { return _playing; }
	}
	
	public void Play() {
		time = inPoint;
		_playing = true;
		SendToTargets("OnCutsceneStart");
		PlayAtTime(time);
	}
	
	public void Stop() {
		_playing = false;
		SendToTargets("OnCutsceneStop");
	}
	
	public void PlayAtTime(float a_time) {
		for(int i = 0; i < Groups.Count; i++)
			Groups[i].PlayAtTime(a_time, null);
	}
	
	void SendToTargets(string a_message) {
		for(int i = 0; i < Groups.Count; i++) {
			if(Groups[i].Activated && Groups[i].Target != null)
				Groups[i].Target.SendMessage(a_message, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Start() {
		if(PlayOnStart)
			Play();
	}
	
	void Update() {
		if(!_playing)
			return;
		
		time = Mathf.Min(time + Time.deltaTime, outPoint);
		PlayAtTime(time);
		if(time >= outPoint)
			Stop();
	}
}
