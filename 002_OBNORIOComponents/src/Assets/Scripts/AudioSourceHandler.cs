/*
 * Keeps two static registries of handlers, one for sources tagged "MUSIC" and one for every other
 * source, and derives each source's volume from its base volume times a global scale, a custom
 * scale and a mute multiplier. Instances join a registry in Awake and OnEnable and leave it in
 * OnDisable. The static fade and update methods walk a snapshot of a registry and act on each
 * handler. Fades and pitch sweeps run as coroutines timed by a delta that still advances while
 * Time.timeScale is zero. Music that is not forced survives scene loads and starts silent, so it
 * must be faded in or activated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("OBNORIO/Audio Source Handler")]
[RequireComponent(typeof(AudioSource))]
public class AudioSourceHandler : MonoBehaviour {
	/// <summary>
	/// Global volume scales feed maxVolume. Changing one does not touch playing sources until
	/// UpdateVolume, UpdateSFX, UpdateMusics or UpdateAll runs.
	/// </summary>
	static public float sfxScale = 0.5f;
	static public float musicScale = 0.5f;

	static public float customSfxScale = 1.0f;
	static public float customMusicScale = 1.0f;
	
	/// <summary>
	/// A mute multiplier rather than a flag: 1 leaves maxVolume unchanged, 0 forces it to zero. The
	/// muteSFX and muteMusic properties are the boolean view of it.
	/// </summary>
	static int _muteSFX = 1;
	static int _muteMusic = 1;

	/// <summary>
	/// Registries filled by AddToList. The statics outlive scenes, so handlers on unloaded objects
	/// stay listed only if OnDisable never ran for them.
	/// </summary>
	static List<AudioSourceHandler> allSFX = new List<AudioSourceHandler>();
	static List<AudioSourceHandler> allMusic = new List<AudioSourceHandler>();

	/// <summary>
	/// Gives every AudioSource in the scene a handler. AddComponent runs the new handler's Awake,
	/// which registers it and captures its current volume as the base.
	/// </summary>
	static public void UpdateSources()
	{
		AudioSource[] all = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach(AudioSource source in all)
		{
			if(source.gameObject.GetComponent<AudioSourceHandler>() == null)
			{
				source.gameObject.AddComponent<AudioSourceHandler>();
			}
		}
	}
	
	static public bool muteSFX
	{
		get{ return _muteSFX == 0; }
		set
		{
			if(value)
			{
				_muteSFX = 0;
			}
			else
			{
				_muteSFX = 1;
			}
		}
	}
	static public bool muteMusic
	{
		get{ return _muteMusic == 0; }
		set
		{
			if(value)
			{
				_muteMusic = 0;
			}
			else
			{
				_muteMusic = 1;
			}
		}
	}

	static public void FadeMusicScale( float a_targetMusicScale, float a_duration )
	{
		SoundManager.instance.FadeMusicScale(a_targetMusicScale,a_duration);
	}
	static public void FadeSFXScale( float a_targetSFXScale, float a_duration )
	{
		SoundManager.instance.FadeSfxScale(a_targetSFXScale,a_duration);
	}

	/// <summary>
	/// Iterates over the array copy from GetSFXs, so a handler that enables or disables itself
	/// during the loop cannot break the iteration.
	/// </summary>
	static public void FadeInSFX( float a_duration )
	{
		foreach(AudioSourceHandler handler in GetSFXs())
		{
			handler.FadeIn( a_duration );
		}
	}
	static public void FadeInMusic( float a_duration )
	{
		foreach(AudioSourceHandler handler in GetMusics())
		{
			handler.FadeIn( a_duration );
		}
	}
	static public void FadeInAll( float a_duration )
	{
		FadeInSFX( a_duration );
		FadeInMusic( a_duration );
	}
	static public void FadeOutSFX( float a_duration )
	{
		foreach(AudioSourceHandler handler in GetSFXs())
		{
			handler.FadeOut( a_duration );
		}
	}
	static public void FadeOutMusic( float a_duration )
	{
		foreach(AudioSourceHandler handler in GetMusics())
		{
			handler.FadeOut( a_duration );
		}
	}
	static public void FadeOutAll( float a_duration )
	{
		FadeOutSFX( a_duration );
		FadeOutMusic( a_duration );
	}
	static public void UpdateSFX()
	{
		foreach(AudioSourceHandler handler in GetSFXs())
		{
			handler.UpdateVolume();
		}
	}
	static public void UpdateMusics()
	{
		foreach(AudioSourceHandler handler in GetMusics())
		{
			handler.UpdateVolume();
		}
	}
	static public void UpdateAll()
	{
		UpdateSFX();
		UpdateMusics();
	}

	/// <summary>
	/// Only empties the registries. Sources re-register only when Awake or OnEnable runs again.
	/// </summary>
	static public void ClearMemory()
	{
		allSFX.Clear();
		allMusic.Clear();
	}
	static public AudioSourceHandler[] GetSFXs()
	{
		return allSFX.ToArray();
	}
	static public int CountSFX()
	{
		return allSFX.Count;
	}
	static public AudioSourceHandler[] GetMusics()
	{
		return allMusic.ToArray();
	}
	static public int CountMusic()
	{
		return allMusic.Count;
	}


	/// <summary>
	/// Set while fadeIn or fadeOut runs. UpdateVolume does nothing during a fade so it does not
	/// fight the coroutine.
	/// </summary>
	public bool _isFading = false;
	/// <summary>
	/// For music that is not forced, UpdateVolume applies volume only when this flag is set and the
	/// clip is playing.
	/// </summary>
	public bool _isActive = false;
	
	public bool forceMusic = false;
	public float _baseVolume = 1;//base volume of the audio clip
	public string clipName = string.Empty;//for debug purposes

	public bool IsSilentlyPlaying() 
	{
		return audio.isPlaying && audio.volume == 0;
	}
	
	public bool IsFading()
	{
		return _isFading;
	}
	
	public bool IsActive()
	{
		return _isActive;
	}

	public bool IsPlaying()
	{
		return audio.isPlaying;
	}

	/// <summary>
	/// Example: a base volume of 1 with customMusicScale 1, musicScale 0.5 and the music unmuted
	/// gives 0.5. If muteMusic is true, _muteMusic is 0 and the result is 0. The product is clamped
	/// to the range 0..1.
	/// </summary>
	public float maxVolume
	{
		get{ return
			(tag == "MUSIC") ? Mathf.Clamp(_baseVolume * customMusicScale * musicScale * _muteMusic,0,1) 
						: Mathf.Clamp(_baseVolume * customSfxScale * sfxScale * _muteSFX,0,1);
		}
	}
	public void FadeIn(float a_duration)
	{
		// Both fades are stopped by name, which is why they are started through the string
		// overload of StartCoroutine. A negative duration is raised to 0.
		if(IsFading())
		{
			StopCoroutine("fadeIn");
			StopCoroutine("fadeOut");
		}
		StartCoroutine("fadeIn",Mathf.Max(a_duration,0));
	}
	public void FadeOut(float a_duration)
	{
		if(IsFading())
		{
			StopCoroutine("fadeIn");
			StopCoroutine("fadeOut");
		}
		StartCoroutine("fadeOut",Mathf.Max(a_duration,0));
	}
	/// <summary>
	/// The pitch sweeps move between 0.5 and normal pitch 1. They are not stopped before a new
	/// sweep starts.
	/// </summary>
	public void PitchOut(float a_duration)
	{
		StartCoroutine("pitchOut",Mathf.Max(a_duration,0));
	}
	public void PitchIn(float a_duration)
	{
		StartCoroutine("pitchIn",Mathf.Max(a_duration,0));
	}

	/// <summary>
	/// Non-music sources always get maxVolume. Music gets it only when forceMusic is set, or when
	/// it is active and playing. Otherwise its volume is left as it is, for example 0 after Awake.
	/// </summary>
	public void UpdateVolume()
	{
		if(!_isFading)
		{
			if(tag == "MUSIC")
			{
				if(forceMusic)
				{
					audio.volume = maxVolume;
				}
				else if(_isActive && audio.isPlaying)
				{
					audio.volume = maxVolume;
				}
			}
			else
			{
				audio.volume = maxVolume;
			}
		}
	}

	/// <summary>
	/// Writes the volume at once without checking _isFading, so a running fade may override it on
	/// its next frame.
	/// </summary>
	public void SetBaseVolume(float a_volume)
	{
		_baseVolume = a_volume;
		audio.volume = maxVolume;
	}

	// Use this for initialization
	void Awake() {
		// Registration happens first. Music that is not forced then gets a base volume of 1,
		// survives scene loads and starts at volume 0. Every other source keeps its inspector
		// volume as the base.
		AddToList();
		if(tag == "MUSIC")
		{
			if(!forceMusic)
			{
				_baseVolume = 1;
				DontDestroyOnLoad(this.gameObject);
				audio.volume = 0;
			}
			else
			{
				_baseVolume = audio.volume;//takes it's base volume (FOR TEMPORARY STUFF ONLY)
			}
		}
		else
		{
			_baseVolume = audio.volume;
		}
	}

	// Use this for initialization
	void Start() {
		//only mute SFX
		if(tag != "MUSIC")
		{
			// A non-music source that starts during a screen fade, or while the screen is black,
			// stays muted for 2 seconds.
			if(FadeManager.IsFading() || FadeManager.IsBlack())
			{
				StartCoroutine(mute(2));
			}
		}
		UpdateVolume();
	}
	void OnEnable()
	{
		// AddToList checks for duplicates, so being called from both Awake and OnEnable on the
		// same frame registers the handler once.
		AddToList();
	}
	
	void OnDisable()
	{
		RemoveFromList();
	}
	/// <summary>
	/// The list is chosen by the current tag. RemoveFromList picks its list the same way, so the
	/// tag must not change while the handler is registered.
	/// </summary>
	void AddToList()
	{
		if(tag == "MUSIC")
		{
			if(!allMusic.Contains(this))
			{
				allMusic.Add(this);
			}
		}
		else
		{
			if(!allSFX.Contains(this))
			{
				allSFX.Add(this);
			}
		}
	}
	void RemoveFromList()
	{
		if(tag == "MUSIC")
		{
			if(allMusic.Contains(this))
			{
				allMusic.Remove(this);
			}
		}
		else
		{
			if(allSFX.Contains(this))
			{
				allSFX.Remove(this);
			}
		}
	}
	
	public void SetActive(bool value)
	{
		_isActive = value;
	}
	
	IEnumerator mute(float a_duration)
	{
		// Uses AudioSource.mute, which silences the source without changing its volume.
		audio.mute = true;
		
		yield return new WaitForSeconds(a_duration);

		audio.mute = false;
	}
	
	/// <summary>
	/// Raises the volume but never lowers it. Example: with a duration of 2 and maxVolume 0.5, at a
	/// timer of 1 the target is 0.25, applied only if the current volume is below that. After the
	/// loop the volume is set exactly to maxVolume.
	/// </summary>
	IEnumerator fadeIn(float a_duration)
	{
		_isFading = true;
		
		float timer = 0;
		while(timer <= a_duration)
		{
			float v = maxVolume * Mathf.Clamp(timer/a_duration,0,1);
			if(v > audio.volume)
			{
				audio.volume = v;
			}
			timer += deltaTime;
			yield return null;
		}
		
		audio.volume = maxVolume;
		
		_isFading = false;
	}

	/// <summary>
	/// The mirror of fadeIn: it only lowers the volume, then sets it to exactly 0.
	/// </summary>
	IEnumerator fadeOut(float a_duration)
	{
		_isFading = true;
		
		float timer = a_duration;
		while(timer >= 0)
		{
			float v = maxVolume * Mathf.Clamp(timer/a_duration,0,1);
			if(v < audio.volume)
			{
				audio.volume = v;
			}
			timer -= deltaTime;
			
			yield return null;
		}
		
		audio.volume = 0;
		
		_isFading = false;
	}
	
	/// <summary>
	/// Pitch rises linearly from 0.5 to 1 over the duration. For example, halfway through it is
	/// 0.75.
	/// </summary>
	IEnumerator pitchIn(float a_duration)
	{
		float timer = 0;
		while(timer <= a_duration)
		{
			audio.pitch = 0.5f + 0.5f * Mathf.Clamp(timer/a_duration,0,1);
			timer += deltaTime;
			yield return null;
		}
		
		audio.pitch = 1;
	}

	/// <summary>
	/// Pitch falls from 1 to 0.5 and stays at 0.5 when the sweep ends.
	/// </summary>
	IEnumerator pitchOut(float a_duration)
	{		
		float timer = a_duration;
		while(timer >= 0)
		{
			audio.pitch = 0.5f + 0.5f * Mathf.Clamp(timer/a_duration,0,1);
			timer -= deltaTime;
			yield return null;
		}
		
		audio.pitch = 0.5f;
	}

	/// <summary>
	/// When timeScale is 0, Time.deltaTime is 0 and fades would stall. RealTime.deltaTime is used
	/// in that case instead.
	/// </summary>
	public float deltaTime
	{
		get{ return (Time.timeScale == 0) ? RealTime.deltaTime : Time.deltaTime; }
	}
}
