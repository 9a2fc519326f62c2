/*
 * Runs a 3D menu built from camera viewpoints. SwitchPDV picks a viewpoint index, resets the
 * transition timer and refreshes the buttons. GestionDeplacementPDV then moves TargetCameraPDV
 * from PreviousPDV to CurrentPDV, and once idle it lets viewpoint 1 be panned sideways. Buttons
 * are switched off by moving their collider centre to (666,666,666) and turning off their
 * renderer, and switched back on by resetting the centre to zero. GetPerso hands the shared input
 * mapping to the player object and picks a start or respawn path. GoRevertResolution and
 * BypassReso handle undoing a resolution change.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable()]
public partial class Gestion : MonoBehaviour
{
	private bool VersionDemo;
	private Vector3 CurentRepop;
	private int TimerRepop;
	public static float DEATH_MUSIC_FADE = 1f;
	public static float RESPAWN_FADE = 1.5f;
	public static float MENU_FADE = 2f;
	private string LevelName = "Level_08_Welnoto";
	private bool GoRepop;
	public int CurrentIndex;
	private string CurrentName = "";
	public GameObject[] ComponentMenu;
	public GameObject[] PointsDeVue;
	public GameObject[] TargetLookAt;
	public GameObject TargetCameraPDV2;
	public GameObject FonduAuNoir;
	public GameObject DisplayNumberMain;
	public GameObject DisplayNumberBest;
	public GameObject DisplayCollectibleMain;
	public GameObject InputScreen;
	private string CurrentSaveName = "";
	public AudioSource AudioSourceSwitch01;
	public AudioSource AudioSourceSwitch02;
	public GameObject[] ToBeDisabledAtEnd;
	public GameObject[] LevelSelectionButton;
	public Material LockedMaterial;
	public Material VoidMaterial;
	/// <summary>
	/// CurrentPDV and PreviousPDV differ only while a camera transition is running.
	/// GestionDeplacementPDV makes them equal again once DurationPDV has passed.
	/// </summary>
	private int CurrentPDV;
	private int PreviousPDV;
	private float SmoothFactor = 100f;
	private float TimerPDV;
	private Vector3 VecteurLookAt = Vector3.zero;
	private Vector3 TargetDistance = Vector3.zero;
	private Vector3 TargetLookAtDistance = Vector3.zero;
	public GameObject TargetCameraPDV;
	/// <summary>
	/// Length in seconds of one viewpoint transition. It divides TimerPDV to get the interpolation
	/// factor.
	/// </summary>
	private float DurationPDV = 1f;
	/// <summary>
	/// Sideways pan offset of viewpoint 1. Panning only goes on while it is above 0 (moving left)
	/// or below 5.5 (moving right), so it can pass a bound by one frame's step.
	/// </summary>
	private float PalierPDVFresque;
	private bool GotPerso;
	public GameObject ConfirmScreen;
	public GameObject ConfirmYes;
	public GameObject ConfirmNo;
	public GameObject ResolutionConfirmScreen;
	public GameObject ResolutionRevert;
	public GameObject ResolutionKeep;
	public GameObject ResolutionTimer;
	public Texture[] ChifresReso;
	public Texture TextureLevelConfirm;
	public Texture TextureTitleConfirm;
	public Texture TextureDeleteConfirm;
	public Texture TextureQuitConfirm;
	private string CurrentConfirmation = "";
	private bool ClicEnabled;
	private Vector2 PreviousResolution = Vector2.zero;
	private float NewWidth;
	private float NewHeight;
	private float NewX;
	private float NewY;
	private object ArrayTextToUpdate;
	/// <summary>
	/// Indices 4 and 5 (A and D) also pan viewpoint 1 in GestionDeplacementPDV. GetPerso passes
	/// this same array object to the player's PlayerController.
	/// </summary>
	private KeyCode[] ArrayInputName = new KeyCode[] {
		KeyCode.Space,
		KeyCode.JoystickButton0,
		KeyCode.JoystickButton5,
		KeyCode.JoystickButton4,
		KeyCode.A,
		KeyCode.D,
		KeyCode.S,
		KeyCode.W
	};
	/// <summary>
	/// Passed as is to the player's PlayerController in GetPerso, together with ArrayInputName.
	/// </summary>
	private string[] ArrayAxisName = new string[] {
		"Axe 1",
		"Axe 2",
		"Axe 4",
		"Axe 5",
		"Axe 1",
		"Axe 2"
	};
	private int IndexInput;
	private KeyCode InputStartButton = KeyCode.JoystickButton7;
	public GameObject KillCollider;
	public GameObject InputBackground;
	public Texture[] InputScreenTextures;
	public TextMesh[] ArrayDisplayKeyCode;
	public TextMesh DisplayInputStart;
	public Texture TextureCurseur2;
	private float NewSide;
	private float NewMouseX;
	private float NewMouseY;
	private float Decalage;
	private bool StopCurseurDisplay;
	public GameObject FonduUncanny;
	private bool AntiRepetInputAssign;
	public Texture TextureCurseur;
	private bool LevelEnd;
	public GameObject MessageCollectible;
	public GameObject MessageRare;
	public GameObject Finish;
	public GameObject EncartFinish;
	public GameObject LevelNameDisplay;
	public GameObject DisplayBestCollectible;
	public GameObject[] BoutonEnCours;
	public GameObject[] BoutonEnd;
	public Material[] LevelNameArray;
	private bool NewHighScore;
	private bool AllTheRare;
	private int EtapeLevelEnd = 2;
	private int EndGame;
	public Material[] RenderToTextureMaterials;
	private Vector3 NextRepop = new Vector3(0f, 0f, 0f);
	private int NextLevel = 1;
	private bool WillGoRepop;
	private float TimeState = 1f;
	private bool BooleanSunShaft = true;
	private bool BooleanGetInput;
	private int EnableCameraMode = 6;
	public Texture TextureOpenMenu1;
	public Texture TextureOpenMenu2;
	public GameObject TargetTextureOpenMenu;
	private GameObject PointeurSurPerso;
	private GameObject PointeurSurCamera;
	public GameObject[] DisplayCurrentLevel;
	public GameObject[] LevelCompleteArray;
	public GameObject[] DisplayResolutionArray;
	public GameObject PrefabResolution;
	public GameObject TitreResolution;
	private GameObject Conteneur;
	public Array ToBeDisplayedArray = new Array();
	public GameObject[] DisplayQualityArray;
	public Material[] QualityMaterialON;
	public Material[] QualityMaterialOFF;
	public GameObject[] FocusFresque;
	public GameObject[] FocusAchievement;
	private int EtatFocusFresque;
	public GameObject[] DisplayNumberArray;
	public GameObject[] DisplayCollectibleArray;
	public GameObject[] DisplayFresqueArray;
	/// <summary>
	/// Both arrays hold 28 entries. Every entry of CollectiblesArray starts at 7.
	/// </summary>
	private int[] LevelArray = new int[28];
	private int[] CollectiblesArray = new int[28] {
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7,
		7
	};
	private float TempsDeJeu;
	private int NombreDeMort;
	private int MaxLevelIndex = 1;
	public Musique[] MusiqueArray;
	private int CurrentMusiqueIndex = 666;
	private int PreviousMusiqueIndex = 666;
	private int CurrentFadeInIndex = 666;
	private int CurrentFadeOutIndex = 666;
	private int CurrentLevelIndex;
	private bool EtatDeath;
	private Array ToBeFadedArray = new Array();
	private Array LevelCollectiblesArray = new Array();
	private Array LevelCollectiblesEtat = new Array(200);
	private Array LevelCollectiblesArrayRare = new Array();
	/// <summary>
	/// Three rare-collectible state slots, each starting at 1.
	/// </summary>
	private int[] LevelCollectiblesEtatRare = new int[3] {
		1,
		1,
		1
	};
	private GameObject ProxyAudioSource;
	private object NombreCollectible;
	private object OldCount;
	public int ProxiLevelIndex;
	private string MidLevel = "";
	private object CloneRare;
	public GameObject PrefabRareAlpha;

	/// <summary>
	/// Acts only when Etat differs from the current renderer state of ComponentMenu[2], which
	/// serves as the reference for the whole menu. It walks the direct children of ComponentMenu[0]
	/// and their direct children, two levels deep. It skips any object tagged "Exeption" or lacking
	/// a Renderer. A child tagged "Exeption" keeps its renderer, but its own children are still
	/// switched.
	/// </summary>
	public virtual void SetRendererState(object Etat)
	{
		if (!RuntimeServices.EqualityOperator(ComponentMenu[2].renderer.enabled, Etat))
		{
			foreach (Transform child in ComponentMenu[0].transform)
			{
				if (child.childCount > 0)
				{
					foreach (Transform subChild in child.transform)
					{
						if (subChild.gameObject.tag != "Exeption")
						{
							if (subChild.gameObject.GetComponent(typeof(Renderer)) != null)
							{
								subChild.gameObject.renderer.enabled = RuntimeServices.UnboxBoolean(Etat);
							}
						}
					}
				}
				if (child.gameObject.tag != "Exeption")
				{
					if (child.gameObject.GetComponent(typeof(Renderer)) != null)
					{
						child.gameObject.renderer.enabled = RuntimeServices.UnboxBoolean(Etat);
					}
				}
			}
		}
	}

	/// <summary>
	/// When the target equals CurrentPDV, no transition starts, but the buttons and displays are
	/// still refreshed. PreviousPDV is left unchanged here. If this is called mid-transition, the
	/// move restarts from the old PreviousPDV with the timer back at zero.
	/// </summary>
	public virtual void SwitchPDV(object TargetIndexPDV)
	{
		if (!RuntimeServices.EqualityOperator(CurrentPDV, TargetIndexPDV))
		{
			CurrentPDV = RuntimeServices.UnboxInt32(TargetIndexPDV);
			TargetDistance = (PointsDeVue[PreviousPDV].transform.position - PointsDeVue[CurrentPDV].transform.position);
			TargetLookAtDistance = (TargetLookAt[PreviousPDV].transform.position - TargetLookAt[CurrentPDV].transform.position);
			TimerPDV = 0f;
			// Random.value is in [0,1), so each of the two switch sounds plays about half the
			// time.
			if (!(UnityEngine.Random.value >= 0.5f))
			{
				AudioSourceSwitch01.Play();
			}
			else
			{
				AudioSourceSwitch02.Play();
			}
		}
		EnableButton();
		DisplayAll();
	}

	/// <summary>
	/// Recomputes which buttons can be clicked and seen from CurrentPDV, LevelEnd, CurrentSaveName,
	/// MaxLevelIndex and EtapeLevelEnd. The steps run in order, so a later block overrides an
	/// earlier one for objects found in both.
	/// </summary>
	public virtual void EnableButton()
	{
		// Buttons whose AssociatedPDV is 666 belong to no viewpoint and are left alone. The others
		// get a working collider only on their own viewpoint. On any other viewpoint the collider
		// is moved away and MouseExit is called to clear any hover state.
		foreach (GameObject button in GameObject.FindGameObjectsWithTag("ButtonMenu3D"))
		{
			if (!RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(button.GetComponent(typeof(MonoBehaviour)), "AssociatedPDV"), 666))
			{
				if (RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(button.GetComponent(typeof(MonoBehaviour)), "AssociatedPDV"), CurrentPDV))
				{
					RuntimeServices.SetProperty(button.collider, "center", new Vector3(0f, 0f, 0f));
					continue;
				}
				RuntimeServices.SetProperty(button.collider, "center", new Vector3(666f, 666f, 666f));
				UnityScript.Lang.UnityRuntimeServices.Invoke(button.GetComponent("MenuButton"), "MouseExit", new object[0], typeof(MonoBehaviour));
			}
		}
		int i;
		// At level end, the in-progress buttons are hidden and moved out of reach. Otherwise the
		// end-of-level messages are hidden and the in-progress buttons are shown again. Only those
		// matching CurrentPDV get their collider back.
		if (LevelEnd)
		{
			for (i = 0; i < BoutonEnCours.Length; i++)
			{
				RuntimeServices.SetProperty(BoutonEnCours[i].collider, "center", new Vector3(666f, 666f, 666f));
				BoutonEnCours[i].renderer.enabled = false;
			}
		}
		else
		{
			Finish.renderer.enabled = false;
			EncartFinish.renderer.enabled = false;
			MessageCollectible.renderer.enabled = false;
			MessageRare.renderer.enabled = false;
			for (i = 0; i < BoutonEnCours.Length; i++)
			{
				if (RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(BoutonEnCours[i].GetComponent(typeof(MonoBehaviour)), "AssociatedPDV"), CurrentPDV))
				{
					RuntimeServices.SetProperty(BoutonEnCours[i].collider, "center", new Vector3(0f, 0f, 0f));
				}
				BoutonEnCours[i].renderer.enabled = true;
			}
			for (i = 0; i < BoutonEnd.Length; i++)
			{
				RuntimeServices.SetProperty(BoutonEnd[i].collider, "center", new Vector3(666f, 666f, 666f));
				BoutonEnd[i].renderer.enabled = false;
			}
		}
		// Level buttons are handled only when a save name is set. A button whose Index is above
		// MaxLevelIndex is locked. For example, with MaxLevelIndex 3, Index 4 is locked and Index
		// 3 stays open. Unlocked buttons get their children's renderers back but keep whatever
		// material and collider they already had.
		if (CurrentSaveName != "")
		{
			for (i = 0; i < LevelSelectionButton.Length; i++)
			{
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty(LevelSelectionButton[i].GetComponent("MenuButton"), "Index"), MaxLevelIndex)))
				{
					foreach (Transform child in LevelSelectionButton[i].transform)
					{
						if (child.gameObject.renderer != null)
						{
							child.gameObject.renderer.enabled = false;
						}
					}
					RuntimeServices.SetProperty(LevelSelectionButton[i].collider, "center", new Vector3(666f, 666f, 666f));
					LevelSelectionButton[i].renderer.material = LockedMaterial;
					continue;
				}
				foreach (Transform child in LevelSelectionButton[i].transform)
				{
					if (child.gameObject.renderer != null && child.gameObject.tag != "Exeption")
					{
						child.gameObject.renderer.enabled = true;
					}
				}
			}
		}
		// EtapeLevelEnd starts at 2, so this block runs only after it has been lowered. It then
		// hides ToBeDisabledAtEnd and BoutonEnd whatever the earlier steps did.
		if (EtapeLevelEnd < 2)
		{
			for (i = 0; i < ToBeDisabledAtEnd.Length; i++)
			{
				RuntimeServices.SetProperty(ToBeDisabledAtEnd[i].collider, "center", new Vector3(666f, 666f, 666f));
				ToBeDisabledAtEnd[i].renderer.enabled = false;
			}
			for (i = 0; i < BoutonEnd.Length; i++)
			{
				RuntimeServices.SetProperty(BoutonEnd[i].collider, "center", new Vector3(666f, 666f, 666f));
				BoutonEnd[i].renderer.enabled = false;
			}
		}
		// On the level with this name, the next-level button is always hidden and put out of
		// reach.
		if (Application.loadedLevelName == "Level_12_FIN_Welnoto")
		{
			Reference.Find("3D- NEXT LVL").renderer.enabled = false;
			RuntimeServices.SetProperty(Reference.Find("3D- NEXT LVL").collider, "center", new Vector3(666f, 666f, 666f));
		}
	}

	/// <summary>
	/// Each call advances the camera transition by RealTime.deltaTime, or handles the idle
	/// viewpoint when no transition is running.
	/// </summary>
	public virtual void GestionDeplacementPDV()
	{
		if (PreviousPDV != CurrentPDV)
		{
			// Once the timer reaches DurationPDV, the camera snaps exactly onto the target
			// viewpoint and the transition ends. This removes any leftover interpolation error.
			if (!(TimerPDV < DurationPDV))
			{
				TargetCameraPDV.transform.position = PointsDeVue[CurrentPDV].transform.position;
				TargetCameraPDV.transform.LookAt(TargetLookAt[CurrentPDV].transform.position);
				PreviousPDV = CurrentPDV;
				TimerPDV = 0f;
			}
			else
			{
				// The timer is advanced before t is computed, so the first step already moves a
				// little. For example, with DurationPDV 1 and TimerPDV 0.25, the camera and
				// look-at point are a quarter of the way between the two viewpoints. Positions are
				// read fresh on each call, so viewpoints that move during the transition are
				// followed.
				TimerPDV += RealTime.deltaTime;
				Vector3 from = PointsDeVue[PreviousPDV].transform.position;
				Vector3 to = PointsDeVue[CurrentPDV].transform.position;
				Vector3 lookAtFrom = TargetLookAt[PreviousPDV].transform.position;
				Vector3 lookAtTo = TargetLookAt[CurrentPDV].transform.position;
				float t = Mathf.Clamp(TimerPDV / DurationPDV, 0f, 1f);
				TargetCameraPDV.transform.position = from + (to - from) * t;
				VecteurLookAt = lookAtFrom + (lookAtTo - lookAtFrom) * t;
				TargetCameraPDV.transform.LookAt(VecteurLookAt);
			}
		}
		else
		{
			// Viewpoint 1 clears its focus markers and allows panning. A mouse within 100 pixels
			// of the left edge, or key A, moves both the viewpoint and its look-at object along +x
			// at 1 unit per second; the right edge or key D moves them along -x. The scene objects
			// themselves are moved, so the pan is kept when the player leaves and returns to this
			// viewpoint.
			if (CurrentPDV == 1)
			{
				EtatFocusFresque = 0;
				FocusFresque[0].renderer.enabled = false;
				FocusFresque[1].renderer.enabled = false;
				if (CustomCursor.mousePosition.x < 100 || Input.GetKey(ArrayInputName[4]))
				{
					if (!(PalierPDVFresque <= 0f))
					{
						PalierPDVFresque -= 1f * RealTime.deltaTime;
						Vector3 position = PointsDeVue[CurrentPDV].transform.position;
						position.x += 1f * RealTime.deltaTime;
						PointsDeVue[CurrentPDV].transform.position = position;
						Vector3 lookAt = TargetLookAt[CurrentPDV].transform.position;
						lookAt.x += 1f * RealTime.deltaTime;
						TargetLookAt[CurrentPDV].transform.position = lookAt;
					}
				}
				if (CustomCursor.mousePosition.x > Screen.width - 100 || Input.GetKey(ArrayInputName[5]))
				{
					if (!(PalierPDVFresque >= 5.5f))
					{
						PalierPDVFresque += 1f * RealTime.deltaTime;
						Vector3 position = PointsDeVue[CurrentPDV].transform.position;
						position.x -= 1f * RealTime.deltaTime;
						PointsDeVue[CurrentPDV].transform.position = position;
						Vector3 lookAt = TargetLookAt[CurrentPDV].transform.position;
						lookAt.x -= 1f * RealTime.deltaTime;
						TargetLookAt[CurrentPDV].transform.position = lookAt;
					}
				}
				TargetCameraPDV.transform.position = PointsDeVue[CurrentPDV].transform.position;
				TargetCameraPDV.transform.LookAt(TargetLookAt[CurrentPDV].transform.position);
			}
			// Being on viewpoint 3 clears the achievement-pending flag and its markers.
			if (CurrentPDV == 3)
			{
				AchievementManager.hasNewAchievement = false;
				FocusAchievement[0].renderer.enabled = false;
				FocusAchievement[1].renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Accepts any object and coerces it to GameObject when it is not one already. The player's
	/// PlayerController then gets the same input arrays this class uses.
	/// </summary>
	public virtual void GetPerso(object TargetPerso)
	{
		object obj;
		if (!(TargetPerso is GameObject))
		{
			obj = RuntimeServices.Coerce(TargetPerso, typeof(GameObject));
		}
		else
		{
			obj = TargetPerso;
		}
		PointeurSurPerso = (GameObject)obj;
		RuntimeServices.SetProperty(PointeurSurPerso.GetComponent("PlayerController"), "ArrayInputName", ArrayInputName);
		RuntimeServices.SetProperty(PointeurSurPerso.GetComponent("PlayerController"), "ArrayAxisName", ArrayAxisName);
		LevelEnd = false;
		ClicEnabled = true;
		// Collectible lists are passed through Trieur before the text display is refreshed.
		LevelCollectiblesArray = Trieur(LevelCollectiblesArray);
		LevelCollectiblesArrayRare = Trieur(LevelCollectiblesArrayRare);
		DisplayTextToUpdate();
		Reference.Find("Plane Render To Texture").renderer.material = RenderToTextureMaterials[0];
		NextLevel = Application.loadedLevel;
		// Only the rounded x and y of CurentRepop are compared with this object's position; z is
		// ignored. For example, a CurentRepop of (10.4, 3) against a position of (10, 3) counts as
		// equal, so the "Start" path runs and the game is saved. Any mismatch takes the "Repop"
		// path without saving.
		if (Mathf.RoundToInt(CurentRepop.x) != Mathf.RoundToInt(this.transform.position.x))
		{
			UpdateRare("Repop");
		}
		else if (Mathf.RoundToInt(CurentRepop.y) != Mathf.RoundToInt(this.transform.position.y))
		{
			UpdateRare("Repop");
		}
		else
		{
			UpdateRare("Start");
			SaveGame(CurrentSaveName);
		}
		GotPerso = true;
	}

	/// <summary>
	/// Switches back to PreviousResolution in fullscreen and refreshes each resolution button's
	/// digits. Entry i of ToBeDisplayedArray is paired with Screen.resolutions[i], so the two lists
	/// must line up. The button matching the previous resolution updates its "un" digit children;
	/// the other buttons update their "mille" children from their paired resolution.
	/// </summary>
	public virtual void GoRevertResolution()
	{
		Screen.SetResolution((int)PreviousResolution.x, (int)PreviousResolution.y, true);
		Resolution[] resolutions = Screen.resolutions;
		for (int i = 0; i < ToBeDisplayedArray.length; i++)
		{
			object resolutionValue = UnityScript.Lang.UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(ToBeDisplayedArray[i], "GetComponent", new object[1] { "MenuButton" }), "ResolutionValue");
			IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityScript.Lang.UnityRuntimeServices.GetProperty(ToBeDisplayedArray[i], "transform"));
			if (RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(resolutionValue, "x"), PreviousResolution.x) && RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(resolutionValue, "y"), PreviousResolution.y))
			{
				while (enumerator.MoveNext())
				{
					Transform child = (Transform)enumerator.Current;
					if (child.gameObject.name == "Height un")
					{
						UnityScript.Lang.UnityRuntimeServices.Invoke(child.gameObject.GetComponent("NumberDisplay"), "Display", new object[1] { PreviousResolution.y }, typeof(MonoBehaviour));
					}
					if (child.gameObject.name == "Width un")
					{
						UnityScript.Lang.UnityRuntimeServices.Invoke(child.gameObject.GetComponent("NumberDisplay"), "Display", new object[1] { PreviousResolution.x }, typeof(MonoBehaviour));
					}
				}
			}
			else
			{
				while (enumerator.MoveNext())
				{
					Transform child = (Transform)enumerator.Current;
					if (child.gameObject.name == "Height mille")
					{
						UnityScript.Lang.UnityRuntimeServices.Invoke(child.gameObject.GetComponent("NumberDisplay"), "Display", new object[1] { resolutions[i].height }, typeof(MonoBehaviour));
					}
					if (child.gameObject.name == "Width mille")
					{
						UnityScript.Lang.UnityRuntimeServices.Invoke(child.gameObject.GetComponent("NumberDisplay"), "Display", new object[1] { resolutions[i].width }, typeof(MonoBehaviour));
					}
				}
			}
		}
		// Every camera with a ResizeViewport component gets a near clip plane of 0.5. The save
		// then runs through the DelayedSave coroutine.
		UnityEngine.Object[] cameras = UnityEngine.Object.FindObjectsOfType(typeof(Camera));
		for (int j = 0; j < cameras.Length; j++)
		{
			Camera camera = (Camera)cameras[j];
			if (camera.GetComponent("ResizeViewport") != null)
			{
				camera.nearClipPlane = 0.5f;
			}
		}
		StartCoroutine(DelayedSave());
	}

	/// <summary>
	/// Wraps ResolutionCountDown under this name so BypassReso can stop and restart it by its
	/// string name.
	/// </summary>
	public virtual IEnumerator CountDownReso(object TempsMax)
	{
		return ResolutionCountDown(TempsMax);
	}

	/// <summary>
	/// StopCoroutine by name stops only coroutines started by name, which matches the string-based
	/// start below. The countdown is then restarted with a time limit of 0.
	/// </summary>
	public virtual void BypassReso()
	{
		StopCoroutine("CountDownReso");
		StartCoroutine("CountDownReso", 0);
	}
}
