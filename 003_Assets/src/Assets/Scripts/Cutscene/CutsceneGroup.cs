/*
 * Binds a target GameObject to the cutscene tracks that animate it, as a child object of the
 * scene. The scene passes the playback time to PlayAtTime, which forwards it to each unfiltered
 * track while the group is activated. GetPosAtTime reads the first Movement track's keys and
 * interpolates between them. Selection is stored on the scene, so only one group is selected at a
 * time.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutsceneGroup : MonoBehaviour {
	
	public List<CutsceneTrack> Tracks = new List<CutsceneTrack>();
	public Cutscene scene;
	public GameObject Target;
	[SerializeField]
	public bool _activated = true;
	
	[SerializeField]
	private string _name = string.Empty;
	
	public bool visible;
	
	public static CutsceneGroup Create(GameObject a_gameObject, Cutscene a_scene) {
		GameObject go = new GameObject("[GROUP] ");
		go.name += go.GetInstanceID();
		
		CutsceneGroup group = go.AddComponent<CutsceneGroup>();
		group.Target = a_gameObject;
		group.transform.parent = a_scene.transform;
		group.scene = a_scene;
		return group;
	}
	
	public bool Activated
	{
		get { return _activated; }
		// Deactivating also hides the group. Activating leaves visible as it was.
		set { _activated = value; if(!_activated) visible = false; }
	}
	
	public string Name
	{
		// An empty stored name falls back to the target's name, or "Group" when there is no
		// target.
		get {
			if (_name == string.Empty)
			{
				if(Target != null)
					return Target.name;
				else
					return "Group";
			}
			else
				return _name;
		}
		set { _name = value; }
	}
	
	public bool HasTrack(CutsceneTrack.TrackType a_type)
	{
		if(!Activated)
			return false;
		
		foreach(CutsceneTrack track in Tracks)
		{
			if(track.Activated && track.Type == a_type)
				return true;
		}
		
		return false;
	}

	public bool Selected
	{
		get {
			if(scene.selectedGroup == null) return false; else return scene.selectedGroup.Equals(this); 
		}
		set {
			if(value)
				scene.selectedGroup = this;
			else
				scene.selectedGroup = null;
		}
	}
	
	/// <summary>
	/// Repeats on Tracks[0] until the list is empty, relying on each track's Destroy to remove it
	/// from Tracks.
	/// </summary>
	public void Destroy()
	{
		while (Tracks.Count > 0) 
			Tracks[0].Destroy();
		
		scene.Groups.Remove(this);
		DestroyImmediate(gameObject);
	}
	
	/// <summary>
	/// Swaps the track with the one before it. A first track, or one not in the list (IndexOf gives
	/// -1), is left alone.
	/// </summary>
	public void MoveTrackUpward(CutsceneTrack track1)
	{
		int index = Tracks.IndexOf(track1);
		if(index - 1 < 0)
			return;
		Tracks.Remove(track1);
		Tracks.Insert(index - 1, track1);
	}
	public void MoveTrackDownward(CutsceneTrack track1)
	{
		int index = Tracks.IndexOf(track1);
		if(index + 1 >= Tracks.Count)
			return;
		Tracks.Remove(track1);
		Tracks.Insert(index + 1, track1);
	}
	
	/// <summary>
	/// A key exactly at a_time takes precedence over the one before it. A None key, or a key with
	/// nothing after it, holds its position. Otherwise relativeTime is the 0 to 1 fraction between
	/// the two keys, so keys at 2 and 4 with time 3 give 0.5. That fraction is passed to
	/// Geom.GetBezier with the first key's outgoing and second key's incoming tangents. The result
	/// is zero with no Movement track or no key.
	/// </summary>
	public Vector3 GetPosAtTime(float a_time)
	{
		CutsceneTrack track = GetTrackOfType(CutsceneTrack.TrackType.Movement);
		if(track == null)
			return new Vector3(0f, 0f ,0f);
		
		CutsceneKey key1 = track.GetKeyBeforeTime(a_time);
		CutsceneKey key1b = track.GetKeyAtTime(a_time);
		
		if(key1b != null)
			key1 = key1b;
		
		if(key1 != null)
		{
			CutsceneKey key2 = key1.GetAfter();

			if(key2 == null || key1.IsNone)
				return key1.Position;
			
			if(key2 != null) {
				float relativeTime = (a_time - key1.timePos)/(key2.timePos - key1.timePos);
				return Geom.GetBezier(key1.Position, key1.Tangeant2, key2.Tangeant1, key2.Position, relativeTime);
			}
		}
		
		return new Vector3(0f,0f,0f);
	}
	
	/// <summary>
	/// Gives at most one clip per track, skipping tracks with none; Activated is not checked.
	/// </summary>
	public CutsceneClip[] GetClipsAtTime(float a_time) {
		List<CutsceneClip> clips = new List<CutsceneClip>();
		for(int i = 0; i < Tracks.Count; i++) {
			CutsceneClip clip = Tracks[i].GetClipAtTime(a_time);
			if(clip != null)
				clips.Add(clip);
		}
		return clips.ToArray();
	}
	
	public void PlayAtTime(float a_time, CutsceneTrack.TrackType[] a_filters)
	{
		if(!Activated)
			return;
		
		for(int i = 0; i < Tracks.Count; i++) {
			if(!Cutscene.TrackIsFiltered(Tracks[i], a_filters))
				Tracks[i].PlayAtTime(a_time);
		}
	}
	
	public void CreateTrack(CutsceneTrack.TrackType a_type)
	{
		Tracks.Add(CutsceneTrack.Create(a_type, this));
	}
	
	public CutsceneTrack[] GetTracksOfType(CutsceneTrack.TrackType a_type)
	{
		List<CutsceneTrack> tracks = new List<CutsceneTrack>();
		for(int i = 0; i < Tracks.Count; i++) {
			if(Tracks[i].Type == a_type)
				tracks.Add(Tracks[i]);
		}
		
		return tracks.ToArray();
	}
	
	/// <summary>
	/// Returns the first track of the type in list order, or null.
	/// </summary>
	public CutsceneTrack GetTrackOfType(CutsceneTrack.TrackType a_type)
	{
		for(int i = 0; i < Tracks.Count; i++) {
			if(Tracks[i].Type == a_type)
				return Tracks[i];
		}
		
		return null;
	}
			
	void OnDrawGizmos () 
	{
		if(transform.parent != null)
			transform.position = transform.parent.position;
	}
}
