/*
 * Stores one keyframe on a track: position, scale, Euler rotation, two Bézier tangents, and
 * interpolation and easing settings. Position, scale and rotation can each be read live from
 * Parent, or from the child of Parent named by ParentPath, instead of the stored values. Neighbour
 * lookups go through the track. Selection is stored on the scene, so one key is selected at a
 * time. Create seeds a key from the group target's current transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutsceneKey : MonoBehaviour {

	[HideInInspector]
	[SerializeField]
	private Vector3 _position = Vector3.zero;
	[HideInInspector]
	[SerializeField]
	private Vector3 _scale = Vector3.zero;
	[HideInInspector]
	[SerializeField]
	private Vector3 _eulerAngles = Vector3.zero;

	/// <summary>
	/// Tangents are stored as absolute points, not offsets, which is why the Position setter shifts
	/// them along with the key.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private Vector3 _t1 = Vector3.forward * 0.1f;
	[HideInInspector]
	[SerializeField]
	private Vector3 _t2 = -Vector3.forward * 0.1f;
	
	public bool ParentRotation, ParentPosition, ParentScale;
	public AxisRestriction Axis = AxisRestriction.None;
    public iTween.EaseType easeType = iTween.EaseType.linear;
	public Transform Parent;
	public string ParentPath = string.Empty;
	public CutsceneTrack Track;
	public float timePos;
	
	public InterpolationType Interpolation = InterpolationType.Corner;
	
	public enum AxisRestriction {
		None,
		X,
		Y,
		Z,
		XY,
		YZ,
		XZ,
		XYZ
	};
	
	public enum InterpolationType {
		None,
		Corner,
		Smooth,
		Bezier,
		Relative
	}

	public float PositionPrecision = 1;
	public Vector3 PositionOffset = Vector3.zero;
	public float RotationPrecision = 1;
	public Vector3 RotationOffset = Vector3.zero;
	public float ScalePrecision = 1;
	public Vector3 ScaleOffset = Vector3.zero;
	
	/// <summary>
	/// Through the Position setter, the default tangents end up 0.1 ahead of and behind the
	/// target's world position along z.
	/// </summary>
	public static CutsceneKey Create(float a_timeStart, CutsceneTrack a_track) {
		GameObject go = new GameObject("[KEY] ");
		go.name += go.GetInstanceID();
		
		CutsceneKey key = go.AddComponent<CutsceneKey>();
		key.Track = a_track;
		key.transform.parent = a_track.transform;
		key.timePos = a_timeStart;
		key.Position = a_track.Group.Target.transform.position;
		key.Scale = a_track.Group.Target.transform.localScale;
		key.EulerAngles = a_track.Group.Target.transform.eulerAngles;
		return key;
	}
	
	/// <summary>
	/// Copies the restricted axes from a_from into a_to, locking them. XZ with from (1,2,3) and to
	/// (4,5,6) gives (1,5,3). None returns a_to unchanged.
	/// </summary>
	public static Vector3 GetAxisRestriction(Vector3 a_from, Vector3 a_to, AxisRestriction a_restriction) {
		Vector3 from = a_from;
		Vector3 to = a_to;
		switch(a_restriction) {
			case CutsceneKey.AxisRestriction.X:
				to.x = from.x;
				break;
			case CutsceneKey.AxisRestriction.Y:
				to.y = from.y;
				break;
			case CutsceneKey.AxisRestriction.Z:
				to.z = from.z;
				break;
			case CutsceneKey.AxisRestriction.XY:
				to.x = from.x;
				to.y = from.y;
				break;
			case CutsceneKey.AxisRestriction.XZ:
				to.x = from.x;
				to.z = from.z;
				break;
			case CutsceneKey.AxisRestriction.YZ:
				to.y = from.y;
				to.z = from.z;
				break;
			case CutsceneKey.AxisRestriction.XYZ:
				to.x = from.x;
				to.y = from.y;
				to.z = from.z;
				break;
		}
		return to;
	}
	
	public void Destroy() {
		Track.Keys.Remove(this);
		DestroyImmediate(gameObject);
	}
	
	/// <summary>
	/// Uses the stored angles unless ParentRotation is on and Parent is set. Otherwise it returns
	/// the world angles of Parent, or of its child at ParentPath.
	/// </summary>
	public Vector3 GetParentEulerAngles()
	{
		if(!ParentRotation)
			return _eulerAngles;
		
		if(Parent == null) 
			return _eulerAngles; 
		
		if(ParentPath != string.Empty)
			 return Parent.Find(ParentPath).transform.eulerAngles;
		else
			return Parent.transform.eulerAngles;
	}
	
	public Vector3 GetParentPosition()
	{
		if(!ParentPosition)
			return _position;
		
		if(Parent == null) 
			return _position;

		if(ParentPath != string.Empty)
			 return Parent.Find(ParentPath).transform.position;
		else
				return Parent.transform.position;
	}
	
	/// <summary>
	/// Follows the same rules and returns localScale, not world scale.
	/// </summary>
	public Vector3 GetParentScale()
	{
		if(!ParentScale)
			return _scale;
		
		if(Parent == null) 
			return _scale;

		if(ParentPath != string.Empty)
			 return Parent.Find(ParentPath).transform.localScale;
		else
				return Parent.transform.localScale;
	}
	
	/// <summary>
	/// Ignores the Parent* flags, returning the child at ParentPath when one is given, else Parent.
	/// </summary>
	public Transform GetParent()
	{
		if(ParentPath != string.Empty)
			return Parent.Find(ParentPath);
		
		return Parent;
	}

	public bool IsCurve {
		get { return Interpolation == InterpolationType.Bezier; }
	}
	public  bool IsCorner {
		get { return  Interpolation == InterpolationType.Corner || Interpolation == InterpolationType.Smooth; }
	}
	
	public bool IsNone {
		get { return Interpolation == InterpolationType.None; }
	}
	
	public bool IsRelative {
		get { return Interpolation == InterpolationType.Relative; }
	}
	
	public CutsceneKey GetBefore() {
		CutsceneKey key = Track.GetKeyBeforeTime(timePos);
		if(key != null && !key.Equals(this))
			return key;
		else
			return null;
	}
	
	public CutsceneKey GetAfter() {
		CutsceneKey key = Track.GetKeyAfterTime(timePos);
		if(key != null && !key.Equals(this))
			return key;
		else
			return null;
	}

	public bool Selected
	{
		get {
			if(Track.Group.scene.selectedKey == null) return false; else return Track.Group.scene.selectedKey.Equals(this); 
		}
		set {
			if(value)
				Track.Group.scene.selectedKey = this;
			else
				Track.Group.scene.selectedKey = null;
		}
	}
	
	public Vector3 Scale {
		get { if(ParentScale) { return GetParentScale(); } else { return _scale; } }
		set { _scale = value; }
	}
	
	/// <summary>
	/// Reads the stored angles even when ParentRotation is on, unlike EulerAngles. Zero angles give
	/// identity.
	/// </summary>
	public Quaternion Rotation 
	{
		get {
			if(_eulerAngles == Vector3.zero)
				return Quaternion.identity;
			else	
				return Quaternion.Euler(_eulerAngles); 
		}
	}
		
	public Vector3 EulerAngles {
		get { if(ParentRotation) { return GetParentEulerAngles(); } else { return _eulerAngles; } }
		set { _eulerAngles = value; }
	}

	/// <summary>
	/// The setter moves both tangents by the change in position, so moving from (0,0,0) to (1,0,0)
	/// takes a tangent at (0,0,0.1) to (1,0,0.1). With ParentPosition on, the change is measured
	/// from the parent's position.
	/// </summary>
	public Vector3 Position
	{
		get { if(ParentPosition) { return GetParentPosition(); } else { return _position; } }
		set {
			_t1 = value-Position+_t1;
			_t2 = value-Position+_t2;
			_position = value;
		}
	}

	/// <summary>
	/// Non-Bézier keys report their position as both tangents and ignore sets. Setting one tangent
	/// mirrors the other through the position: with position (0,0,0), t1 (1,0,0) makes t2 (-1,0,0).
	/// </summary>
	public Vector3 Tangeant1
	{
		get { if(IsCurve) return _t1; else return Position; }
		set { if(IsCurve) { _t1 = value; _t2 = Position-(_t1-Position); } }
	}

	public Vector3 Tangeant2
	{
		get { if(IsCurve) return _t2; else return Position; }
		set { if(IsCurve) { _t2 = value; _t1 = Position-(_t2-Position); } }
	}

	void OnDrawGizmos () 
	{
		if(transform.parent != null)
			transform.position = transform.parent.position;
	} 
}
