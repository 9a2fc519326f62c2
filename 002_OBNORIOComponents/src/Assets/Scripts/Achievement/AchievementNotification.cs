/*
 * Shows one achievement notification as a GUITexture that slides in from the left edge while
 * fading in, waits, slides back out, and then destroys its GameObject. Notify looks up the
 * achievement's notification image, claims the first free slot in the static _notifs array so that
 * simultaneous notifications stack downward, and starts doNotify. Static fields share state across
 * all instances: the occupied slots and a single title banner. The banner slides in with the first
 * notification and slides out after the last one ends while no title tween is running. All timing
 * uses deltaTime, which keeps advancing when Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(GUITexture))]
public class AchievementNotification : MonoBehaviour
{
	public Vector2 titleSize = Vector2.zero;
	public Vector2 notifSize = new Vector2(0,0);
	public Vector2 screenSize = new Vector2(1024,578);
	
	public float scale = 1f;
	
	public float duration = 1f;
	public float pause = 1f;
	public float alphaTo = 0.5f;
	public float alphaFrom = 0f;
	
	public bool audioOneShot;
	public float delay = 0.5f; //delay between notifications
	
	public bool titleVisible;
	public Texture2D titleTexture;
	private int _index = 0;
	
	public float spacing = 0;
	
	private static GameObject _title;
	private Rect _fromRect = new Rect();
	private Rect _toRect = new Rect();
	
	/// <summary>
	/// One flag per stacking slot, shared by every notification instance.
	/// </summary>
	private static bool[] _notifs = new bool[10];
	private static Rect _titleRectFrom = new Rect();
	private static Rect _titleRectTo = new Rect();
	private static bool _titleIsTweening = false;
	
	public static bool IsAnyAchievementVisible()
	{
		for (int i=0 ; i<_notifs.Length ; i++)
			if (_notifs[i]) return true;
			
		return false;
	}
	
	
	public static Camera GetTargetCamera()
	{
		return Reference.Find("FadeCam").camera;
	}
	
	
	/// <summary>
	/// Starts from Camera.main and keeps any camera with a greater depth; with no main camera the
	/// first camera seeds the search, and with no cameras at all it returns null.
	/// </summary>
	public static Camera GetDeepestCamera()
	{
		Camera mainCam = Camera.main;
		Camera[] cam = Camera.allCameras;
		
		foreach(Camera c in cam)
		{
			if (mainCam == null) mainCam = c;
			else
				if (c.depth > mainCam.depth)
					mainCam = c;
		}
		
		return mainCam;
	}
	
	
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}


	
	/// <summary>
	/// Takes the first free slot; when all ten are taken, _index keeps its previous value.
	/// </summary>
	private void Notify(string a_name)
	{
		Achievement ach = AchievementManager.GetAchievementByName(a_name);
		
		guiTexture.texture = ach.notification;
		
		for (int i=0 ; i<_notifs.Length ; i++)
		{
			if (!_notifs[i])
			{
				_notifs[i] = true;
				_index = i;
				break;
			}
		}

				
		if (titleVisible) UpdateTitle();
		UpdatePosition();
		
		StartCoroutine("doNotify");
		
	}
	
	
	
	private void UpdatePosition()
	{
		Vector2 sz = notifSize * scale;
		Vector2 ss = screenSize;
		Vector2 sr = new Vector2(Screen.width, Screen.height);
		
		// Height is scaled from the reference screenSize to the real screen, and width follows the
		// image's aspect ratio; e.g. notifSize 256x64 on a 1156-pixel-high screen with
		// screenSize.y 578 gives 512x128.
		float ir = sz.x / sz.y;
		
		float nh = sr.y * sz.y / ss.y;
		float nw = nh * ir;
		
		Camera targetCamera = GetTargetCamera();
		Rect r = new Rect();
		r.width  = targetCamera.pixelRect.width;
		r.height = targetCamera.pixelRect.height;
		
		//reset position
		Rect rect = new Rect();
		rect.x = 0;
		// Slot n is placed n+1 heights and spacings below the top of the target camera's pixel
		// height; e.g. slot 1 with nh 128 and spacing 10 on a 768-high view gives y = 768 - 256 -
		// 20 = 492. A title banner lowers it further by its own height.
		rect.y = r.height - nh*(_index+1) - spacing*(_index+1);
		
		if (_title != null) rect.y -= _title.guiTexture.pixelInset.height;
		
		rect.width  = nw;
		rect.height = nh;
		_toRect = rect;
		
		// The start rect is the same rect shifted left by its own width, so the notification
		// begins fully off screen.
		rect.x -= nw;
		_fromRect = rect;

	}
	
	
	private IEnumerator doNotify()
	{
		float timer = 0f;
		float delta = 0f;
		Rect pos = new Rect();
		Color c = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b);
		
		// Later slots wait longer; e.g. slot 2 with delay 0.5 starts after 1.5 seconds, so stacked
		// notifications appear one after another.
		timer = delay * (_index+1);
		while(timer >= 0)
		{
			timer -= deltaTime;
			yield return null;
		}
	
		if (audio != null && audio.clip != null)
		{
			if (audioOneShot) audio.PlayOneShot(audio.clip);
			else audio.Play();
		}
		
		timer = 0f;
		while(timer <= duration)
		{
			timer += deltaTime;
			delta = Mathf.Clamp( timer / duration, 0f, 1f );
			
			c.a = alphaFrom + (alphaTo - alphaFrom) * delta;
			guiTexture.color = c;
			
			pos.x = _fromRect.x + (_toRect.x - _fromRect.x) * delta;
			pos.y = _fromRect.y + (_toRect.y - _fromRect.y) * delta;
			pos.width = _fromRect.width + (_toRect.width - _fromRect.width) * delta;
			pos.height = _fromRect.height + (_toRect.height - _fromRect.height) * delta;
			guiTexture.pixelInset = pos;
			
			yield return null;
		}
		
		
		timer = pause;
		while(timer >= 0)
		{
			timer -= deltaTime;
			yield return null;
		}
		
		
		// The slide-out replays the same interpolation with delta running from 1 back to 0,
		// reversing both position and alpha.
		timer = duration;
		while(timer >= 0)
		{
			timer -= deltaTime;
			delta = Mathf.Clamp( timer / duration, 0f, 1f );

			c.a = alphaFrom + (alphaTo - alphaFrom) * delta;
			guiTexture.color = c;

			pos.x = _fromRect.x + (_toRect.x - _fromRect.x) * delta;
			pos.y = _fromRect.y + (_toRect.y - _fromRect.y) * delta;
			pos.width = _fromRect.width + (_toRect.width - _fromRect.width) * delta;
			pos.height = _fromRect.height + (_toRect.height - _fromRect.height) * delta;
			guiTexture.pixelInset = pos;
			
			yield return null;
		}

		// Frees the slot. The last visible notification hands off to hideTitle, which destroys
		// this object afterwards; otherwise this object is destroyed at once.
		_notifs[_index] = false;

		if (_title != null && !IsAnyAchievementVisible() && !_titleIsTweening) StartCoroutine("hideTitle");
		else Destroy(gameObject);
	}

	
	
	private void OnDisable()
	{
	}
	
	
	#region TITLE
	private void UpdateTitle()
	{
		// The banner is built only while _title is null, so later notifications reuse the shared
		// one.
		if (_title == null)
		{
			_title = new GameObject("(Notif_Title)");
			_title.layer = gameObject.layer;
			_title.transform.localPosition = new Vector3(0,0, 999); //transform visibility for perspective camera
			_title.transform.localScale = Vector3.zero;

			DontDestroyOnLoad(_title);

			_title.AddComponent<GUITexture>();
			_title.guiTexture.texture = titleTexture;
			
			//position
			float tw = Screen.width  * titleSize.x / screenSize.x;
			// Sized from the reference screen like notifications, but placed against Camera.main
			// rather than the target camera.
			float th = Screen.height * titleSize.y / screenSize.y;

			Rect r = new Rect();
			r.width  = Camera.main.pixelRect.width;
			r.height = Camera.main.pixelRect.height;
			
			
			//reset position
			Rect rect = new Rect();
			rect.x = 0;
			rect.y = r.height - th;
			rect.width = tw;
			rect.height = th;
			_titleRectTo = rect;
			
			
			//hide it temporarrily
			rect.x -= tw;
			_titleRectFrom = rect;
			
			
			//apply pixelinset to texture
			_title.guiTexture.pixelInset = _titleRectFrom;
			
			if (!_titleIsTweening) StartCoroutine("showTitle");
		}
	}
	
	
	private IEnumerator hideTitle()
	{
		_titleIsTweening = true;

		float timer = 0f;
		float delta = 0f;
		Rect pos = new Rect();
		
		timer = duration;
		while(timer >= 0)
		{
			timer -= deltaTime;
			delta = Mathf.Clamp( timer / duration, 0f, 1f );

			pos.x = _titleRectFrom.x + (_titleRectTo.x - _titleRectFrom.x) * delta;
			pos.y = _titleRectFrom.y + (_titleRectTo.y - _titleRectFrom.y) * delta;
			pos.width = _titleRectFrom.width + (_titleRectTo.width - _titleRectFrom.width) * delta;
			pos.height = _titleRectFrom.height + (_titleRectTo.height - _titleRectFrom.height) * delta;
			
			_title.guiTexture.pixelInset = pos;
			
			yield return null;
		}
		
		_titleIsTweening = false;

		// Another notification may have claimed a slot during the slide-out, in which case the
		// banner is kept.
		if (!IsAnyAchievementVisible())
		{
			Destroy(_title); //needs some frames
			_title = null;
		}
		
		Destroy(gameObject);
	}




	IEnumerator showTitle()
	{
		_titleIsTweening = true;
		
		float timer = 0f;
		float delta = 0f;
		Rect pos = new Rect();
		timer = 0f;
		
		while(timer <= duration)
		{
			timer += deltaTime;
			delta = Mathf.Clamp( timer / duration, 0f, 1f );

			pos.x = _titleRectFrom.x + (_titleRectTo.x - _titleRectFrom.x) * delta;
			pos.y = _titleRectFrom.y + (_titleRectTo.y - _titleRectFrom.y) * delta;
			pos.width = _titleRectFrom.width + (_titleRectTo.width - _titleRectFrom.width) * delta;
			pos.height = _titleRectFrom.height + (_titleRectTo.height - _titleRectFrom.height) * delta;
			
			_title.guiTexture.pixelInset = pos;
			
			yield return null;
		}

		_titleIsTweening = false;
	}
	#endregion
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Frame time used by every tween in this class.
	/// </summary>
	public float deltaTime
	{
		get
		{
			// Compensate for when the global Time.timeScale is 0
			if (Time.timeScale == 0f)
			{
				return RealTime.deltaTime;
			}
			else
			{
				return Time.deltaTime;
			}
		}
	}
	
}
