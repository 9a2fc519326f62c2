/*
 * Marks a named moment on a cutscene track. Each event is a child object of the track and listed
 * in its Events, and its time is clamped to the scene's in and out points.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutsceneEvent : MonoBehaviour {

	[SerializeField]
	private float _timePos;
	public CutsceneTrack Track;
	public string EventName = "Event";
	
	/// <summary>
	/// Track is set before timePos because the setter reads the scene's in and out points through
	/// it.
	/// </summary>
	public static CutsceneEvent Create(float a_timeStart, CutsceneTrack a_track) {
		GameObject go = new GameObject("[EVENT] ");
		go.name += go.GetInstanceID();
		
		CutsceneEvent evt = go.AddComponent<CutsceneEvent>();
		evt.Track = a_track;
		evt.transform.parent = a_track.transform;
		evt.timePos = a_timeStart;
		return evt;
	}
	
	public float timePos {
		get { return _timePos; }
		set { _timePos = Mathf.Clamp(value, Track.Group.scene.inPoint, Track.Group.scene.outPoint); }
	}
	
	public void Destroy()
	{
		Track.Events.Remove(this);
		DestroyImmediate(gameObject);
	}
	
	void OnDrawGizmos () 
	{
		if(transform.parent != null)
			transform.position = transform.parent.position;
	}
}
