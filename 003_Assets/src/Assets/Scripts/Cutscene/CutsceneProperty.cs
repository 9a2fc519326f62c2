/*
 * Holds a timed float or bool value for a named property on a chosen component. GetValue boxes
 * whichever stored value matches propertyType, and SetValue writes a given object to the
 * component's property by reflection. Each property is a child object of its track and listed in
 * the track's Properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutsceneProperty : MonoBehaviour {
	
	public CutsceneTrack Track;
	public string  propertyName = string.Empty;
	public PropertyType  propertyType;
	public float FloatValue;
	public bool BoolValue;
	public float timePos;
	
	public Object component;
	
	public enum PropertyType {
		Float,
		Boolean
	}
	
	public static CutsceneProperty Create(float a_timeStart, CutsceneTrack a_track) {
		GameObject go = new GameObject("[PROPERTY] ");
		go.name += go.GetInstanceID();
		
		CutsceneProperty prop = go.AddComponent<CutsceneProperty>();
		prop.Track = a_track;
		prop.transform.parent = a_track.transform;
		prop.timePos = a_timeStart;
		return prop;
	}
	
	public void Destroy() {
		Track.Properties.Remove(this);
		DestroyImmediate(gameObject);
	}
	
	/// <summary>
	/// Skips the write when the component, value or name is missing. The property must exist on the
	/// component's runtime type and accept the value's type, since the reflection result is used
	/// directly.
	/// </summary>
	public void SetValue(object a_value) {
		if(component != null && a_value != null && propertyName != string.Empty) {
			component.GetType().GetProperty(propertyName).SetValue(component, a_value, null);
		}
	}
	
	void OnDrawGizmos () 
	{
		if(transform.parent != null)
			transform.position = transform.parent.position;
	}
	
	public object GetValue() {
		if(propertyType == PropertyType.Float)
			return FloatValue;
		else if(propertyType == PropertyType.Boolean)
			return BoolValue;
		else
			return null;
	}
	
	/// <summary>
	/// Returns the type matching what GetValue boxes, or object for any other kind.
	/// </summary>
	public System.Type GetPropertyType() { switch(propertyType) {
			case PropertyType.Float:
				return typeof(float);
			case PropertyType.Boolean:
				return typeof(bool);
			default:
				return typeof(object);
		}
	}
}
