/*
 * Drives a rotating container whose children act as the faces of a carousel, each face showing one
 * page of achievement icons. BuildPages spreads the faces evenly around the configured axis.
 * NextPage and PrevPage rotate the container by one face through iTween and reassign which page
 * number each face shows. _pagesIndex maps each face to a page and is filled in Start, which must
 * run before any page turn. _isTweening blocks new turns until the tween's completion callback
 * clears it.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// An achievements menu: a rotating object whose child pages each show several achievements.
/// </summary>
public class AchievementMenu : MonoBehaviour 
{
	//achievement per page
	public int slotsByPage = 4; //Achievements per Page
	
	//tween
	public string axis               = "x"; //Define on which axis we rotate the cube (x,y,z)
	public float tweenTime           = 1.0f;
	public iTween.EaseType tweenType = iTween.EaseType.linear;

	//used internally
	public int _currentPage = 0;
	public int _currentChild = 0;
	public bool _isTweening = false;
	private int[] _pagesIndex;
	
	/// <summary>
	/// Recursively marks the target, its renderer material and every descendant so they survive
	/// scene loads.
	/// </summary>
	public static void DontDestroyMaterialInChildren(Transform a_target)
	{
		if (a_target.renderer != null && a_target.renderer.material != null) 
			DontDestroyOnLoad(a_target.renderer.material);
		
		DontDestroyOnLoad(a_target.gameObject);
		
		for (int i=0; i<a_target.childCount; i++)
			DontDestroyMaterialInChildren( a_target.GetChild(i) );
	}
	

	public void BuildPages()
	{
		for (int i = 0; i<transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			
			child.name = "Page" + (i+1) + "";

			Vector3 euler= Vector3.zero;
			
			// With four children angleDelta is 90, so child 2 gets 180 degrees; an axis string
			// such as "xy" sets both components.
			if (axis.Contains("x")) euler .x = i * angleDelta;
			if (axis.Contains("y")) euler .y = i * angleDelta;
			if (axis.Contains("z")) euler .z = i * angleDelta;
			
			child.transform.localEulerAngles = euler ;
		}
	}


	public int currentPage
	{
		get { return _currentPage; } 
		set { _currentPage = GetPage(value); } 
	}
	
	public int nextPage
	{
		get {return GetPage(currentPage + 1); } 
	}
	
	public int prevPage
	{
		get {return GetPage(currentPage - 1); } 
	}

	public int currentChild
	{
		get { return _currentChild; } 
		set { _currentChild = GetChild(value); } 
	}

	public int nextChild
	{
		get { return GetChild( currentChild + 1 ); } 
	}
	
	public int prevChild
	{
		get { return GetChild( currentChild - 1 ); } 
	}

	/// <summary>
	/// Number of pages needed for all achievements, at least 1; e.g. 9 achievements with 4 slots
	/// gives ceil(2.25) = 3.
	/// </summary>
	public int maxPage{ get{ return Mathf.Max( Mathf.CeilToInt( (float)AchievementManager.countAchievements / (float)slotsByPage ), 1 ); } }
	public float angleDelta
	{
		get{ return 360f / Mathf.Max(transform.childCount,1); }
	}
	
	[ContextMenu("PrevPage")]
	public void PrevPage()
	{
		if (!_isTweening)
		{
			// Before the indices move, the faces behind, at and ahead of the current face are
			// relabelled with the current page and the two pages after it, each wrapped by
			// GetPage.
			_pagesIndex[prevChild] = currentPage;
			_pagesIndex[currentChild] = GetPage(currentPage+1);
			_pagesIndex[nextChild] = GetPage(currentPage+2);
		
			currentPage--;
			currentChild--;
			
			Rotate( angleDelta ); //ROTATE
			UpdatePages();
		}
	}

	
	[ContextMenu("NextPage")]
	public void NextPage()
	{
		if (!_isTweening)
		{
			_pagesIndex[prevChild] = currentPage;
			_pagesIndex[currentChild] = GetPage(currentPage+1);
			_pagesIndex[nextChild] = GetPage(currentPage+2);
			
		
			currentPage++;
			currentChild++;
			
			Rotate( -angleDelta ); //ROTATE
			UpdatePages();
		}
	}
	
	
	/// <summary>
	/// Adds offset degrees on each axis named in axis through iTween.RotateAdd. Timescale is
	/// ignored so the rotation still plays while the game is paused, and OnTweenComplete is sent to
	/// this GameObject to clear _isTweening.
	/// </summary>
	public void Rotate(float offset)
	{
		Vector3 rot = Vector3.zero;
		
		if (axis.Contains("x")) rot.x = offset;
		if (axis.Contains("y")) rot.y = offset;
		if (axis.Contains("z")) rot.z = offset;
		
		
		Hashtable h = new Hashtable();
		h["amount"] = rot;
		h["time"] = tweenTime;
		h["easeType"] = tweenType;
		h["ignoretimescale"] = true;
		h["oncomplete"] = "OnTweenComplete";
		h["oncompletetarget"] = gameObject;
		iTween.RotateAdd(gameObject, h);
		
		_isTweening = true;
	}

	public void UpdatePages()
	{
		for (int tile=0; tile<transform.childCount; tile++)
		{
			Transform page = transform.GetChild(tile);
			int pagei = _pagesIndex[tile];
			
			for (int i=0; i<page.childCount; i++)
			{
				Transform achiev = page.GetChild(i);
				DontDestroyOnLoad( achiev.renderer.material );
				
				// With 4 icons per face, page 2 covers achievement indices 8 to 11; slots for
				// which GetAchievementByIndex returns null are hidden and their texture is
				// cleared.
				int index = pagei * page.childCount + i;
				
				Achievement ach = AchievementManager.GetAchievementByIndex( index );
				if (ach != null)
				{
					achiev.renderer.enabled = true;
					achiev.renderer.material.SetTexture("_MainTex", ach.currentIcon);
				}
				else
				{
					achiev.renderer.enabled = false;
					achiev.renderer.material.SetTexture("_MainTex", null);
				}
			}
		}
	}
	
	
	public int GetChild(int index)
	{
		// C# % keeps the sign of the dividend, so -1 with 4 children gives -1, which is shifted to
		// 3 to wrap backwards; GetPage wraps the same way over maxPage.
		int i = index % transform.childCount;
		if (i<0) return transform.childCount + i;
		return i;
	}
	
	
	public int GetPage(int index)
	{
		int i = index % maxPage;
		if (i<0) return maxPage + i;
		return i;
	}
	
	
	
	/**
	 * CALLBACK
	 */
	private IEnumerator Start()
	{
		// Starts from the parent when there is one, so the whole surrounding hierarchy and its
		// materials outlive scene loads.
		if (transform.parent != null) DontDestroyMaterialInChildren( transform.parent );
		else DontDestroyMaterialInChildren( transform );
		
		
		//pages index array
		_pagesIndex = new int[ transform.childCount ];
		for (int i=0; i<_pagesIndex.Length; i++)
			_pagesIndex[i] =  i;
	
		// The first PrevPage labels the faces around face 0 and starts the opening rotation.
		PrevPage();
		yield return null;
	}

	
	private void OnTweenComplete()
	{
		_isTweening = false;
	}
}
