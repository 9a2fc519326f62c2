/*
 * Runs a game manager's level flow: per-frame cursor and camera state, the pause toggle,
 * checkpoints, respawns, level loading and the end-of-level screen. Update reads Time.timeScale to
 * switch between the menu viewpoint cameras and the in-game cameras, and counts frames after the
 * player dies before starting a respawn fade. UpdateRepop stores the reached checkpoint in
 * CurentRepop, CurrentIndex and CurrentName. LoadNextLevel and TriggerTheLoad choose the scene and
 * set WillGoRepop and GoRepop, and Update calls Repop once loading ends to move the player there.
 * DisplayEndMenu resets this state for the end of a level.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class Gestion : MonoBehaviour
{
	/// <summary>
	/// Hands back the enumerator from NewHighScoreSequence unchanged; nothing here starts it, so
	/// the caller must pass it to StartCoroutine.
	/// </summary>
	public virtual IEnumerator NewHighScoreMethod()
	{
		return NewHighScoreSequence();
	}
	
	/// <summary>
	/// Same pattern as NewHighScoreMethod: returns AllTheRareSequence's enumerator for the caller
	/// to start.
	/// </summary>
	public virtual IEnumerator AllTheRareMethod()
	{
		return AllTheRareSequence();
	}
	
	/// <summary>
	/// Hides both pickup messages, then calls DisplayPlusPlus by name on the CollectibleDisplay
	/// component with LevelCollectiblesEtatRare as its single argument; both names are strings, so
	/// a rename only fails at run time.
	/// </summary>
	public virtual void TriggerTheDisplay()
	{
		MessageCollectible.renderer.enabled = false;
		MessageRare.renderer.enabled = false;
		UnityRuntimeServices.Invoke(DisplayCollectibleMain.GetComponent("CollectibleDisplay"), "DisplayPlusPlus", new object[]{LevelCollectiblesEtatRare}, typeof(MonoBehaviour));
	}
	
	/// <summary>
	/// Uses the second entry of RenderToTextureMaterials on the render plane; DisplayEndMenu
	/// applies the same material again.
	/// </summary>
	public virtual void Start()
	{
		Reference.Find("Plane Render To Texture").renderer.material = RenderToTextureMaterials[1];
	}
	
	public virtual void DisplayEndMenu(object TargetLevel)
	{
		// Moves every end button's collider center to (666,666,666) and hides its renderer; when
		// EtapeLevelEnd is 2, Update puts the ToBeDisabledAtEnd colliders back at center zero and
		// shows their renderers.
		int index = 0;
		for(; index < BoutonEnd.Length; index++)
		{
			RuntimeServices.SetProperty(BoutonEnd[index].collider, "center", new Vector3(666f, 666f, 666f));
			BoutonEnd[index].renderer.enabled = false;
		}
		// Takes the first display whose parent MenuButton has Level equal to TargetLevel and
		// stores its LinkedLevelIndex in NextLevel. MaxLevelIndex only grows: with MaxLevelIndex
		// 5, a replay that gives NextLevel 3 leaves it at 5. With no match, NextLevel keeps its
		// old value.
		for(index = 0; index < DisplayNumberArray.Length; index++)
		{
			if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(DisplayNumberArray[index].transform.parent.gameObject.GetComponent("MenuButton"), "Level"), TargetLevel))
			{
				NextLevel = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(DisplayNumberArray[index].GetComponent("NumberDisplay"), "LinkedLevelIndex"));
				if(MaxLevelIndex < NextLevel)
				{
					MaxLevelIndex = NextLevel;
				}
				break;
			}
		}
		Reference.Find("Plane Render To Texture").renderer.material = RenderToTextureMaterials[1];
		// The "EndGame" target replaces any value found above with the fixed 17.
		if(RuntimeServices.EqualityOperator(TargetLevel, "EndGame"))
		{
			NextLevel = 17;
		}
		if(Reference.Find("FadeCam"))
		{
			Reference.Find("FadeCam").camera.depth = 23f;
		}
		if(Application.loadedLevel == 18)
		{
			EndGame = 1;
		}
		// Putting CurentRepop at this object's own position clears the checkpoint. LoadNextLevel,
		// TriggerTheLoad and UpdateRepop all read that equality as "no checkpoint reached".
		EtapeLevelEnd = 0;
		LevelEnd = true;
		CurentRepop = transform.position;
		CurrentIndex = 0;
		CurrentName = string.Empty;
		MessageCollectible.renderer.enabled = false;
		MessageRare.renderer.enabled = false;
		((MonoBehaviour) FonduAuNoir.GetComponent(typeof(MonoBehaviour))).StartCoroutine("FadeToMenu");
		// Saves after the checkpoint fields are reset, so the save holds the cleared checkpoint.
		SaveGame(CurrentSaveName);
	}
	
	public virtual void LoadNextLevel()
	{
		// Finds the button whose display is linked to NextLevel and loads its Level with a fade;
		// if no display matches, this loop loads nothing.
		for(int index = 0; index < DisplayNumberArray.Length; index++)
		{
			if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(DisplayNumberArray[index].GetComponent("NumberDisplay"), "LinkedLevelIndex"), NextLevel))
			{
				LoadLevelWithFade(UnityRuntimeServices.GetProperty(DisplayNumberArray[index].transform.parent.gameObject.GetComponent("MenuButton"), "Level"));
				break;
			}
		}
		// A zero NextRepop means nothing is pending; a nonzero one becomes CurentRepop and is
		// cleared so it is used only once.
		if(NextRepop != new Vector3(0f, 0f, 0f))
		{
			CurentRepop = NextRepop;
			NextRepop = new Vector3(0f, 0f, 0f);
		}
		// Only rounded x and y are compared, so z and small offsets are ignored: CurentRepop
		// (10.4, 3, 0) against a position of (10, 3, 5) counts as the same point.
		if(Mathf.RoundToInt(CurentRepop.x) != Mathf.RoundToInt(transform.position.x) || Mathf.RoundToInt(CurentRepop.y) != Mathf.RoundToInt(transform.position.y))
		{
			// A checkpoint away from this object's position marks a mid-level resume only when
			// leaving the Start scene. The early return keeps MidLevel at "Mid".
			if(Application.loadedLevelName == "Start")
			{
				WillGoRepop = true;
				MidLevel = "Mid";
				return;
			}
		}
		MidLevel = string.Empty;
	}
	
	public virtual void TriggerTheLoad()
	{
		// Collectibles are reset and GotPerso cleared before any load starts.
		ResetCollectible();
		GotPerso = false;
		// Reloading the current scene with a checkpoint stored loads "Void" and then LevelName,
		// sets GoRepop so Update respawns the player once loading ends, and reports
		// OnAvatarRespawn. Any other load reports a mid-level or fresh start, depending on
		// WillGoRepop.
		if(Application.loadedLevelName == LevelName && (Mathf.RoundToInt(CurentRepop.x) != Mathf.RoundToInt(transform.position.x) || Mathf.RoundToInt(CurentRepop.y) != Mathf.RoundToInt(transform.position.y)))
		{
			Application.LoadLevel("Void");
			Application.LoadLevel(LevelName);
			GoRepop = true;
			OBNORIOAchievements.instance.SendMessage("OnAvatarRespawn");
		}
		else
		{
			Application.LoadLevel(LevelName);
			if(WillGoRepop)
			{
				OBNORIOAchievements.instance.SendMessage("OnMidLevelReached");
			}
			else
			{
				OBNORIOAchievements.instance.SendMessage("OnLevelStarted");
			}
			CurrentLevelIndex = 0;
		}
		// A resume flagged by LoadNextLevel becomes GoRepop here and is used up.
		if(WillGoRepop)
		{
			GoRepop = true;
			WillGoRepop = false;
		}
	}
	
	public virtual void Update()
	{
		// The cursor shows only when it is not suppressed, the fade object is not on layer 16 and
		// no fade is running.
		CustomCursor.isCustomCursorVisible = StopCurseurDisplay == false && FonduAuNoir.layer != 16 && FadeManager.IsFading() == false;
		if(Time.timeScale == 0 || Application.loadedLevelName == "Start")
		{
			CustomCursor.customCursorState = "Default";
		}
		else
		{
			CustomCursor.customCursorState = "InGame";
		}
		CustomCursor.instance.enableLeftRight = Time.timeScale == 0 && CurrentPDV == 1;
		// BooleanSunShaft remembers the last applied state, so the SunShafts component is switched
		// only when the quality level crosses zero, not every frame.
		if(Application.loadedLevelName == "Level_12_Welnoto")
		{
			if(QualitySettings.currentLevel == 0 && BooleanSunShaft)
			{
				RuntimeServices.SetProperty(Reference.Find("Main Camera").GetComponent("SunShafts"), "enabled", false);
				BooleanSunShaft = false;
			}
			if(QualitySettings.currentLevel != 0 && BooleanSunShaft == false)
			{
				RuntimeServices.SetProperty(Reference.Find("Main Camera").GetComponent("SunShafts"), "enabled", true);
				BooleanSunShaft = true;
			}
		}
		// EnableCameraMode records which camera set is active. The depths checked here are written
		// further down in this same Update, so a pause or resume switches cameras one frame later.
		if(TargetCameraPDV != null && EnableCameraMode != 0 && TargetCameraPDV.camera.depth == 20)
		{
			EnableCameraMode = 0;
			TargetCameraPDV.camera.enabled = true;
			TargetCameraPDV2.camera.enabled = true;
			if(Reference.Find("RenderToTexture"))
			{
				Reference.Find("RenderToTexture").camera.enabled = true;
				Reference.Find("Sub Camera").camera.enabled = false;
				Reference.Find("Main Camera").camera.enabled = false;
			}
		}
		else if(TargetCameraPDV != null && EnableCameraMode != 1 && TargetCameraPDV.camera.depth == -20)
		{
			EnableCameraMode = 1;
			TargetCameraPDV.camera.enabled = false;
			TargetCameraPDV2.camera.enabled = false;
			if(Reference.Find("RenderToTexture"))
			{
				Reference.Find("RenderToTexture").camera.enabled = false;
				Reference.Find("Sub Camera").camera.enabled = true;
				Reference.Find("Main Camera").camera.enabled = true;
			}
		}
		DisplayFocusBouton();
		GestionMusique();
		GestionDeplacementPDV();
		// The first frame the input screen is fully opaque only arms BooleanGetInput.
		// NonEventGetInput runs from the second consecutive opaque frame on, and any lower alpha
		// disarms it.
		if(InputScreen.guiTexture.color.a == 1)
		{
			if(BooleanGetInput)
			{
				NonEventGetInput();
			}
			else
			{
				BooleanGetInput = true;
			}
		}
		else
		{
			BooleanGetInput = false;
		}
		if(Application.loadedLevelName == LevelName)
		{
			if(PointeurSurPerso != null)
			{
				// TimerRepop counts frames while the player is dead and time runs at scale 1. It
				// calls FadeOutOnDeath at 1 and acts at 50. At 50 the counter stops growing, so
				// this block repeats every frame until Dead turns false and resets it; the layer
				// check keeps FadeToRespawn from restarting.
				if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(PointeurSurPerso.GetComponent("PlayerController"), "Dead"), true))
				{
					if(TimerRepop == 1)
					{
						FadeOutOnDeath();
					}
					if(TimerRepop == 50)
					{
						if(FonduAuNoir.gameObject.layer != 16)
						{
							((MonoBehaviour) FonduAuNoir.GetComponent(typeof(MonoBehaviour))).StartCoroutine("FadeToRespawn");
						}
						LevelName = Application.loadedLevelName;
						if(Reference.Find("FadeCam"))
						{
							Reference.Find("FadeCam").camera.depth = 23f;
						}
						// Each child is coerced to Transform and moved to layer 16 along with the
						// fade object itself, which also hides the cursor through the check above.
						IEnumerator children = UnityRuntimeServices.GetEnumerator(FonduAuNoir.transform);
						while(children.MoveNext())
						{
							object current = children.Current;
							if(!(current is Transform))
							{
								current = RuntimeServices.Coerce(current, typeof(Transform));
							}
							Transform child = (Transform) current;
							child.gameObject.layer = 16;
							UnityRuntimeServices.Update(children, child);
						}
						FonduAuNoir.gameObject.layer = 16;
					}
					else if(Time.timeScale == 1)
					{
						TimerRepop++;
					}
				}
				else
				{
					TimerRepop = 0;
				}
				// Repop waits until no level is loading, since the player and camera it looks up
				// belong to the new scene; clearing GoRepop makes it run once.
				if(GoRepop && !Application.isLoadingLevel)
				{
					Repop();
					GoRepop = false;
				}
			}
		}
		// Escape and the start button share the same conditions for closing the menu: input screen
		// on layer 2, a save selected, fade target on layer 2, no level end and no pending
		// confirmation.
		if(Input.GetKeyDown(KeyCode.Escape) && InputScreen.gameObject.layer == 2 && CurrentSaveName != string.Empty && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(FonduAuNoir.GetComponent(typeof(MonoBehaviour)), "TargetFonduAuNoir"), "layer"), 2) && LevelEnd == false && CurrentConfirmation == string.Empty)
		{
			CloseMenu();
		}
		if(Input.GetKeyDown(InputStartButton) && InputScreen.gameObject.layer == 2 && CurrentSaveName != string.Empty && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(FonduAuNoir.GetComponent(typeof(MonoBehaviour)), "TargetFonduAuNoir"), "layer"), 2) && LevelEnd == false && CurrentConfirmation == string.Empty)
		{
			CloseMenu();
		}
		if(Input.GetKeyDown(KeyCode.Escape) && InputScreen.guiTexture.color.a == 1)
		{
			EndEvent();
		}
		// These depths drive the camera switch at the top of Update: 20/21 while paused. At
		// -20/-21 while running in the current level, the in-game renderers are hidden too.
		if(Time.timeScale == 0)
		{
			TargetCameraPDV.camera.depth = 20f;
			TargetCameraPDV2.camera.depth = 21f;
		}
		else if(Application.loadedLevelName == LevelName)
		{
			SetRendererState(false);
			TargetCameraPDV.camera.depth = -20f;
			TargetCameraPDV2.camera.depth = -21f;
		}
		if(EtapeLevelEnd == 2)
		{
			// Runs once per level end: it restores the end buttons, and moves the cursor to the
			// next-level button unless the mouse has moved. It shows the best count for this scene
			// index and reports the completion, collectible and rare totals. The increment past 2
			// stops it repeating.
			int index = 0;
			for(; index < ToBeDisabledAtEnd.Length; index++)
			{
				RuntimeServices.SetProperty(ToBeDisabledAtEnd[index].collider, "center", new Vector3(0f, 0f, 0f));
				ToBeDisabledAtEnd[index].renderer.enabled = true;
			}
			if(!CustomCursor.mouseHasMoved)
			{
				CustomCursor.MoveToWorldPosition(Reference.Find("3D- NEXT LVL").transform.position, Reference.Find("RenderMenu").camera);
			}
			UnityRuntimeServices.Invoke(DisplayNumberBest.GetComponent("NumberDisplay"), "Display", new object[]{LevelArray[Application.loadedLevel]}, typeof(MonoBehaviour));
			OBNORIOAchievements.instance.SendMessage("OnLevelCompleted");
			OBNORIOAchievements.instance.SendMessage("OnCountCollectible", (int) Somme(LevelArray));
			OBNORIOAchievements.instance.SendMessage("OnCountRare", NumRare());
			EtapeLevelEnd++;
		}
	}
	
	/// <summary>
	/// Counts entries equal to 0 across the arrays ReturnBinaryArray builds from each element of
	/// CollectiblesArray; an empty CollectiblesArray gives 0.
	/// </summary>
	public virtual int NumRare()
	{
		int count = 0;
		for(int i = 0; i < CollectiblesArray.Length; i++)
		{
			UnityScript.Lang.Array values = (UnityScript.Lang.Array) (System.Array) ReturnBinaryArray(CollectiblesArray[i]);
			for(int j = 0; j < values.length; j++)
			{
				if(RuntimeServices.EqualityOperator(values[j], 0))
				{
					count++;
				}
			}
		}
		return count;
	}
	
	/// <summary>
	/// Adds elements 1 through 12 of TargetArray, so index 0 and anything past 12 are left out and
	/// the array needs at least 13 entries. The sum uses run-time addition: twelve entries of 3
	/// give 36.
	/// </summary>
	public virtual float Somme(object TargetArray)
	{
		float total = 0;
		for(int i = 1; i < 13; i++)
		{
			total = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", total, RuntimeServices.GetSlice(TargetArray, string.Empty, new object[]{i})));
		}
		return total;
	}
	
	/// <summary>
	/// Toggles the pause view. At scale 1 it rotates the main camera 180° about y, shows the menu
	/// renderers and puts the viewpoint camera at PointsDeVue[0] facing TargetLookAt[0]. It resets
	/// both viewpoint indices, enables buttons, cursor and mouse colliders, and turns off cloth.
	/// Setting timeScale to 0 comes last. Any scale other than 0 or 1, such as 0.25 during
	/// TimeScaleFadeIn, does nothing.
	/// </summary>
	public virtual void CeQuiVienApreLes2Images()
	{
		if(Time.timeScale == 1)
		{
			if(Reference.Find("RenderToTexture"))
			{
				float rotationY = Reference.Find("Main Camera").transform.eulerAngles.y + 180;
				Vector3 angles = Reference.Find("Main Camera").transform.eulerAngles;
				angles.y = rotationY;
				Reference.Find("Main Camera").transform.eulerAngles = angles;
			}
			SetRendererState(true);
			TargetCameraPDV.transform.position = PointsDeVue[0].transform.position;
			TargetCameraPDV.transform.LookAt(TargetLookAt[0].transform.position);
			PreviousPDV = 0;
			CurrentPDV = 0;
			EnableButton();
			DisplayAll();
			SetCloth(false);
			CustomCursor.SetActive(true);
			MouseColliderManager.SetActive(true);
			Time.timeScale = 0;
		}
		else if(Time.timeScale == 0)
		{
			// On resume the player controller gets the current input and axis names, and
			// TimeScaleFadeIn is stopped before the scale is set, so it cannot change the restored
			// 1.
			if(PointeurSurPerso != null)
			{
				RuntimeServices.SetProperty(PointeurSurPerso.GetComponent("PlayerController"), "ArrayInputName", ArrayInputName);
				RuntimeServices.SetProperty(PointeurSurPerso.GetComponent("PlayerController"), "ArrayAxisName", ArrayAxisName);
			}
			StopCoroutine("TimeScaleFadeIn");
			Time.timeScale = 1;
			if(Reference.Find("RenderToTexture"))
			{
				// A second 180° turn, so a pause followed by a resume leaves the main camera
				// facing as before.
				float rotationY = Reference.Find("Main Camera").transform.eulerAngles.y + 180;
				Vector3 angles = Reference.Find("Main Camera").transform.eulerAngles;
				angles.y = rotationY;
				Reference.Find("Main Camera").transform.eulerAngles = angles;
			}
			SetRendererState(false);
			DisplayTextToUpdate();
			SetCloth(true);
		}
	}
	
	public virtual void CloseMenu()
	{
		// The menu toggles only when the player exists, no cutscene is running, the input screen
		// is not opaque and the scene is not Start. Both scale branches make the same call, so
		// only scales 0 and 1 reach it.
		if(PointeurSurPerso != null)
		{
			if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(PointeurSurPerso.GetComponent("PlayerController"), "Cutscenne"), false))
			{
				if(InputScreen.guiTexture.color.a != 1)
				{
					if(Application.loadedLevelName != "Start")
					{
						if(Time.timeScale == 1)
						{
							CeQuiVienApreLes2Images();
						}
						else
						{
							if(Time.timeScale == 0)
							{
								CeQuiVienApreLes2Images();
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Etat must be a boxed bool; only cloths whose enabled state differs are written. In Welnoto,
	/// enabling also turns on both directional lights and renders the viewpoint camera once.
	/// </summary>
	public virtual void SetCloth(object Etat)
	{
		InteractiveCloth[] cloths = UnityEngine.Object.FindObjectsOfType(typeof(InteractiveCloth)) as InteractiveCloth[];
		for(int i = 0; i < cloths.Length; i++)
		{
			if(RuntimeServices.EqualityOperator(cloths[i].enabled, Etat) == false)
			{
				cloths[i].enabled = RuntimeServices.UnboxBoolean(Etat);
			}
		}
		if(Application.loadedLevelName == "Level_12_Welnoto")
		{
			if(RuntimeServices.EqualityOperator(Etat, true))
			{
				Reference.Find("Directional light 01").light.enabled = true;
				Reference.Find("Directional light 02").light.enabled = true;
				TargetCameraPDV.camera.Render();
			}
			else
			{
				Reference.Find("Directional light 01").light.enabled = false;
				Reference.Find("Directional light 02").light.enabled = false;
			}
		}
	}
	
	public virtual IEnumerator FadeOutLV12()
	{
		GameObject TargetFadeLV12 = Reference.Find("FondNoir");
		// Raises FondNoir's alpha by 0.003 per 0.01-second wait until it reaches 0.5: from 0 that
		// is about 167 steps, roughly 1.7 s at scale 1.
		while(TargetFadeLV12.guiTexture.color.a < 0.5f)
		{
			yield return new WaitForSeconds(0.01f);
			float alpha = TargetFadeLV12.guiTexture.color.a + 0.003f;
			Color fadeColor = TargetFadeLV12.guiTexture.color;
			fadeColor.a = alpha;
			TargetFadeLV12.guiTexture.color = fadeColor;
		}
		if(Reference.Find("FadeCam"))
		{
			Reference.Find("FadeCam").camera.depth = -23f;
		}
		// Once the screen is half dark, FadeCam drops to depth -23, the fade object and its
		// children go back to layer 2, and the load starts.
		IEnumerator children = UnityRuntimeServices.GetEnumerator(FonduAuNoir.transform);
		while(children.MoveNext())
		{
			object current = children.Current;
			if(!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = (Transform) current;
			child.gameObject.layer = 2;
			UnityRuntimeServices.Update(children, child);
		}
		FonduAuNoir.gameObject.layer = 2;
		TriggerTheLoad();
	}
	
	public virtual IEnumerator FadeInLV12()
	{
		GameObject TargetFadeLV12 = Reference.Find("FondNoir");
		int TimerScale = 0;
		bool ControleDone = false;
		// Waits 50 ticks of 0.01 s before fading out. Control returns to the player once, on the
		// first step where alpha drops below 0.2, before the screen is fully clear.
		while(TimerScale < 50)
		{
			yield return new WaitForSeconds(0.01f);
			TimerScale++;
		}
		while(TargetFadeLV12.guiTexture.color.a > 0)
		{
			yield return new WaitForSeconds(0.01f);
			float alpha = TargetFadeLV12.guiTexture.color.a - 0.003f;
			Color fadeColor = TargetFadeLV12.guiTexture.color;
			fadeColor.a = alpha;
			TargetFadeLV12.guiTexture.color = fadeColor;
			if(TargetFadeLV12.guiTexture.color.a < 0.2f && ControleDone == false)
			{
				ControleDone = true;
				RuntimeServices.SetProperty(Reference.Find("Perso").GetComponent("PlayerController"), "Controlable", true);
			}
		}
		// After the fade, time ramps from 0.25 back to 1 with no pause, in steps of 0.008.
		StartCoroutine(TimeScaleFadeIn(0, 0.008f));
	}
	
	public virtual IEnumerator TimeScaleFadeIn(object PauseDuration, object Delta)
	{
		// Starts at a quarter speed, holds it while a level is loading, and waits PauseDuration
		// ticks. It then adds Delta per tick until the scale reaches 1: with Delta 0.008, 0.25
		// needs 94 steps. WaitForSeconds runs on scaled time, so early ticks last longer in real
		// time.
		Time.timeScale = 0.25f;
		while(Application.isLoadingLevel)
		{
			yield return new WaitForSeconds(0.01f);
		}
		int TimerScale = 0;
		while(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", TimerScale, PauseDuration)))
		{
			yield return new WaitForSeconds(0.01f);
			TimerScale++;
		}
		while(Time.timeScale < 1)
		{
			yield return new WaitForSeconds(0.01f);
			Time.timeScale = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", Time.timeScale, Delta));
		}
		Time.timeScale = 1;
	}
	
	public virtual void UpdateRepop(object Other)
	{
		// Other must carry a CheckPoint component. Nothing changes during a fade, without a
		// player, or while the player is dead.
		if(FadeManager.IsFading() == false)
		{
			if(Reference.Find("Perso") != null)
			{
				if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("Perso").GetComponent("PlayerController"), "Dead"), false))
				{
					if(CurentRepop != gameObject.transform.position)
					{
						// With a checkpoint already stored, a new one is taken only if EnabledBy ≤
						// CurrentIndex < Index and no respawn is pending, so progress only moves
						// forward. With CurrentIndex 2, a checkpoint with Index 3 and EnabledBy 2
						// is taken, while Index 2 or EnabledBy 3 is ignored.
						if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Other, "GetComponent", new object[]{"CheckPoint"}), "EnabledBy"), CurrentIndex)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", CurrentIndex, UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Other, "GetComponent", new object[]{"CheckPoint"}), "Index"))) && GoRepop == false && WillGoRepop == false)
						{
							CurrentIndex = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Other, "GetComponent", new object[]{"CheckPoint"}), "Index"));
							CurentRepop = (Vector3) UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(Other, "transform"), "position");
							object checkPointName = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(Other, "gameObject"), "name");
							if(!(checkPointName is string))
							{
								checkPointName = RuntimeServices.Coerce(checkPointName, typeof(string));
							}
							CurrentName = (string) checkPointName;
							UnityRuntimeServices.Invoke(RuntimeServices.Invoke(Other, "GetComponent", new object[]{"CheckPoint"}), "Activation", new object[0], typeof(MonoBehaviour));
							// A checkpoint with a LinkedLight marks a mid-level position and saves
							// at once; others clear MidLevel.
							if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Other, "GetComponent", new object[]{"CheckPoint"}), "LinkedLight"), null) == false)
							{
								MidLevel = "Mid";
								SaveGame(CurrentSaveName);
							}
							else
							{
								MidLevel = string.Empty;
							}
						}
					}
					else
					{
						// With no checkpoint stored yet, any checkpoint is accepted without the
						// index checks, as long as no respawn is pending.
						if(GoRepop == false && WillGoRepop == false)
						{
							CurrentIndex = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Other, "GetComponent", new object[]{"CheckPoint"}), "Index"));
							CurentRepop = (Vector3) UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(Other, "transform"), "position");
							object checkPointName = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(Other, "gameObject"), "name");
							if(!(checkPointName is string))
							{
								checkPointName = RuntimeServices.Coerce(checkPointName, typeof(string));
							}
							CurrentName = (string) checkPointName;
							UnityRuntimeServices.Invoke(RuntimeServices.Invoke(Other, "GetComponent", new object[]{"CheckPoint"}), "Activation", new object[0], typeof(MonoBehaviour));
							if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Other, "GetComponent", new object[]{"CheckPoint"}), "LinkedLight"), null) == false)
							{
								MidLevel = "Mid";
								SaveGame(CurrentSaveName);
							}
							else
							{
								MidLevel = string.Empty;
							}
						}
					}
					// Collectibles are saved on every call while the player has been picked up and
					// no respawn is pending, even when the checkpoint itself was rejected.
					if(GoRepop == false)
					{
						if(WillGoRepop == false)
						{
							if(RuntimeServices.EqualityOperator(GotPerso, true))
							{
								SaveCollectible();
							}
						}
					}
				}
			}
		}
	}
	
	public virtual void Repop()
	{
		// Puts the player at CurentRepop's x and y with z forced to 0 and clears Dead. The camera
		// takes the player's x and a y 2 higher and keeps its own z: a player at (12, 4) gives a
		// camera at (12, 6).
		PointeurSurPerso = Reference.Find("Perso");
		Vector3 persoPosition = PointeurSurPerso.transform.position;
		persoPosition.x = CurentRepop.x;
		PointeurSurPerso.transform.position = persoPosition;
		persoPosition = PointeurSurPerso.transform.position;
		persoPosition.y = CurentRepop.y;
		PointeurSurPerso.transform.position = persoPosition;
		persoPosition = PointeurSurPerso.transform.position;
		persoPosition.z = 0;
		PointeurSurPerso.transform.position = persoPosition;
		RuntimeServices.SetProperty(PointeurSurPerso.GetComponent("PlayerController"), "Dead", false);
		PointeurSurCamera = Reference.Find("CAMERA");
		Vector3 cameraPosition = PointeurSurCamera.transform.position;
		cameraPosition.x = PointeurSurPerso.transform.position.x;
		PointeurSurCamera.transform.position = cameraPosition;
		float cameraY = PointeurSurPerso.transform.position.y + 2;
		cameraPosition = PointeurSurCamera.transform.position;
		cameraPosition.y = cameraY;
		PointeurSurCamera.transform.position = cameraPosition;
		// An empty CurrentName means no checkpoint to reactivate; otherwise the checkpoint is
		// looked up again by its object name in the loaded scene.
		if(CurrentName != string.Empty)
		{
			UnityRuntimeServices.Invoke(Reference.Find(CurrentName).GetComponent("CheckPoint"), "Activation", new object[0], typeof(MonoBehaviour));
		}
		UpdateCollectible();
		StartCoroutine("EffectOnDeathFadeOut");
		// In Bralalia the player's mesh gets its original texture back, and the property chain is
		// written back through PropagateValueTypeChanges.
		if(Application.loadedLevelName == "Level_01_Bralalia")
		{
			object originalTexture = UnityRuntimeServices.GetProperty(PointeurSurPerso.GetComponent("PlayerController"), "TextureOriginale");
			Component persoComponent = PointeurSurPerso.GetComponent("PlayerController");
			object targetMesh = UnityRuntimeServices.GetProperty(persoComponent, "TargetMesh");
			object meshRenderer = UnityRuntimeServices.GetProperty(targetMesh, "renderer");
			object meshMaterial = UnityRuntimeServices.GetProperty(meshRenderer, "material");
			RuntimeServices.SetProperty(meshMaterial, "mainTexture", originalTexture);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(meshRenderer, "material", meshMaterial), new UnityRuntimeServices.MemberValueTypeChange(targetMesh, "renderer", meshRenderer), new UnityRuntimeServices.MemberValueTypeChange(persoComponent, "TargetMesh", targetMesh)});
		}
	}
}
