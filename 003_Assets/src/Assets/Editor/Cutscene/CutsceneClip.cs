/*
 * Places one named animation of the track's target on a time range, and when the editor moves to a
 * time, sets the matching AnimationState's normalized time, weight, layer and mixing transforms.
 * Create builds the clip as a child object of the track and sizes its range from the animation's
 * length. The start and end properties are clamped against the clips on either side, found through
 * the track, and against the scene's minimum and maximum times. Weight ramps linearly inside the
 * crossfade windows and otherwise holds the base weight.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutsceneClip : MonoBehaviour {
  public CutsceneTrack Track;
  public AnimationBlendMode blendMode;
  public WrapMode AnimWrapMode;
  public bool ForceAnimation = false;
  public List<MixingTransformElement> mixingTransforms = new List<MixingTransformElement>();
  public string AnimName = "undefined";

  public bool CrossfadeIn = false;
  public bool CrossfadeOut = false;

  [SerializeField]
  private float _animTimeScale = 1.0f;
  public int layer = 1;
  [SerializeField]
  private float _timeStart;
  [SerializeField]
  private float _timeEnd;
  [SerializeField]
  private float _crossfadeIn = 0.1f;
  [SerializeField]
  private float _crossfadeOut = 0.1f;
  [SerializeField]
  private float _baseWeight = 1.0f;

  /// <summary>
  /// Returns the clip name of the first state that has a clip, in enumeration order. If no state
  /// has one, it returns an empty string.
  /// </summary>
  public static string GetFirstClipName(Animation a_animation) {
    foreach (AnimationState a in a_animation) {
      if (a.clip != null) {
        return a.clip.name;
      }
    }

    return string.Empty;
  }
  public static CutsceneClip Create(float a_timeStart, CutsceneTrack a_track) {
    // Create a new gameobject for the clip
    GameObject go = new GameObject("[CLIP] ");
    // Appending the instance id gives each clip object a distinct name in the hierarchy.
    go.name += go.GetInstanceID();
    CutsceneClip newClip = go.AddComponent<CutsceneClip>();
    newClip.Track = a_track;
    newClip.transform.parent = a_track.transform;

    newClip.AnimName = GetFirstClipName(a_track.Group.Target.animation);
    
    // A new clip has timescale 1, so its range spans exactly one play of the animation. If the
    // animation is not found, the range is 1 second long.
    newClip.SetTime(a_timeStart, a_timeStart + newClip.AnimLength);

    return newClip;
  }

  // Animation play, set a visual location in the scene
  public void PlayAtTime(float a_time) {
    // Get current animation from track
    AnimationState anim = Track.Group.Target.animation[AnimName];
    
    // Failsafe if the animation doesn't exist
    if (anim == null) {
      return;
    }
    
    // Unity no longer pulls the animation if its not playing
    anim.speed = 0.0f;

    // Check to see if this is within our scope
    if ((timeStart <= a_time) && (a_time <= timeEnd)) {
      anim.normalizedTime = GetAnimTime(a_time);
      anim.wrapMode = AnimWrapMode;
      anim.blendMode = blendMode;
      anim.enabled = true;
      anim.layer = layer;

      // With no mixing transforms listed, the whole target hierarchy is mixed recursively from its
      // root transform.
      if (mixingTransforms.Count == 0) {
        anim.AddMixingTransform(Track.Group.Target.transform, true);
      } else {
        foreach (MixingTransformElement element in mixingTransforms) {
          anim.AddMixingTransform(element.transform, element.recursive);
        }
      }
      
      anim.weight = GetWeight(a_time);

      // Set default clip for "Play / Resume" to work
      Track.Group.Target.animation.clip = anim.clip;
      
      // Fixes a bug where the animation would continue to play in the editor
      if (!ForceAnimation) {
        // Sample applies the pose for the current state without advancing time. ForceAnimation
        // calls Play instead.
        Track.Group.Target.animation.Sample();
      } else {
        Track.Group.Target.animation.Play();
      }
    } else {
      // Fixes a bug where the animation would stay active beyond its intended use
      Track.Group.Target.animation[AnimName].enabled = false;
      // Outside the clip's range, the state is disabled and sampled again, so the pose no longer
      // includes this clip.
      Track.Group.Target.animation.Sample();
    }
  }

  public float AnimLength {
    get {
      if (Track.Group.Target.animation[AnimName] != null) {
        return Track.Group.Target.animation[AnimName].length;
      } else {
        // This fallback length of 1 second also sets the range given by Create when the animation
        // name does not resolve.
        return 1.0f;
      }
    }
  }

  public bool Selected {
    get {
      if (Track.Group.scene.selectedClip == null) {
        return false;
      }
      // Selection is stored in the scene's single selectedClip field, so selecting one clip
      // deselects every other clip.
      return Track.Group.scene.selectedClip.Equals(this);
    }

    set {
      if (value == true) {
        Track.Group.scene.selectedClip = this;
      } else {
        Track.Group.scene.selectedClip = null;
      }
    }
  }

  public void Destroy() {
    // The clip is removed from the track's list before its object is destroyed, so the track keeps
    // no reference to a destroyed clip.
    Track.Clips.Remove(this);
    DestroyImmediate(gameObject);
  }

  public void SetTime(float a_start, float a_end) {
    // These fields are written directly, bypassing the neighbour and minimum-length clamps in
    // timeStart and timeEnd.
    _timeStart = a_start;
    _timeEnd = a_end;
  }

  public float AnimTimescale {
    get {
      return _animTimeScale;
    }
    set {
      _animTimeScale = Mathf.Clamp(value, 0.1f, 10.0f);
    }
  }

  public float maxTime {
    get {
      // A clip with Loop or PingPong wrapping can extend to the scene's maximum time. Any other
      // clip ends at most one scaled animation length after its start. Both limits are capped by
      // the next clip's start.
      float returnableTime = timeStart + AnimDuration;

      if (AnimWrapMode == WrapMode.Loop || AnimWrapMode == WrapMode.PingPong) {
        returnableTime = Track.Group.scene.maxTime;
      }

      CutsceneClip afterClip = GetAfter();
      if (afterClip != null) {
        return Mathf.Min(afterClip.timeStart, returnableTime);
      } else {
        return returnableTime;
      }
    }
  }

  public float minTime {
    get {
      CutsceneClip beforeClip = GetBefore();
      if (beforeClip != null) {
        return beforeClip.timeEnd;
      } else {
        return Track.Group.scene.minTime;
      }
    }
  }

  public float crossfadeInTime {
    get {
      if (CrossfadeIn) {
        return _crossfadeIn;
      }
      return 0;
    }
    set {
      // The fade is kept at least 0.1 long and at least 0.1 shorter than the clip's current
      // duration.
      _crossfadeIn = Mathf.Clamp(value, 0.1f, duration - 0.1f);
    }
  }

  public float crossfadeOutTime {
    get {
      if (CrossfadeOut) {
        return _crossfadeOut;
      }
      return 0;
    }
    set {
      _crossfadeOut = Mathf.Clamp(value, 0.1f, duration - 0.1f);
    }
  }

  public float baseWeight {
    get {
      return _baseWeight;
    }
    set {
      _baseWeight = Mathf.Clamp(value, 0.0f, 10.0f);
    }
  }

  public float GetWeight(float a_time) {
    // Out of range
    if (a_time < _timeStart || a_time > _timeEnd) {
      return 0f;
    }

    // Fade-in is checked first, so where the in and out windows overlap, the in ramp wins.
    if (TimeFadeIn(a_time)) {
      return GetInWeight(a_time);
    }

    if (TimeFadeOut(a_time)) {
      return GetOutWeight(a_time);
    }

    return baseWeight;
  }

  public bool TimeFadeOut(float a_time) {
    return (CrossfadeOut && (a_time >= _timeEnd - _crossfadeOut && a_time <= _timeEnd));
  }

  public bool TimeFadeIn(float a_time) {
    return (CrossfadeIn && (a_time >= _timeStart && a_time <= _timeStart + _crossfadeIn));
  }

  public float GetInWeight(float a_time) {
    // For example, with start 2, crossfade-in 0.5, base weight 1 and a time of 2.25, the weight is
    // 0.25 × 1 / 0.5 = 0.5.
    return ((a_time - _timeStart) * baseWeight) / _crossfadeIn;
  }

  public float GetOutWeight(float a_time) {
    return ((_timeEnd - a_time) * baseWeight) / _crossfadeOut;
  }

  public float AnimDuration {
    get {
      // A timescale of 2 halves the duration, so a 4-second animation plays in 2 seconds.
      return AnimLength / AnimTimescale;
    }
  }
  
  public float duration {
    get {
      return _timeEnd - _timeStart;
    }
  }

  public float timeEnd {
    get {
      return _timeEnd;
    }
    set {
      // The end stays at least 0.1 after the start and no later than maxTime, which depends on the
      // next clip.
      _timeEnd = Mathf.Clamp(value, _timeStart + 0.1f, maxTime);
    }
  }

  public float timeStart {
    get {
      return _timeStart;
    }
    set {
      _timeStart = Mathf.Clamp(value, minTime, _timeEnd - 0.1f);
      // Reassigning timeEnd reruns its clamp against the new start.
      timeEnd = timeEnd; // clamp after
    }
  }

  public CutsceneClip GetBefore() {
    // The track lookup can return this clip itself, and that result is discarded.
    CutsceneClip beforeClip = Track.GetClipBeforeTime(timeStart);

    if (beforeClip != null) {
      if (!beforeClip.Equals(this)) {
        return beforeClip;
      }
    }

    return null;
  }

  public CutsceneClip GetAfter() {
    CutsceneClip afterClip = Track.GetClipAfterTime(timeEnd);

    if (afterClip != null) {
      if (!afterClip.Equals(this)) {
        return afterClip;
      }
    }

    return null;
  }

  //normalizedTime: 0 = Beginning, 1 = End
  public float GetAnimTime(float a_time) {
    // The modulo wraps time past one scaled duration back into the 0 to 1 range. For example, with
    // start 2 and AnimDuration 2, a time of 5 gives (3 % 2) / 2 = 0.5.
    return ((a_time - timeStart) % (AnimDuration)) / (AnimDuration);
  }

  public override string ToString() {
    return AnimName;
  }

  private void OnDrawGizmos() {
    if (transform.parent != null) {
      // Each gizmo pass snaps the clip object to its track's position.
      transform.position = transform.parent.position;
    }
  }
}

/// <summary>
/// Pairs a transform with whether its children are included. PlayAtTime passes each pair to
/// AddMixingTransform.
/// </summary>
[System.Serializable]
public class MixingTransformElement {
  public Transform transform;
  public bool recursive;

  public MixingTransformElement() {

  }
}
