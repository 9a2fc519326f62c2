using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A track of a cutscene group: its items of one type (movement keys, animation clips, camera cuts, properties or events) played at a time.
/// </summary>
public class CutsceneTrack : MonoBehaviour {
	
	public enum TrackType {
		Movement,
		Animation,
		Cut,
		Property,
		Event
	}
	
	public TrackType Type;
	public CutsceneGroup Group;
	public bool Activated = true;
	
	public List<CutsceneKey> Keys = new List<CutsceneKey>();
	public List<CutsceneClip> Clips = new List<CutsceneClip>();
	public List<CutsceneCut> Cuts = new List<CutsceneCut>();
	public List<CutsceneProperty> Properties = new List<CutsceneProperty>();
	public List<CutsceneEvent> Events = new List<CutsceneEvent>();
	
	private float _lastTime = float.NegativeInfinity;
	
	public static CutsceneTrack Create(TrackType a_type, CutsceneGroup a_group) {
		GameObject go = new GameObject("[TRACK] ");
		go.name += go.GetInstanceID();
		
		CutsceneTrack track = go.AddComponent<CutsceneTrack>();
		track.Type = a_type;
		track.Group = a_group;
		track.transform.parent = a_group.transform;
		return track;
	}
	
	public void Destroy() {
		while(Keys.Count > 0) Keys[0].Destroy();
		while(Clips.Count > 0) Clips[0].Destroy();
		while(Cuts.Count > 0) Cuts[0].Destroy();
		while(Properties.Count > 0) Properties[0].Destroy();
		while(Events.Count > 0) Events[0].Destroy();
		Group.Tracks.Remove(this);
		DestroyImmediate(gameObject);
	}
	
	public void PlayAtTime(float a_time) {
		if(!Activated)
			return;
		
		switch(Type) {
			case TrackType.Movement:
				PlayMovement(a_time);
				break;
			case TrackType.Animation:
				foreach(CutsceneClip clip in Clips)
					clip.PlayAtTime(a_time);
				break;
			case TrackType.Cut:
				foreach(CutsceneCut cut in Cuts)
					cut.PlayAtTime(a_time);
				break;
			case TrackType.Property:
				foreach(CutsceneProperty prop in Properties)
					if(prop.timePos > _lastTime && prop.timePos <= a_time)
						prop.SetValue(prop.GetValue());
				break;
			case TrackType.Event:
				foreach(CutsceneEvent evt in Events.ToArray())
					if(evt.timePos > _lastTime && evt.timePos <= a_time && Group.Target != null)
						Group.Target.SendMessage("OnCutsceneEvent", evt.EventName, SendMessageOptions.DontRequireReceiver);
				break;
		}
		_lastTime = a_time < _lastTime ? float.NegativeInfinity : a_time;
	}
	
	// The target goes where the group's keys put it, turned and scaled between the keys around that time.
	void PlayMovement(float a_time) {
		CutsceneKey key1 = GetKeyAtTime(a_time);
		if(key1 == null)
			key1 = GetKeyBeforeTime(a_time);
		if(key1 == null || Group.Target == null)
			return;
		
		Transform target = Group.Target.transform;
		target.position = Group.GetPosAtTime(a_time);
		CutsceneKey key2 = key1.GetAfter();
		if(key2 == null || key1.IsNone) {
			target.rotation = key1.Rotation;
			target.localScale = key1.Scale;
		}
		else {
			float relativeTime = (a_time - key1.timePos)/(key2.timePos - key1.timePos);
			target.rotation = Quaternion.Slerp(key1.Rotation, key2.Rotation, relativeTime);
			target.localScale = Vector3.Lerp(key1.Scale, key2.Scale, relativeTime);
		}
	}
	
	public CutsceneKey GetKeyAtTime(float a_time) {
		foreach(CutsceneKey key in Keys)
			if(Mathf.Abs(key.timePos - a_time) < 0.0001f)
				return key;
		return null;
	}
	
	public CutsceneKey GetKeyBeforeTime(float a_time) {
		CutsceneKey found = null;
		foreach(CutsceneKey key in Keys)
			if(key.timePos < a_time && (found == null || key.timePos > found.timePos))
				found = key;
		return found;
	}
	
	public CutsceneKey GetKeyAfterTime(float a_time) {
		CutsceneKey found = null;
		foreach(CutsceneKey key in Keys)
			if(key.timePos > a_time && (found == null || key.timePos < found.timePos))
				found = key;
		return found;
	}
	
	public CutsceneClip GetClipAtTime(float a_time) {
		foreach(CutsceneClip clip in Clips)
			if(clip.timeStart <= a_time && a_time <= clip.timeEnd)
				return clip;
		return null;
	}
	
	public CutsceneClip GetClipBeforeTime(float a_time) {
		CutsceneClip found = null;
		foreach(CutsceneClip clip in Clips)
			if(clip.timeStart < a_time && (found == null || clip.timeStart > found.timeStart))
				found = clip;
		return found;
	}
	
	public CutsceneClip GetClipAfterTime(float a_time) {
		CutsceneClip found = null;
		foreach(CutsceneClip clip in Clips)
			if(clip.timeStart >= a_time && (found == null || clip.timeStart < found.timeStart))
				found = clip;
		return found;
	}
	
	public CutsceneCut GetCutBeforeTime(float a_time) {
		CutsceneCut found = null;
		foreach(CutsceneCut cut in Cuts)
			if(cut.timeStart < a_time && (found == null || cut.timeStart > found.timeStart))
				found = cut;
		return found;
	}
	
	public CutsceneCut GetCutAfterTime(float a_time) {
		CutsceneCut found = null;
		foreach(CutsceneCut cut in Cuts)
			if(cut.timeStart >= a_time && (found == null || cut.timeStart < found.timeStart))
				found = cut;
		return found;
	}
}
