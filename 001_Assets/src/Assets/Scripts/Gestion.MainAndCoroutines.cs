/*
 * Sets up objects that persist across scene loads and runs the timed coroutines for fades,
 * level-end sequences and resolution changes. Awake calls Main, which keeps the menu, audio,
 * resolution and confirm objects alive across loads, hides the three confirm textures, places
 * TargetCameraPDV at the first viewpoint and resets LevelCollectiblesEtat. The coroutines share
 * class state such as EtapeLevelEnd, CurrentPDV and TargetCameraPDV. Several of them end by
 * calling ResizeGui, ResolutionRevertMethod, TriggerTheLoad or TimeScaleFadeIn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public partial class Gestion : MonoBehaviour
{
	public virtual void Awake (){
		Main();
	}

	public virtual void  Main (){
		CurentRepop = gameObject.transform.position;
		for (int inter = 0; inter < ComponentMenu.Length; inter++)
			DontDestroyOnLoad(ComponentMenu[inter]);
		Time.timeScale = 1;
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(InputScreen.gameObject);
		DontDestroyOnLoad(FonduAuNoir.gameObject);
		DontDestroyOnLoad(InputBackground.gameObject);
		TargetCameraPDV.camera.depth = -20;
		TargetCameraPDV2.camera.depth = -21;
		ResizeGui();
		DontDestroyOnLoad(AudioSourceSwitch01);
		DontDestroyOnLoad(AudioSourceSwitch02);
		DontDestroyOnLoad(Reference.Find("AudioSource RollOver"));
		DontDestroyOnLoad(Reference.Find("AudioSource Clic"));
		EnableButton();
		TargetCameraPDV.transform.position = PointsDeVue[0].transform.position;
		TargetCameraPDV.transform.LookAt(TargetLookAt[0].transform.position);
		DontDestroyOnLoad(ResolutionConfirmScreen.gameObject);
		DontDestroyOnLoad(ResolutionRevert.gameObject);
		DontDestroyOnLoad(ResolutionKeep.gameObject);
		DontDestroyOnLoad(ResolutionTimer.gameObject);
		float AlphaSC;
		AlphaSC = 0;
		// Zero alpha hides ConfirmScreen, ConfirmYes and ConfirmNo, and layer 2 is Unity's Ignore
		// Raycast layer, so the hidden pieces stop catching raycasts.
		Color CopyCSC = ConfirmScreen.guiTexture.color;
		CopyCSC.a = AlphaSC;
		ConfirmScreen.guiTexture.color = CopyCSC;
		ConfirmScreen.gameObject.layer = 2;
		float AlphaSCYes;
		AlphaSCYes = 0;
		Color CopyCSCY = ConfirmYes.guiTexture.color;
		CopyCSCY.a = AlphaSCYes;
		ConfirmYes.guiTexture.color = CopyCSCY;
		ConfirmYes.gameObject.layer = 2;
		float AlphaSCNo;
		AlphaSCNo = 0;
		Color CopyCSCN = ConfirmNo.guiTexture.color;
		CopyCSCN.a = AlphaSCNo;
		ConfirmNo.guiTexture.color = CopyCSCN;
		ConfirmNo.gameObject.layer = 2;
		DontDestroyOnLoad(ConfirmScreen.gameObject);
		DontDestroyOnLoad(ConfirmYes.gameObject);
		DontDestroyOnLoad(ConfirmNo.gameObject);
		ArrayTextToUpdate = new GameObject[]{
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject, 
			gameObject};
		DontDestroyOnLoad(TargetTextureOpenMenu);
		for (int inter = 0; inter < LevelCollectiblesEtat.length; inter++)
			LevelCollectiblesEtat[inter] = 1;
	}
	
	/// <summary>
	/// Counts TempsMax seconds down by RealTime.deltaTime, one step per frame, and shows a texture
	/// from ChifresReso for the time left, then reverts the resolution. Values at or above the last
	/// index show the last texture, and lower values use the floor: with 6 textures and TempsMax
	/// 10, 7.4 shows index 5 and 3.7 shows index 3.
	/// </summary>
	public virtual IEnumerator ResolutionCountDown (object TempsMax){
		float TimeTotal;
		TimeTotal = System.Convert.ToSingle(TempsMax);
		while(TimeTotal > 0)
		{
			yield return null;
			TimeTotal -= RealTime.deltaTime;
			if (TimeTotal >= 0)
			{
				if(TimeTotal >= ChifresReso.Length - 1)
				{
					ResolutionTimer.guiTexture.texture = ChifresReso[ChifresReso.Length - 1];
				}
				else
				{
					ResolutionTimer.guiTexture.texture = ChifresReso[(Mathf.FloorToInt(TimeTotal))];
				}
			}
			else
			{
				// A negative remainder shows the first texture, which avoids a negative index from
				// FloorToInt.
				ResolutionTimer.guiTexture.texture = ChifresReso[0];
			}
		}
		yield return null;
		ResolutionRevertMethod();
	}
	
	/// <summary>
	/// Waits 13 frames, shows MessageCollectible if NewHighScore is set, waits 13 more, advances
	/// EtapeLevelEnd by one, then reveals every BoutonEnd button.
	/// </summary>
	public virtual IEnumerator NewHighScoreSequence (){
		for (int frame = 0; frame < 13; frame++)
			yield return null;
		if(NewHighScore == true)
		{
			MessageCollectible.renderer.enabled = true;
		}
		for (int frame = 0; frame < 13; frame++)
			yield return null;
		EtapeLevelEnd = EtapeLevelEnd + 1;
		for (int inter = 0; inter < BoutonEnd.Length; inter++)
		{
			object AssociatedPDV = UnityScript.Lang.UnityRuntimeServices.GetProperty(BoutonEnd[inter].GetComponent(typeof(MonoBehaviour)), "AssociatedPDV");
			// Only the button whose script's AssociatedPDV equals CurrentPDV has its collider
			// centered at the origin, and the two values are compared through late-bound runtime
			// equality.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(AssociatedPDV, CurrentPDV))
			{
				Boo.Lang.Runtime.RuntimeServices.SetProperty(BoutonEnd[inter].collider, "center", new Vector3(0,0,0));
			}
			BoutonEnd[inter].renderer.enabled = true;
		}
		// On this level the next-level button is hidden and its collider center is moved to 666 on
		// each axis, far from its object.
		if(Application.loadedLevelName == "Level_12_FIN_Welnoto")
		{
			Reference.Find("3D- NEXT LVL").renderer.enabled = false;
			Boo.Lang.Runtime.RuntimeServices.SetProperty(Reference.Find("3D- NEXT LVL").collider, "center", new Vector3(666,666,666));
		}
	}
	
	public virtual IEnumerator AllTheRareSequence (){
		for (int frame = 0; frame < 13; frame++)
			yield return null;
		if(AllTheRare == true)
		{
			MessageRare.renderer.enabled = true;
		}
		for (int frame = 0; frame < 13; frame++)
			yield return null;
		UnityScript.Lang.UnityRuntimeServices.Invoke(DisplayNumberMain.GetComponent("NumberDisplay"), "DisplayPlusPlus", new object[]{ GetCollectibleCount() }, typeof(MonoBehaviour));
		EtapeLevelEnd = EtapeLevelEnd + 1;
	}
	
	public virtual IEnumerator FadeOut (){
		GameObject tmpFondNoir;
		tmpFondNoir = Reference.Find("FondNoir");
		// Raises FondNoir's alpha by 0.003 about every 0.01 seconds until it reaches 0.5. From
		// zero that takes 167 steps, roughly 1.7 seconds, or longer at low frame rates.
		while( tmpFondNoir.guiTexture.color.a < 0.5f )
		{
			yield return new WaitForSeconds (0.01f);
			float tmpFondNoirAlpha;
			tmpFondNoirAlpha = tmpFondNoir.guiTexture.color.a + 0.003f;
			Color copytmpFondNoir = tmpFondNoir.guiTexture.color;
			copytmpFondNoir.a = tmpFondNoirAlpha;
			tmpFondNoir.guiTexture.color = copytmpFondNoir;
		}
		if(Reference.Find("FadeCam"))
		{
			Reference.Find("FadeCam").camera.depth = -23;
		}
		foreach (Transform tmp in FonduAuNoir.transform)
		{
			tmp.gameObject.layer = 2;
		}
		FonduAuNoir.gameObject.layer = 2;
		TriggerTheLoad();
	}
	
	public virtual IEnumerator FadeIn (){
		GameObject tmpFondNoir;
		tmpFondNoir = Reference.Find("FondNoir");
		int FrameCounter;
		FrameCounter = 0;
		bool OnOff;
		OnOff = false;
		// Holds the black overlay for 50 waits of 0.01 seconds before fading it out by 0.003 per
		// step.
		while(FrameCounter < 50)
		{
			yield return new WaitForSeconds (0.01f);
			FrameCounter = FrameCounter + 1;
		}
		while( tmpFondNoir.guiTexture.color.a > 0 )
		{
			yield return new WaitForSeconds (0.01f);
			float tmpFondNoirAlpha;
			tmpFondNoirAlpha = tmpFondNoir.guiTexture.color.a - 0.003f;
			Color copytmpFondNoir = tmpFondNoir.guiTexture.color;
			copytmpFondNoir.a = tmpFondNoirAlpha;
			tmpFondNoir.guiTexture.color = copytmpFondNoir;
			// OnOff makes the player controllable once, when the overlay drops under 0.2 alpha,
			// rather than on every later step.
			if(tmpFondNoir.guiTexture.color.a < 0.2f && OnOff == false)
			{
				OnOff = true;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(Reference.Find("Perso").GetComponent("PlayerController"), "Controlable", true);
			}
		}
		StartCoroutine(TimeScaleFadeIn(0, 0.008f));
	}
	
	public virtual IEnumerator WaitForResIsModified (object TargetReso){
		// Waits until the screen reports the width and height read from TargetReso's x and y,
		// compared through late-bound equality.
		while(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Screen.currentResolution.width, UnityScript.Lang.UnityRuntimeServices.GetProperty(TargetReso, "x")) || !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Screen.currentResolution.height, UnityScript.Lang.UnityRuntimeServices.GetProperty(TargetReso, "y")))
		{
			yield return null;
		}
		while(TargetCameraPDV.camera.nearClipPlane == 0.5f)
		{
			yield return null;
		}
		ResizeGui();
	}
	
	public virtual IEnumerator ModifScreen (){
		// Waits while CurrentPDV is 4 and TargetCameraPDV's depth is above zero, then resizes the
		// GUI and stores the resolution.
		while(CurrentPDV == 4 && TargetCameraPDV.camera.depth > 0)
		{
			yield return null;
		}
		ResizeGui();
		FileStream  myFile;
		// Resolution.data is created if absent. Otherwise it is opened and written from its start,
		// so only its first 8 bytes are replaced.
		if(!File.Exists(Application.dataPath + "\\Resolution.data"))
		{
			myFile = new FileStream(Application.dataPath + "\\Resolution.data", FileMode.CreateNew);
		}
		else
		{
			myFile = new FileStream(Application.dataPath + "\\Resolution.data", FileMode.Open);
		}
		BinaryWriter MyBinaryStream = new BinaryWriter(myFile);
		// BinaryWriter stores the width and then the height as two 4-byte little-endian integers.
		MyBinaryStream.Write(Screen.currentResolution.width);
		MyBinaryStream.Write(Screen.currentResolution.height);
		MyBinaryStream.Close();
		myFile.Close();
	}
}
