using UnityEngine;
using System.Collections;
using System.IO;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class Gestion : MonoBehaviour
{
    /// <summary>
    /// Color is a struct, so the colour is copied, its alpha changed, and the copy written back;
    /// assigning to guiTexture.color.a directly would not compile. Alpha 0 hides the element and 1
    /// shows it fully.
    /// </summary>
    private static void SetGuiAlpha(GameObject target, float alpha)
    {
        Color color = target.guiTexture.color;
        color.a = alpha;
        target.guiTexture.color = color;
    }

    /// <summary>
    /// Undoes a pending resolution change. The countdown started by ConfirmResolution is stopped
    /// first, so it no longer runs once the user has chosen.
    /// </summary>
    public virtual void ResolutionRevertMethod() 
    {
        StopCoroutine("CountDownReso");
        GoRevertResolution();

        // Each dialog element is hidden and moved to layer 2, Unity's built-in Ignore Raycast
        // layer, so invisible buttons stop receiving mouse picks. ConfirmResolution reverses both
        // steps with alpha 1 and layer 16.
        SetGuiAlpha(InputBackground, 0);
        InputBackground.gameObject.layer = 2;
        SetGuiAlpha(ResolutionConfirmScreen, 0);
        ResolutionConfirmScreen.gameObject.layer = 2;
        SetGuiAlpha(ResolutionRevert, 0);
        ResolutionRevert.gameObject.layer = 2;
        SetGuiAlpha(ResolutionKeep, 0);
        ResolutionKeep.gameObject.layer = 2;
        SetGuiAlpha(ResolutionTimer, 0);
        ResolutionTimer.gameObject.layer = 2;

        // The Rollover flag is read and written by reflection because MenuButton2 is looked up by
        // name. A button still marked as rolled over gets its ExitMethod called and the flag
        // cleared, so it does not carry a highlighted state into the next time the dialog is
        // shown.
        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(ResolutionKeep.GetComponent("MenuButton2"), "Rollover"), true))
        {
            UnityRuntimeServices.Invoke(ResolutionKeep.GetComponent("MenuButton2"), "ExitMethod", new object[0], typeof(MonoBehaviour));
            RuntimeServices.SetProperty(ResolutionKeep.GetComponent("MenuButton2"), "Rollover", false);
        }
        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(ResolutionRevert.GetComponent("MenuButton2"), "Rollover"), true))
        {
            UnityRuntimeServices.Invoke(ResolutionRevert.GetComponent("MenuButton2"), "ExitMethod", new object[0], typeof(MonoBehaviour));
            RuntimeServices.SetProperty(ResolutionRevert.GetComponent("MenuButton2"), "Rollover", false);
        }

        // Clearing the key tells later dispatch, such as Yes(), that no dialog is pending.
        CurrentConfirmation = string.Empty;

        // The fade camera's depth goes back to -23, below the value 23 that the show paths give
        // it, and the KillCollider's center is restored to the value that ConfirmResolution and
        // ConfirmLevel replace with the origin.
        if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = -23;
        RuntimeServices.SetProperty(KillCollider.collider, "center", new Vector3(666, 666, 666));
    }

    /// <summary>
    /// Accepts the new resolution. It hides the same five elements as the revert path but, unlike
    /// it, leaves the MenuButton2 rollover flags untouched.
    /// </summary>
    public virtual void ResolutionKeepChangeMethod() 
    {
        SetGuiAlpha(InputBackground, 0);
        InputBackground.gameObject.layer = 2;
        SetGuiAlpha(ResolutionConfirmScreen, 0);
        ResolutionConfirmScreen.gameObject.layer = 2;
        SetGuiAlpha(ResolutionRevert, 0);
        ResolutionRevert.gameObject.layer = 2;
        SetGuiAlpha(ResolutionKeep, 0);
        ResolutionKeep.gameObject.layer = 2;
        SetGuiAlpha(ResolutionTimer, 0);
        ResolutionTimer.gameObject.layer = 2;

        if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = -23;
        RuntimeServices.SetProperty(KillCollider.collider, "center", new Vector3(666, 666, 666));

        CurrentConfirmation = string.Empty;

        // The countdown is stopped before DelayedSave starts, so the timer from ConfirmResolution
        // is no longer running when the choice is saved.
        StopCoroutine("CountDownReso");

        StartCoroutine(DelayedSave());
    }

    /// <summary>
    /// Opens the keep-or-revert dialog. The KillCollider is centred at the origin and the fade
    /// camera raised to depth 23; both dismiss paths undo these two steps.
    /// </summary>
    public virtual void ConfirmResolution()
    {
        RuntimeServices.SetProperty(KillCollider.collider, "center", new Vector3(0, 0, 0));
        if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = 23;

        SetGuiAlpha(InputBackground, 1);
        InputBackground.gameObject.layer = 16;
        SetGuiAlpha(ResolutionConfirmScreen, 1);
        ResolutionConfirmScreen.gameObject.layer = 16;
        SetGuiAlpha(ResolutionRevert, 1);
        ResolutionRevert.gameObject.layer = 16;
        SetGuiAlpha(ResolutionKeep, 1);
        ResolutionKeep.gameObject.layer = 16;
        SetGuiAlpha(ResolutionTimer, 1);
        ResolutionTimer.gameObject.layer = 16;

        CurrentConfirmation = "Reso";

        // StopCoroutine by name stops every coroutine started under that name on this behaviour.
        // Calling ConfirmResolution twice therefore leaves one countdown, freshly started with 11
        // as its argument, instead of two running in parallel.
        StopCoroutine("CountDownReso");
        StartCoroutine("CountDownReso", 11);
    }

    /// <summary>
    /// Returns to the title by playing the camera clip backwards, waiting on the fade object, and
    /// then loading the "Reset" scene. The time scale is forced to 1 first, because scaled-time
    /// animation and waits would stall if the game were paused at 0.
    /// </summary>
    public virtual IEnumerator ResetMenu()
    {
     	LevelName = string.Empty;
        GameObject Fondu = Reference.Find("FonduAuNoir");
       
        Time.timeScale = 1;

        Fondu.gameObject.layer = 16;
        
        ClicEnabled = false;
        
        if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = 23;
        
        GameObject PointeurSurAnimeCameraMenu = Reference.Find("Conteneur Camera Pour Anime");

        // If the clip is stopped, or its time is negative or NaN, it is restarted from its end
        // with speed -1, so it runs from length back toward 0. If it is already playing forward,
        // only the speed is flipped, and it reverses from wherever it currently is without
        // jumping.
        if (!PointeurSurAnimeCameraMenu.animation.IsPlaying("EffetCameraMenu") || !(PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time >= 0 ) )
        {
            PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = -1;
            PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time = PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].length;
            PointeurSurAnimeCameraMenu.animation.Play("EffetCameraMenu");
        }
		else
		{
			PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = -1;
		}
		
		// Execution resumes only after the object returned by FadeManager.WaitForFadeIn completes,
		// so LoadLevel runs after the fade rather than in the same frame.
		yield return FadeManager.WaitForFadeIn(Fondu, 3);
		
        Application.LoadLevel("Reset");
        yield break;
    }
	
	/// <summary>
	/// Starting by name, rather than with the enumerator, lets the coroutine be stopped later with
	/// StopCoroutine("FromReset"). The clip name arrives as an object and is coerced to a string
	/// inside.
	/// </summary>
	public virtual void InitFromReset(object AnimationName)
	{
		StartCoroutine("FromReset", AnimationName);
	}

    /// <summary>
    /// Plays the named clip on "Conteneur Anime" in reverse. During playback the cursor and mouse
    /// collider manager are disabled and clicks are refused; once playback ends, it restores the
    /// main-menu hit areas.
    /// </summary>
    public virtual IEnumerator FromReset(object AnimationName)
    {
        string ClipName = (string)RuntimeServices.Coerce(AnimationName, typeof(string));

        GameObject PointeurSurAnimeCameraMenu = Reference.Find("Conteneur Camera Pour Anime");

        GameObject Fondu = Reference.Find("FadeCam");
        GameObject TargetCamera = Reference.Find("Conteneur Anime");

		CustomCursor.SetActive(false);
        MouseColliderManager.SetActive(false);

        Fondu.gameObject.layer = 16;

        ClicEnabled = false;

        if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = 23;        
               
        if (!TargetCamera.animation.IsPlaying(ClipName) || !( TargetCamera.animation[ClipName].time >= 0) )
        {
			TargetCamera.animation[ClipName].speed = -1;
			TargetCamera.animation[ClipName].time = TargetCamera.animation[ClipName].length;
			TargetCamera.animation.Play(ClipName);
        }
        else
        {
        	TargetCamera.animation[ClipName].speed = -1;
        }

        while (TargetCamera.animation[ClipName].time > 0) yield return null;
        


        ClicEnabled = true;
        if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = -23;

        Fondu.gameObject.layer = 2;
        FonduUncanny.layer = 2;

        // Each slot gets a forced mouse-exit, so no slot stays highlighted from before the
        // animation.
        UnityRuntimeServices.Invoke(Reference.Find("Slot01").GetComponent("RolloverMainMenu"), "TriggerMouseExit", new object[0], typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(Reference.Find("Slot02").GetComponent("RolloverMainMenu"), "TriggerMouseExit", new object[0], typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(Reference.Find("Slot03").GetComponent("RolloverMainMenu"), "TriggerMouseExit", new object[0], typeof(MonoBehaviour));


        // Slot colliders are centred at (0,0,-5) while the other menu colliders use the origin. A
        // trash collider is re-centred only when its renderer is visible, so a slot with no
        // visible trash icon keeps its collider where it was.
        RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3(0, 0, -5));
        RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3(0, 0, -5));
        RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3(0, 0, -5));

        if (Reference.Find("Poubelle01").renderer.enabled) 
            RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3(0, 0, 0));

        if (Reference.Find("Poubelle02").renderer.enabled)
            RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3(0, 0, 0));

        if (Reference.Find("Poubelle03").renderer.enabled)
            RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3(0, 0, 0));

        RuntimeServices.SetProperty(Reference.Find("Quit").collider, "center", new Vector3(0, 0, 0));
        RuntimeServices.SetProperty(Reference.Find("Credits").collider, "center", new Vector3(0, 0, 0));
		
        CustomCursor.SetActive(true);
        MouseColliderManager.SetActive(true);
	}
	
	
	/// <summary>
	/// Finds the first display whose NumberDisplay.LinkedLevelIndex equals NextLevel and hands its
	/// parent MenuButton's Level to ConfirmLevel. If no display matches, nothing happens.
	/// </summary>
	public virtual void ExeptionRetryStart()
	{
		for (int i = 0; i < DisplayNumberArray.Length; i++)
		{
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(DisplayNumberArray[i].GetComponent("NumberDisplay"), "LinkedLevelIndex"), NextLevel))
			{
				ConfirmLevel(UnityRuntimeServices.GetProperty(DisplayNumberArray[i].transform.parent.gameObject.GetComponent("MenuButton"), "Level"));
				break;
			}
		}
	}
		
	/// <summary>
	/// Runs the action stored in CurrentConfirmation. The names "Title", "Quit" and "Slot01" to
	/// "Slot03" are checked before the fallback, so any other value is treated as a level name. The
	/// fade camera and KillCollider are reset first for every branch.
	/// </summary>
	public virtual void Yes()
	{
		if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = -23;
		RuntimeServices.SetProperty(KillCollider.collider, "center", new Vector3(666, 666, 666));
		
		if (CurrentConfirmation == "Title")
		{
            CustomCursor.SetActive(false);
            MouseColliderManager.SetActive(false);

            // Outside the "Start" scene the whole menu is reloaded through ResetMenu. Inside it,
            // the reverse animation is triggered on the slot object named by CurrentSaveName.
            if (Application.loadedLevelName != "Start") StartCoroutine(ResetMenu());
			else UnityRuntimeServices.Invoke(Reference.Find(CurrentSaveName).GetComponent("RolloverMainMenu"), "IntitReverseAnime", new object[0], typeof(MonoBehaviour));
		}
		else if (CurrentConfirmation == "Quit")
		{
			Application.Quit();
		}
		else if (CurrentConfirmation == "Slot01" || CurrentConfirmation == "Slot02" || CurrentConfirmation == "Slot03")
		{
			// Erasing a slot deletes its main file, its keys file, and the collectible-state
			// files. Paths use a backslash separator under Application.dataPath, and each file is
			// deleted only if it exists, so a partly erased slot does not throw.
			string filePath = Application.dataPath + "\\" + CurrentConfirmation + ".data";	
			
			if ( System.IO.File.Exists(filePath) ) System.IO.File.Delete(filePath);
			
			filePath = Application.dataPath + "\\" + CurrentConfirmation + "_Keys.data";	
			
			if ( System.IO.File.Exists(filePath) ) System.IO.File.Delete(filePath);
			
			// Twenty indices times two kinds times two files gives 80 candidate paths; for example
			// i = 3, kind "_Rares_" and slot "Slot02" yields
			// EtatCollectibleSlot02_3_Rares_Mid.data and EtatCollectibleSlot02_3_Rares_.data.
			for ( int i = 0; i < 20; i++ )
			foreach ( string kind in new string[] { "_Communs_", "_Rares_" } )
			{
				filePath = Application.dataPath + "\\EtatCollectible" + CurrentConfirmation + "_" + i + kind + "Mid.data";	
				if ( System.IO.File.Exists(filePath) ) System.IO.File.Delete(filePath);
				
				filePath = Application.dataPath + "\\EtatCollectible" + CurrentConfirmation + "_" + i + kind + ".data";	
				if ( System.IO.File.Exists(filePath) ) System.IO.File.Delete(filePath);
			}
		
			// BackToDefault is called on the first MonoBehaviour found on "THE TITLE", with the
			// slot name as its only argument.
			UnityRuntimeServices.Invoke(Reference.Find("THE TITLE").GetComponent( typeof(MonoBehaviour) ), "BackToDefault", new object[] { CurrentConfirmation }, typeof(MonoBehaviour));
			
			RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3(0, 0, -5));
			RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3(0, 0, -5));
			RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3(0, 0, -5));
			
			if (Reference.Find("Poubelle01").renderer.enabled) 
            RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3(0, 0, 0));

			if (Reference.Find("Poubelle02").renderer.enabled)
            RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3(0, 0, 0));

			if (Reference.Find("Poubelle03").renderer.enabled)
            RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3(0, 0, 0));

			RuntimeServices.SetProperty(Reference.Find("Quit").collider, "center", new Vector3(0, 0, 0));
			RuntimeServices.SetProperty(Reference.Find("Credits").collider, "center", new Vector3(0, 0, 0));
		}
		else
		{
            LoadLevelWithFade(CurrentConfirmation);

            // Confirming the level already loaded resets its collectible states: a new 200-entry
            // array is filled with 1 and passed through SaveCommuns.
            if (CurrentConfirmation == Application.loadedLevelName)
            {
                LevelCollectiblesEtat = new UnityScript.Lang.Array(200);

                for (int j = 0; j < LevelCollectiblesEtat.length; j++)
                    LevelCollectiblesEtat[j] = 1;

                SaveCommuns();
            }
			
    		// All level markers are hidden, then the one for the button whose Level equals
    		// LevelName is shown. MenuButton.Index is 1-based, so Index 3 lights
    		// DisplayCurrentLevel[2].
    		for (int i = 0; i < DisplayCurrentLevel.Length; i++)
    			DisplayCurrentLevel[i].renderer.enabled = false;
    
    		for (int i = 0; i < DisplayNumberArray.Length; i++)
    		{
    			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(DisplayNumberArray[i].transform.parent.gameObject.GetComponent("MenuButton"), "Level"), LevelName))
    			{
    				DisplayCurrentLevel[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(DisplayNumberArray[i].transform.parent.gameObject.GetComponent("MenuButton"), "Index")) - 1].renderer.enabled = true;
    				break;
    			}
    		}
		}
		

        // The confirm dialog is hidden after every branch, including Quit, and the key is cleared
        // last so that each branch above can still read it.
        SetGuiAlpha(InputBackground, 0);
        InputBackground.gameObject.layer = 2;
        SetGuiAlpha(ConfirmScreen, 0);
        ConfirmScreen.gameObject.layer = 2;
        SetGuiAlpha(ConfirmYes, 0);
        ConfirmYes.gameObject.layer = 2;
        SetGuiAlpha(ConfirmNo, 0);
        ConfirmNo.gameObject.layer = 2;
				
		
		CurrentConfirmation = string.Empty;
	}
		
	public virtual void No()
	{
		SetGuiAlpha(InputBackground, 0);
        InputBackground.gameObject.layer = 2;
        SetGuiAlpha(ConfirmScreen, 0);
        ConfirmScreen.gameObject.layer = 2;
        SetGuiAlpha(ConfirmYes, 0);
        ConfirmYes.gameObject.layer = 2;
        SetGuiAlpha(ConfirmNo, 0);
        ConfirmNo.gameObject.layer = 2;
		
		if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = -23;
		RuntimeServices.SetProperty(KillCollider.collider, "center", new Vector3(666, 666, 666));
		
		// The menu colliders are restored only when a "Slot01" object is found. In scenes without
		// it, the dialog is just hidden.
		if (Reference.Find("Slot01"))
		{
			RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3(0, 0, -5));
			RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3(0, 0, -5));
			RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3(0, 0, -5));
			
			if (Reference.Find("Poubelle01").renderer.enabled) 
            RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3(0, 0, 0));

			if (Reference.Find("Poubelle02").renderer.enabled)
            RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3(0, 0, 0));

			if (Reference.Find("Poubelle03").renderer.enabled)
            RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3(0, 0, 0));

			RuntimeServices.SetProperty(Reference.Find("Quit").collider, "center", new Vector3(0, 0, 0));
			RuntimeServices.SetProperty(Reference.Find("Credits").collider, "center", new Vector3(0, 0, 0));
		}
		
		CurrentConfirmation = string.Empty;
	}

    /// <summary>
    /// Asks before leaving a level that is in progress. Outside "Start" and before LevelEnd, the
    /// target is stored in CurrentConfirmation for Yes() to load later. Otherwise the level is
    /// loaded at once, and the markers are updated from TargetLevel itself rather than from
    /// LevelName.
    /// </summary>
    public virtual void ConfirmLevel(object TargetLevel)
    {
        if (Application.loadedLevelName != "Start" && !LevelEnd)
        {
            // ConfirmScreen is shared with ConfirmQuit, so its texture is swapped to match the
            // question being asked.
            ConfirmScreen.guiTexture.texture = TextureLevelConfirm;

            if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = 23;

            RuntimeServices.SetProperty(KillCollider.collider, "center", new Vector3(0, 0, 0));

            SetGuiAlpha(InputBackground, 1);
            InputBackground.gameObject.layer = 16;
            SetGuiAlpha(ConfirmScreen, 1);
            ConfirmScreen.gameObject.layer = 16;
            SetGuiAlpha(ConfirmYes, 1);
            ConfirmYes.gameObject.layer = 16;
            SetGuiAlpha(ConfirmNo, 1);
            ConfirmNo.gameObject.layer = 16;

            CurrentConfirmation = (string)RuntimeServices.Coerce(TargetLevel, typeof(string));
        }
        else
        {
            LoadLevelWithFade(TargetLevel);

            for (int i = 0; i < DisplayCurrentLevel.Length; i++)
                DisplayCurrentLevel[i].renderer.enabled = false;

            for (int i = 0; i < DisplayNumberArray.Length; i++)
            {
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(DisplayNumberArray[i].transform.parent.gameObject.GetComponent("MenuButton"), "Level"), TargetLevel))
                {
                    DisplayCurrentLevel[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(DisplayNumberArray[i].transform.parent.gameObject.GetComponent("MenuButton"), "Index")) - 1].renderer.enabled = true;
                    break;
                }
            }
        }
    }
	
	/// <summary>
	/// Shows the shared confirm dialog with the quit texture. Unlike ConfirmLevel it does not move
	/// the KillCollider, and the stored "Quit" key makes Yes() call Application.Quit.
	/// </summary>
	public virtual void ConfirmQuit()
	{
		ConfirmScreen.guiTexture.texture = TextureQuitConfirm;
		
		if (Reference.Find("FadeCam")) Reference.Find("FadeCam").camera.depth = 23;
		
		SetGuiAlpha(InputBackground, 1);
        InputBackground.gameObject.layer = 16;
        SetGuiAlpha(ConfirmScreen, 1);
        ConfirmScreen.gameObject.layer = 16;
        SetGuiAlpha(ConfirmYes, 1);
        ConfirmYes.gameObject.layer = 16;
        SetGuiAlpha(ConfirmNo, 1);
        ConfirmNo.gameObject.layer = 16;
		
		CurrentConfirmation = "Quit";
	}
}
