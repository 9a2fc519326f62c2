/*
 * Runs the menu overlays of Gestion: yes/no confirmation dialogs, the screen for rebinding
 * controls, screen-relative sizing of GUI textures and the fade-out that loads a level. An overlay
 * is shown by setting its GUITexture alpha to 1 and its object to layer 16 and raising FadeCam to
 * depth 23; the title and rebinding screens also move KillCollider's center to the origin.
 * EndEvent undoes this for the rebinding screen with alpha 0, layer 2, depth -23 and a center of
 * (666, 666, 666). Rebinding starts with GetInput, which stores the slot in IndexInput. While
 * InputScreen's alpha is exactly 1, OnGUI takes keyboard keys and NonEventGetInput takes axes and
 * joystick buttons, and each capture ends in EndEvent, which refreshes the labels, pushes the
 * bindings to CustomCursor and saves them. Components of other scripts are reached by member name
 * through the reflection helpers at the end.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public partial class Gestion : MonoBehaviour 
{
	/// <summary>
	/// Shows the delete confirmation with the same overlay steps as the title dialog but leaves
	/// KillCollider where it is; Slot must be a string or null or the cast throws, and it is kept
	/// in CurrentConfirmation as the pending choice.
	/// </summary>
	public virtual  void  ConfirmDelete ( object  Slot  ){
		ConfirmScreen.guiTexture.texture = TextureDeleteConfirm;
		if(Reference.Find("FadeCam"))					Reference.Find("FadeCam").camera.depth = 23;
		SetGuiAlpha(InputBackground.guiTexture, 1);			InputBackground.gameObject.layer = 16;
		SetGuiAlpha(ConfirmScreen.guiTexture, 1);			ConfirmScreen.gameObject.layer = 16;
		SetGuiAlpha(ConfirmYes.guiTexture, 1);				ConfirmYes.gameObject.layer = 16;
		SetGuiAlpha(ConfirmNo.guiTexture, 1);				ConfirmNo.gameObject.layer = 16;
		CurrentConfirmation = (string)Slot;				
	}

	public virtual  void  ConfirmTitle (  ){
		// The dialog appears only during play in a level that has not ended; on the Start scene,
		// or once LevelEnd is set, the request acts at once without asking.
		if(!LevelEnd && Application.loadedLevelName != "Start"){
		ConfirmScreen.guiTexture.texture = TextureTitleConfirm;
		if(Reference.Find("FadeCam"))					Reference.Find("FadeCam").camera.depth = 23;			
		SetDynamicValue(KillCollider.collider, "center", new Vector3(0, 0, 0));			
			SetGuiAlpha(InputBackground.guiTexture, 1);			InputBackground.gameObject.layer = 16;
			SetGuiAlpha(ConfirmScreen.guiTexture, 1);			ConfirmScreen.gameObject.layer = 16;
			SetGuiAlpha(ConfirmYes.guiTexture, 1);				ConfirmYes.gameObject.layer = 16;
			SetGuiAlpha(ConfirmNo.guiTexture, 1);				ConfirmNo.gameObject.layer = 16;
			CurrentConfirmation = "Title";	
		}
		else {
		CustomCursor.SetActive(false);
		MouseColliderManager.SetActive(false);
			// Cursor and mouse colliders are already off here; outside Start, which means LevelEnd
			// is set, the ResetMenu coroutine runs, while on Start the object named by
			// CurrentSaveName plays its RolloverMainMenu reverse animation.
			if(Application.loadedLevelName != "Start")
				StartCoroutine(ResetMenu());	
			else	
				CallDynamic(Reference.Find(CurrentSaveName).GetComponent("RolloverMainMenu"), "IntitReverseAnime");
		}
	}

	public virtual  void  ResizeUnGui ( object  Target  ,   object  WidthO  ,   object  HeightO  ,   object  XO  ,   object  YO  ){
		// Target is typed object, so == only checks a real null reference; Equals(null) also
		// catches a destroyed Unity object, whose Equals override reports it equal to null.
		if(Target == null || Target.Equals(null)) return;
		// Sizes are authored for a 1280 x 1024 screen and scaled per axis; at 1920 x 1080 a width
		// of 512 becomes 1920 * 512 / 1280 = 768 and a height of 150 becomes 1080 * 150 / 1024 =
		// 158 after integer truncation.
		NewWidth = ScaleToScreen(Screen.width, WidthO, 1280);
		NewHeight = ScaleToScreen(Screen.height, HeightO, 1024);
		NewX = ScaleToScreen(Screen.width, XO, 1280);
		NewY = ScaleToScreen(Screen.height, YO, 1024);
		((GUITexture)GetDynamicValue(Target, "guiTexture")).pixelInset = new Rect(NewX, NewY, NewWidth, NewHeight);
	}

	/// <summary>
	/// Lays out each overlay from reference values (width, height, x, y) for 1280 x 1024; the
	/// insets are absolute pixels for the current Screen size, so they stay at the old size after a
	/// resolution change until this runs again.
	/// </summary>
	public virtual  void  ResizeGui (  ){
		// sauvegarde
		ResizeUnGui(Reference.Find("TransitionNomLevel"), 512, 150, -256, -68);
		ResizeUnGui(Reference.Find("Yes"), 128, 64, -192, -128);
		ResizeUnGui(Reference.Find("No"), 128, 64, 64, -128);
		
		// confirmation
		ResizeUnGui(Reference.Find("Confirmation"), 512, 128, -256, 64);
		ResizeUnGui(ConfirmYes, 128, 64, -192, -128);
		ResizeUnGui(ConfirmScreen, 936, 417, -468, -100);

		// remap input
		ResizeUnGui(InputScreen, 1024, 512, -512, -256);
		ResizeUnGui(ConfirmNo, 128, 64, 64, -128);

		// resolution
		ResizeUnGui(ResolutionRevert, 102.4f *2, 25.6f *2, 130, -213 - 1);
		ResizeUnGui(ResolutionKeep, 192 * 2, 48 * 2, -383, -244);
		ResizeUnGui(ResolutionConfirmScreen, 1038, 417, -514, -100);
		ResizeUnGui(ResolutionTimer, 20 * 2, 20 * 2, 414, -20);
	}

	/// <summary>
	/// Index is converted numerically so it can arrive boxed as any number type; slots 1 and up
	/// hold key labels and slots from 8 hold axis labels, matching DisplayTextToUpdate.
	/// </summary>
	public virtual  void  AddTextToUpdate ( object  Target , object Index ){
		((IList)ArrayTextToUpdate)[System.Convert.ToInt32(Index)] = Target;
	}

	public virtual  void  DisplayTextToUpdate (  ){
		IList TextToUpdate = (IList)ArrayTextToUpdate;
		for(int i = 1; i < (ArrayInputName.Length); i++){
			// Slot 0 is never shown, and a slot holding this object's own GameObject is skipped
			// like an empty one.
			if( !object.Equals(TextToUpdate[i], this.gameObject) && (TextToUpdate[i] != null) ){
				string TextValue = ArrayInputName[i].ToString();
				int CharPos = 0;
				// Finds the first lower-to-upper case boundary so two-word key names wrap onto two
				// lines: for JoystickButton3 the boundary follows index 7, CharPos is 8 and the
				// label becomes Joystick, newline, Button3; Space has no boundary and stays on one
				// line.
				for(int j = 0; j < (TextValue.Length - 1); j++){
					if(char.IsLower(TextValue, j) && char.IsUpper(TextValue, j+1)){
						CharPos = j + 1;
						break;
					}
				}
				if(CharPos != 0){
					string TextStart = TextValue.Substring(0, (CharPos));
					string TextEnd = TextValue.Substring(CharPos, (TextValue.Length-(CharPos)));
					TextValue = TextStart + ("\n") + TextEnd;
				}
				TextMeshOf(TextToUpdate[i]).text = TextValue;
			}
		}

		// Axis labels sit eight slots further on, so axis 0 goes to slot 8 and axis 5 to slot 13.
		for(int i = 0; i < (ArrayAxisName.Length); i++){
			if( !object.Equals(TextToUpdate[i+8], this.gameObject) && (TextToUpdate[i+8] != null) )
				TextMeshOf(TextToUpdate[i+8]).text = ArrayAxisName[i].ToString();
		}
	}

	/// <summary>
	/// Opens the capture screen for one binding slot: 0 to 7 are keys or buttons, 8 to 13 are axes
	/// and 42 is the start button.
	/// </summary>
	public virtual  void  GetInput ( object  TargetIndexInput ){

		MouseColliderManager.SetActive(false);
		int TargetIndex = System.Convert.ToInt32(TargetIndexInput);
		// Key and button slots use texture 0, even axis slots texture 1 and odd ones texture 2;
		// slot 42 matches no test and keeps whichever texture was shown last.
		if(TargetIndex == 0 || TargetIndex == 4 || TargetIndex == 5 || TargetIndex == 6 || TargetIndex == 7)	InputScreen.guiTexture.texture = InputScreenTextures[0];
		if(TargetIndex == 8 || TargetIndex == 10 || TargetIndex == 12)										InputScreen.guiTexture.texture = InputScreenTextures[1];
		if(TargetIndex == 9 || TargetIndex == 11 || TargetIndex == 13)										InputScreen.guiTexture.texture = InputScreenTextures[2];
		if(TargetIndex == 1 || TargetIndex == 2 || TargetIndex == 3)											InputScreen.guiTexture.texture = InputScreenTextures[0];
		if(Reference.Find("FadeCam"))						Reference.Find("FadeCam").camera.depth = 23;
		SetDynamicValue(KillCollider.collider, "center", new Vector3(0, 0, 0));
		SetGuiAlpha(InputBackground.guiTexture, 1);				InputBackground.gameObject.layer = 16;
		// Setting InputScreen's alpha to 1 arms capture, since OnGUI and NonEventGetInput only act
		// while it equals 1; IndexInput tells them which slot to fill.
		SetGuiAlpha(InputScreen.guiTexture, 1);					InputScreen.gameObject.layer = 16;			
		IndexInput = TargetIndex;
	}

	/// <summary>
	/// Rebuilds the binding labels with the same camel-case line break as DisplayTextToUpdate,
	/// writing keys from slot 1, axes from slot 8 and the start button into DisplayInputStart.
	/// </summary>
	public virtual  void  DisplayKeyCode (  ){
		for(int i = 1; i < (ArrayInputName.Length); i++){
			string TextValue = ArrayInputName[i].ToString();
			int CharPos = 0;
			for(int j = 0; j < (TextValue.Length - 1); j++){
				if(char.IsLower(TextValue, j) && char.IsUpper(TextValue, j+1)){
					CharPos = j + 1;
					break;
				}
			}
			if(CharPos != 0){
				string TextStart = TextValue.Substring(0, (CharPos));
				string TextEnd = TextValue.Substring(CharPos, (TextValue.Length-(CharPos)));
				TextValue = TextStart + ("\n") + TextEnd;
			}
			ArrayDisplayKeyCode[i].text = TextValue;
		}

		for(int i = 0; i < (ArrayAxisName.Length); i++){
			ArrayDisplayKeyCode[i + 8].text = ArrayAxisName[i].ToString();
		}

		string textValueS = InputStartButton.ToString();
		int CharPos2 = 0;
		for(int i = 0; i < (textValueS.Length - 1); i++){
			if(char.IsLower(textValueS, i) && char.IsUpper(textValueS, i+1)){
				CharPos2 = i + 1;
				break;
			}
		}

		if(CharPos2 != 0){
			string TextStart2 = textValueS.Substring(0, (CharPos2));
			string TextEnd2 = textValueS.Substring(CharPos2, (textValueS.Length-(CharPos2)));
			textValueS = TextStart2 + ("\n") + TextEnd2;
		}

		DisplayInputStart.text = textValueS;

	}

	/// <summary>
	/// Closes a capture: clearing AntiRepetInputAssign makes the next button capture wait for a
	/// fresh press, and labels are refreshed before the bindings are copied out and saved.
	/// </summary>
	public virtual void EndEvent()
	{
		MouseColliderManager.SetActive(true);
		AntiRepetInputAssign = false;				
				
		// Alpha 0 disarms capture at once, so later checks in the same OnGUI or NonEventGetInput
		// call find the screen closed.
		SetGuiAlpha(InputScreen.guiTexture, 0);			InputScreen.gameObject.layer = 2;
		SetGuiAlpha(InputBackground.guiTexture, 0);		InputBackground.gameObject.layer = 2;
		
		DisplayKeyCode();


		// CustomCursor reads its axes and alternate click from static fields, so new bindings
		// reach it only here; slot 1 becomes its alternate click.
		for(int i = 0; i < ArrayAxisName.Length; i++){
			global::CustomCursor.axisArray[i] = ArrayAxisName[i];
		}
		global::CustomCursor.alternateClickButton = ArrayInputName[1];
	
		// Bindings are saved under CurrentSaveName after every single change.
		SaveKeys(CurrentSaveName);

		if(Reference.Find("FadeCam"))						Reference.Find("FadeCam").camera.depth = -23;
		// KillCollider goes back far from the origin, and the achievements skip key follows the
		// start button binding.
		SetDynamicValue(KillCollider.collider, "center", new Vector3(666, 666, 666));			
		OBNORIOAchievements.alternateSkipKey = InputStartButton;
	}

	/// <summary>
	/// Keyboard bindings come from GUI events here; events without a keyCode, such as character
	/// events, and Escape are ignored, so Escape can never be bound.
	/// </summary>
	public virtual void OnGUI(){
		Event myEvent = Event.current;

		if(myEvent.keyCode != KeyCode.None && myEvent.keyCode != KeyCode.Escape){
			if(InputScreen.guiTexture.color.a == 1){
				// Only slots 0 and 4 to 7 take a keyboard key; the other slots are filled by
				// NonEventGetInput.
				if(IndexInput == 0 || IndexInput == 4 || IndexInput == 5 || IndexInput == 6 || IndexInput == 7){
					ArrayInputName[IndexInput] = myEvent.keyCode;
					EndEvent();
				}

			}
		}
		// StopCurseurDisplay is recomputed on every GUI event: on Start it follows whether
		// FonduUncanny is on layer 16, elsewhere it is true only while the player's
		// PlayerController has Cutscenne set to true.
		if(Application.loadedLevelName == "Start" && FonduUncanny != null){
			if(FonduUncanny.layer == 16)			StopCurseurDisplay = true;
			else									StopCurseurDisplay = false;
		} else {
			if(PointeurSurPerso != null){
				if(PointeurSurPerso.GetComponent("PlayerController")){
					// The reflected value comes back boxed, so object.Equals compares it with true
					// by value; a missing component or a false value both clear the flag.
					if(object.Equals(GetDynamicValue(PointeurSurPerso.GetComponent("PlayerController"), "Cutscenne"), true))		StopCurseurDisplay = true;
					else																			StopCurseurDisplay = false;
				}
				else					StopCurseurDisplay = false;
			}
			else						StopCurseurDisplay = false;
		}			
	}


	/// <summary>
	/// Takes the mouse position only while a main camera exists; otherwise NewMouseX and NewMouseY
	/// keep their last values.
	/// </summary>
	public virtual  void  BoundMouse ( object  Parametre  ){
		if(Camera.main != null){
			NewMouseX = Input.mousePosition.x;
			NewMouseY	= Input.mousePosition.y;
		}
	}

	/// <summary>
	/// Button releases are only seen in the frame they happen, so this must be called every frame
	/// while the capture screen is open; it fills axis slots, joystick button slots 1 to 3 and the
	/// start button slot 42.
	/// </summary>
	public virtual  void  NonEventGetInput (  ){

		if(InputScreen.guiTexture.color.a == 1){
			if(IndexInput == 8 || IndexInput == 9 || IndexInput == 10 || IndexInput == 11 || IndexInput == 12 || IndexInput == 13){
					// Axes are tested from Axe 1 to Axe 8 against half deflection in either
					// direction; if two are past 0.5 the lower number wins, and slot 8 maps to
					// ArrayAxisName[0], slot 13 to [5].
					if(Mathf.Abs(Input.GetAxis("Axe 1")) >= 0.5f){
						ArrayAxisName[IndexInput-8] = "Axe 1";
						EndEvent();
					}
					else if(Mathf.Abs(Input.GetAxis("Axe 2")) >= 0.5f){
						ArrayAxisName[IndexInput-8] = "Axe 2";
						EndEvent();
					}
					else if(Mathf.Abs(Input.GetAxis("Axe 3")) >= 0.5f){
						ArrayAxisName[IndexInput-8] = "Axe 3";
						EndEvent();
					}
					else if(Mathf.Abs(Input.GetAxis("Axe 4")) >= 0.5f){
						ArrayAxisName[IndexInput-8] = "Axe 4";
						EndEvent();
					}
					else if(Mathf.Abs(Input.GetAxis("Axe 5")) >= 0.5f){
						ArrayAxisName[IndexInput-8] = "Axe 5";
						EndEvent();
					}
					else if(Mathf.Abs(Input.GetAxis("Axe 6")) >= 0.5f){
						ArrayAxisName[IndexInput-8] = "Axe 6";
						EndEvent();
					}
					else if(Mathf.Abs(Input.GetAxis("Axe 7")) >= 0.5f){
						ArrayAxisName[IndexInput-8] = "Axe 7";
						EndEvent();
					}
					else if(Mathf.Abs(Input.GetAxis("Axe 8")) >= 0.5f){
						ArrayAxisName[IndexInput-8] = "Axe 8";
						EndEvent();
					}
			} 
		}
		
		if(InputScreen.guiTexture.color.a == 1){
			if(IndexInput == 1 || IndexInput == 2 || IndexInput == 3){ 								//input autre que les axes
				// A release only counts after some key went down while the screen is open, so a
				// button already held when the screen appeared does not bind itself on release
				// unless another key went down in between.
				if(Input.anyKeyDown && AntiRepetInputAssign == false)		AntiRepetInputAssign = true;
				if(AntiRepetInputAssign){
					// Buttons 0 to 19 are checked in order and the first one released this frame
					// is bound; keyboard keys never match here.
					if(Input.GetKeyUp(KeyCode.JoystickButton0))	{
						ArrayInputName[IndexInput] = KeyCode.JoystickButton0;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton1))	{
						ArrayInputName[IndexInput] = KeyCode.JoystickButton1;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton2)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton2;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton3)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton3;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton4)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton4;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton5)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton5;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton6)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton6;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton7)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton7;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton8)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton8;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton9)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton9;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton10)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton10;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton11)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton11;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton12)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton12;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton13)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton13;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton14)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton14;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton15)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton15;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton16)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton16;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton17)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton17;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton18)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton18;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton19)){
						ArrayInputName[IndexInput] = KeyCode.JoystickButton19;
						EndEvent();
					}
				}
			}
		}



		if(InputScreen.guiTexture.color.a == 1){
			// Slot 42 uses the same press-then-release rule but stores the button in
			// InputStartButton instead of ArrayInputName.
			if(IndexInput == 42){ 								//input autre que les axes
				if(Input.anyKeyDown && AntiRepetInputAssign == false)		AntiRepetInputAssign = true;
				if(AntiRepetInputAssign){
					if(Input.GetKeyUp(KeyCode.JoystickButton0))	{
						InputStartButton = KeyCode.JoystickButton0;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton1))	{
						InputStartButton = KeyCode.JoystickButton1;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton2)){
						InputStartButton = KeyCode.JoystickButton2;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton3)){
						InputStartButton = KeyCode.JoystickButton3;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton4)){
						InputStartButton = KeyCode.JoystickButton4;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton5)){
						InputStartButton = KeyCode.JoystickButton5;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton6)){
						InputStartButton = KeyCode.JoystickButton6;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton7)){
						InputStartButton = KeyCode.JoystickButton7;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton8)){
						InputStartButton = KeyCode.JoystickButton8;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton9)){
						InputStartButton = KeyCode.JoystickButton9;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton10)){
						InputStartButton = KeyCode.JoystickButton10;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton11)){
						InputStartButton = KeyCode.JoystickButton11;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton12)){
						InputStartButton = KeyCode.JoystickButton12;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton13)){
						InputStartButton = KeyCode.JoystickButton13;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton14)){
						InputStartButton = KeyCode.JoystickButton14;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton15)){
						InputStartButton = KeyCode.JoystickButton15;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton16)){
						InputStartButton = KeyCode.JoystickButton16;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton17)){
						InputStartButton = KeyCode.JoystickButton17;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton18)){
						InputStartButton = KeyCode.JoystickButton18;
						EndEvent();
					} else if(Input.GetKeyUp(KeyCode.JoystickButton19)){
						InputStartButton = KeyCode.JoystickButton19;
						EndEvent();
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts a fade to the level named NomDuLevel, which must be a string; clearing ClicEnabled
	/// first makes any further call return without acting while it stays false.
	/// </summary>
	public virtual  void  LoadLevelWithFade ( object  NomDuLevel  ){
	if(ClicEnabled == true){
		ClicEnabled = false;
		if(PointeurSurPerso != null){
			// The player is made kinematic and a trigger so physics and collisions no longer move
			// it during the fade.
			PointeurSurPerso.rigidbody.isKinematic = true;
			PointeurSurPerso.collider.isTrigger = true;
		}
		// The first MonoBehaviour on FonduAuNoir receives the level name through its IndexLevel
		// member before its FadeToLoad coroutine is started by name below.
		SetDynamicValue(FonduAuNoir.GetComponent(typeof(MonoBehaviour)), "IndexLevel", NomDuLevel);
		LevelName = (string)NomDuLevel;
		// Respawn point, index, name and both PDV values are reset before the next level.
		CurentRepop = transform.position;
		CurrentIndex = 0;
		CurrentName = "";
		CurrentPDV = 666;
		PreviousPDV = 666;
		EnableButton();
		DisplayAll();
		// Time scale is forced back to 1 so scaled time advances during the fade whatever value it
		// had.
		Time.timeScale = 1;
		if(Reference.Find("FadeCam"))						Reference.Find("FadeCam").camera.depth = 23;
		// The fader and each direct child move to layer 16, the same layer shown overlays use.
		foreach(Transform Child in FonduAuNoir.transform)		Child.gameObject.layer = 16;
		FonduAuNoir.gameObject.layer = 16;
		(FonduAuNoir.GetComponent(typeof(MonoBehaviour)) as MonoBehaviour).StartCoroutine("FadeToLoad");
		FadeOutAll();
		}
	}

	/// <summary>
	/// Fills the end-of-level panel: the main counter shows 0, the best shows OldCount and the
	/// collectible display gets 1 for all three entries, then both panel renderers are shown.
	/// </summary>
	public virtual  void  OpenMenu (  ){
		CeQuiVienApreLes2Images();
		CallDynamic(DisplayNumberMain.GetComponent("NumberDisplay"), "Display", 0);					// HighScore
		CallDynamic(DisplayNumberBest.GetComponent("NumberDisplay"), "Display", OldCount);					// HighScore
		CallDynamic(DisplayCollectibleMain.GetComponent("CollectibleDisplay"), "Display", new int[]{1, 1, 1});	// Rare
		Finish.renderer.enabled = true;
		EncartFinish.renderer.enabled = true;
	}

	/// <summary>
	/// Coroutines started here belong to this component, so they stop if its object is disabled or
	/// destroyed.
	/// </summary>
	public virtual  void  CouroutineHighScore (  ){ StartCoroutine(NewHighScoreMethod()); }
	public virtual  void  CouroutineCollectible (  ){ StartCoroutine(AllTheRareMethod()); }

	/// <summary>
	/// Color is a struct returned by copy, so alpha is changed on a local copy and written back;
	/// assigning target.color.a directly would not compile.
	/// </summary>
	static void SetGuiAlpha(GUITexture target, float alpha){
		Color color = target.color;
		color.a = alpha;
		target.color = color;
	}

	/// <summary>
	/// Int values use integer division, truncating toward zero: at 1366 wide an x of -256 gives
	/// -349696 / 1280 = -273, while other numbers go through float and keep the fraction, -273.2
	/// here.
	/// </summary>
	static float ScaleToScreen(int screenSize, object value, int reference){
		if(value is int) return (screenSize * (int)value) / reference;
		return (screenSize * System.Convert.ToSingle(value)) / reference;
	}

	/// <summary>
	/// Accepts a GameObject or a Component; any other non-null object throws InvalidCastException,
	/// and a missing TextMesh yields null.
	/// </summary>
	static TextMesh TextMeshOf(object target){
		GameObject targetObject = target as GameObject;
		if(targetObject != null) return targetObject.GetComponent<TextMesh>();
		return ((Component)target).GetComponent<TextMesh>();
	}

	/// <summary>
	/// Looks up a public property first and then a public field of that name; if neither exists
	/// GetField returns null and the call throws NullReferenceException.
	/// </summary>
	static object GetDynamicValue(object target, string member){
		System.Type type = target.GetType();
		PropertyInfo property = type.GetProperty(member);
		if(property != null) return property.GetValue(target, null);
		return type.GetField(member).GetValue(target);
	}

	/// <summary>
	/// Same lookup order as GetDynamicValue; value must fit the member's type or reflection throws
	/// ArgumentException.
	/// </summary>
	static void SetDynamicValue(object target, string member, object value){
		System.Type type = target.GetType();
		PropertyInfo property = type.GetProperty(member);
		if(property != null) property.SetValue(target, value, null);
		else type.GetField(member).SetValue(target, value);
	}

	/// <summary>
	/// Finds a public method by name and invokes it with the boxed args; an overloaded name throws
	/// AmbiguousMatchException, a missing one NullReferenceException, and exceptions from the
	/// method arrive wrapped in TargetInvocationException.
	/// </summary>
	static object CallDynamic(object target, string method, params object[] args){
		return target.GetType().GetMethod(method).Invoke(target, args);
	}

}
