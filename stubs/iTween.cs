// Stand-in for iTween (the tweening library of the Unity asset store): MoveTo, LookTo, RotateAdd, AudioTo and Count,
// with the argument keys the project passes. Each tween is a component on its target that moves, turns or fades it
// over the frames, then sends its oncomplete message and removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutCubic = 5, linear = 21 }
	public enum LoopType { none = 0 }

	string _kind;
	Hashtable _args;
	float _time, _delay, _elapsed, _lastRealTime;
	bool _ignoreTimeScale;
	EaseType _ease;
	Vector3 _fromPosition;
	Quaternion _fromRotation;
	AudioSource _source;
	float _fromVolume, _fromPitch;

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, "look", args); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotateadd", args); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, "audio", args); }
	public static int Count(GameObject target) { return target.GetComponents(typeof(iTween)).Length; }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args) clean[((string)entry.Key).ToLower()] = entry.Value;
		iTween tween = target.AddComponent<iTween>();
		tween._kind = kind;
		tween._args = clean;
		tween._time = clean.ContainsKey("time") ? System.Convert.ToSingle(clean["time"]) : 1f;
		tween._delay = clean.ContainsKey("delay") ? System.Convert.ToSingle(clean["delay"]) : 0f;
		tween._ease = clean.ContainsKey("easetype") ? (EaseType)clean["easetype"] : EaseType.linear;
		tween._ignoreTimeScale = clean.ContainsKey("ignoretimescale") && (bool)clean["ignoretimescale"];
		tween._lastRealTime = Time.realtimeSinceStartup;
		tween._fromPosition = target.transform.position;
		tween._fromRotation = target.transform.rotation;
		tween._source = clean.ContainsKey("audiosource") ? (AudioSource)clean["audiosource"] : target.audio;
		if (tween._source != null) { tween._fromVolume = tween._source.volume; tween._fromPitch = tween._source.pitch; }
	}

	float Ease(float t)
	{
		if (_ease == EaseType.easeInOutCubic) return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
		return t;
	}

	void Update()
	{
		_elapsed += _ignoreTimeScale ? Time.realtimeSinceStartup - _lastRealTime : Time.deltaTime;
		_lastRealTime = Time.realtimeSinceStartup;
		if (_elapsed < _delay) return;
		float t = _time > 0f ? Mathf.Clamp01((_elapsed - _delay) / _time) : 1f;
		Apply(Ease(t));
		if (t < 1f) return;
		if (_args.ContainsKey("oncomplete"))
		{
			GameObject target = _args.ContainsKey("oncompletetarget") ? (GameObject)_args["oncompletetarget"] : gameObject;
			target.SendMessage((string)_args["oncomplete"], _args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this);
	}

	void Apply(float e)
	{
		if (_kind == "move") transform.position = Vector3.Lerp(_fromPosition, (Vector3)_args["position"], e);
		else if (_kind == "look")
		{
			object look = _args["looktarget"];
			Vector3 point = look is Transform ? ((Transform)look).position : (Vector3)look;
			transform.rotation = Quaternion.Slerp(_fromRotation, Quaternion.LookRotation(point - transform.position), e);
		}
		else if (_kind == "rotateadd") transform.rotation = _fromRotation * Quaternion.Euler((Vector3)_args["amount"] * e);
		else if (_kind == "audio" && _source != null)
		{
			if (_args.ContainsKey("volume")) _source.volume = Mathf.Lerp(_fromVolume, System.Convert.ToSingle(_args["volume"]), e);
			if (_args.ContainsKey("pitch")) _source.pitch = Mathf.Lerp(_fromPitch, System.Convert.ToSingle(_args["pitch"]), e);
		}
	}
}
