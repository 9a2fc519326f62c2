/*
 * Builds a resolution picker from Screen.resolutions, spawning one button per mode in two columns
 * and showing each mode's numbers through child digit displays. Awake spawns the buttons and fades
 * in. Button clicks come back through SwitchFocusResolution, and a confirm panel with an 11-second
 * countdown ends in keep or revert. Both keep and revert wait in DelayedResize until the screen
 * reports the new size before rescaling the confirm widgets in ResizeGui. GoFade fades out,
 * destroys the buttons, saves the current resolution to Resolution.data and loads the "Start"
 * scene.
 */
using System;
using System.Collections;
using System.IO;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class ResolutionMenu : MonoBehaviour {
	 
	 private int PreviousPDV;
	 private int CurrentPDV;
     
     //Fullscreen
     public GameObject FonduAuNoir;
     private bool ClicEnabled = true;
     
     //Ajout resolutions
     public GameObject PrefabResolution;
     public GameObject TitreResolution;
     private GameObject Conteneur;
     /// <summary>
     /// Holds every spawned resolution button in the same order as Screen.resolutions. Code that
     /// indexes resolutions[i] beside this array depends on that order.
     /// </summary>
     private UnityScript.Lang.Array ToBeDisplayedArray = new UnityScript.Lang.Array();
     /// <summary>
     /// Only ever read here, never assigned, so a revert goes to whatever value it holds.
     /// </summary>
     private Vector2 PreviousResolution = Vector2.zero;
     public GameObject ResolutionConfirmScreen;
     public GameObject ResolutionRevert;
     public GameObject ResolutionKeep;
     public GameObject ResolutionTimer;
     public GameObject InputBackground;
     public GameObject KillCollider;
     public Texture[] ChifresReso;
     
     //Gui
     private float NewWidth;
     private float NewHeight;
     private float NewX;
     private float NewY;
     
     //Curseur
     public Texture TextureCurseur;
     private float NewSide;
     private float NewMouseX;
     private float NewMouseY;
     private float Decalage;
	 
	 /// <summary>
	 /// The apply button's collider is moved to (666,666,666) here, and FadeIn puts it back at zero
	 /// once the fade has finished.
	 /// </summary>
	 public void Awake() {        
        Main();
        SpawnResolution();
        StartCoroutine("FadeIn");
        SetColliderCenter(Reference.Find("BT APPLY").collider, new Vector3(666,666,666));
	 }
	
	 /// <summary>
	 /// StopCoroutine by name only stops coroutines that were started by name, which is why FadeIn
	 /// and FadeOut are started with strings.
	 /// </summary>
	 public void GoFade() {
	    StopCoroutine("FadeIn");
	    StartCoroutine("FadeOut");
	 }
	
	 /// <summary>
	 /// Layer 16 on the fader also stops OnGUI from drawing the cursor until the fade ends. Layer 2
	 /// is Unity's built-in Ignore Raycast layer.
	 /// </summary>
	 public IEnumerator FadeIn() {
     		
     	FonduAuNoir.layer = 16;
        yield return FadeManager.WaitForFadeOut(FonduAuNoir, 3);
        FonduAuNoir.layer = 2;
        SetColliderCenter(Reference.Find("BT APPLY").collider, new Vector3(0,0,0));
	 }
    
    public IEnumerator FadeOut() {
     
     	FonduAuNoir.layer = 16;
        yield return FadeManager.WaitForFadeIn(FonduAuNoir, 3); 
        
        // The buttons are destroyed before the scene change. Without this they would stay in the
        // array.
        for (int i = 0; i < ToBeDisplayedArray.length; i++) {
        	Destroy(((GameObject)ToBeDisplayedArray[i]).gameObject);
        }
        
        FileStream fs;
		// The file is opened without truncation, but each write is exactly two Int32 values (8
		// bytes, width then height), so an existing file is overwritten in full.
		if (!File.Exists( Application.dataPath+"\\Resolution.data")){
			fs= new FileStream( Application.dataPath+"\\Resolution.data", FileMode.CreateNew) ;
		}else{
			fs=new FileStream(Application.dataPath+"\\Resolution.data", FileMode.Open);
		}
		
		BinaryWriter w = new BinaryWriter(fs) ;
		w.Write(Screen.currentResolution.width);
		w.Write(Screen.currentResolution.height);
		w.Close();
		fs.Close();
        
        Application.LoadLevel("Start");
	}
	
	public void SpawnResolution() {
	// The empty check keeps a second call from spawning the buttons twice.
	if (ToBeDisplayedArray.length == 0) {
		Resolution[] resolutions = Screen.resolutions;
		
				for (int i = 0; i < resolutions.Length; i++) {
				
					// The buttons are split into two columns by floor(i / (n/2)). With n=6,
					// entries 0 to 2 get X=0.7 and Y=0.25, 0.5, 0.75, and entries 3 to 5 get
					// X=-0.7 and restart at Y=0.25. With n=5, half is 2.5, so 0 to 2 go left and 3
					// to 4 go right, starting at Y=0.375.
					float CalculX = 0.7f - Mathf.Floor(Mathf.Floor((i)) / (Mathf.Floor(resolutions.Length)/2f)) * 1.4f;
					float CalculY = 0.25f + (i)*0.25f - Mathf.Floor(resolutions.Length)/2f * 0.25f * Mathf.Floor(Mathf.Floor((i)) / (Mathf.Floor(resolutions.Length)/2f));
				
					// The offset is subtracted from the title's position, so rows go down in Y and
					// the columns spread along Z.
					Conteneur = (GameObject)Instantiate ( PrefabResolution, TitreResolution.transform.position - new Vector3(0,CalculY,CalculX), PrefabResolution.transform.rotation);
					// Each button is wired back to this object and stores its mode as
					// ResolutionValue (width, height).
					RuntimeServices.SetProperty(Conteneur.GetComponent("MenuButton"), "TargetGestion", gameObject);
					
					Component MenuWidth = Conteneur.GetComponent("MenuButton");
					Vector2 ValueWidth = (Vector2)RuntimeServices.GetProperty(MenuWidth, "ResolutionValue");
					ValueWidth.x = resolutions[i].width;
					RuntimeServices.SetProperty(MenuWidth, "ResolutionValue", ValueWidth);
					
					Component MenuHeight = Conteneur.GetComponent("MenuButton");
					Vector2 ValueHeight = (Vector2)RuntimeServices.GetProperty(MenuHeight, "ResolutionValue");
					ValueHeight.y = resolutions[i].height;
					RuntimeServices.SetProperty(MenuHeight, "ResolutionValue", ValueHeight);
					
					foreach (Transform T in Conteneur.transform) {
						if (T.gameObject.name == "Height un") {
							DisplayNumber(T.gameObject, resolutions[i].height);
							continue;
						}
						if (T.gameObject.name == "Width un") {
							DisplayNumber(T.gameObject, resolutions[i].width);
							continue;
						}
					}
					
					Conteneur.renderer.enabled = true;
					Conteneur.layer = 18;
					ToBeDisplayedArray.Push(Conteneur);

					// Only the entry that matches the current screen mode also fills its "mille"
					// children, which marks it as the active one.
					if (resolutions[i].width == Screen.currentResolution.width) {
						if (resolutions[i].height == Screen.currentResolution.height) {
							foreach (Transform G in Conteneur.transform) {
							if (G.gameObject.name == "Height mille") {
								DisplayNumber(G.gameObject, resolutions[i].height);
								continue;
							}
							if (G.gameObject.name == "Width mille") {
								DisplayNumber(G.gameObject, resolutions[i].width);
								continue;
							}
							}
						}
					} 
				}
				}
				}
				
	/// <summary>
	/// Target is read through the Boo runtime, so it can be any object with a transform and a
	/// MenuButton component. This method never calls SetResolution itself. It resets every entry's
	/// "un" digits, marks the target's "mille" digits, then waits in DelayedResize for the target
	/// size.
	/// </summary>
	public void SwitchFocusResolution(object Target) {
	
		Resolution[] resolutions = Screen.resolutions;
		for (int i = 0; i < ToBeDisplayedArray.length; i++) {
		foreach (Transform S in ((GameObject)ToBeDisplayedArray[i]).transform) {
			if (S.gameObject.name == "Height un") {
					DisplayNumber(S.gameObject, resolutions[i].height);
					continue;
			}
			if (S.gameObject.name == "Width un") {
					DisplayNumber(S.gameObject, resolutions[i].width);
					continue;
			}
		}
		}
		
		
		foreach (Transform V in (Transform)RuntimeServices.GetProperty(Target, "transform"))	 {
			 if (V.gameObject.name == "Height mille") {
					DisplayNumber(V.gameObject, GetResolutionValue(Target).y);
					continue;
					}
			 if (V.gameObject.name == "Width mille") {
					DisplayNumber(V.gameObject, GetResolutionValue(Target).x);
					continue;
			 } 
		}
	
		StartCoroutine(DelayedResize(GetResolutionValue(Target)));

	}
	
	/// <summary>
	/// Target is boxed because callers pass a Vector2 through an object parameter. Started from an
	/// IEnumerator, this coroutine cannot be stopped by name.
	/// </summary>
	public IEnumerator DelayedResize(object Target) {
	
		Vector2 TargetReso = (Vector2)Target;
		// Waits one frame at a time for as long as the screen does not yet report the target width
		// and height. If that size is never reached, ResizeGui never runs.
		while ((Screen.currentResolution.width != TargetReso.x) || (Screen.currentResolution.height != TargetReso.y)) { yield return null; }
		
		//Screen.SetResolution n'est plus contrôlé et une valeur par défaut de 0.5f est mise. Le DelayedResize réapplique les valeurs.
		//Comme on peut pas déterminer quand la fonction va s'appliquer, on triche.
		while (Camera.main.nearClipPlane == 0.5f) { yield return null; }
		
		ResizeGui();
	}
	
	/// <summary>
	/// The entry that matches the restored size gets its "mille" digits. Every other entry gets its
	/// "un" digits from Screen.resolutions at the same index.
	/// </summary>
	public void GoRevertResolution() {
		
		Screen.SetResolution((int)PreviousResolution.x,(int)PreviousResolution.y,true);
		
		Resolution[] resolutions = Screen.resolutions;
		
		for (int i = 0; i < ToBeDisplayedArray.length; i++) {
			Vector2 Spell = GetResolutionValue(ToBeDisplayedArray[i]);
			if (Spell.x == PreviousResolution.x && Spell.y == PreviousResolution.y) {
				
				foreach (Transform I in ((GameObject)ToBeDisplayedArray[i]).transform) {
				
				if (I.gameObject.name == "Height mille") {
					DisplayNumber(I.gameObject, PreviousResolution.y);
					continue;
					}
					 if (I.gameObject.name == "Width mille") {
						DisplayNumber(I.gameObject, PreviousResolution.x);
						continue;
					 } 
				}
			} else {
				foreach (Transform H in ((GameObject)ToBeDisplayedArray[i]).transform) {
				
					if (H.gameObject.name == "Height un") {
						DisplayNumber(H.gameObject, resolutions[i].height);
						continue;	
					}
					if (H.gameObject.name == "Width un") {
						DisplayNumber(H.gameObject, resolutions[i].width);
						continue;				
					}
				}
			}
		}
		
		// Setting nearClipPlane to 0.5 on cameras that carry ResizeViewport gives DelayedResize
		// its marker. It keeps waiting until that value changes again.
		UnityEngine.Object[] CamerasOn = FindObjectsOfType(typeof(Camera));
		for (int G = 0; G<CamerasOn.Length;G++) {
		if (((Camera)CamerasOn[G]).GetComponent("ResizeViewport")) {
			
			((Camera)CamerasOn[G]).nearClipPlane = 0.5f;
		
		} 
		}
		
		StartCoroutine(DelayedResize(PreviousResolution));
	
	}
	
	/// <summary>
	/// MaxTime arrives boxed, as an int from the string-based StartCoroutine calls. With
	/// ChifresReso of length 11 and a start of 11, the timer shows the last texture while time is
	/// at or above 10. At 9.4 it shows texture 9, and below 0 texture 0, and then the loop ends and
	/// the resolution reverts.
	/// </summary>
	public IEnumerator CountDownReso(object MaxTime) {
		float RemainingTime;
		RemainingTime = RuntimeServices.UnboxSingle(MaxTime);
		while (RemainingTime > 0) 
		{
			yield return null;
			RemainingTime = RemainingTime - RealTime.deltaTime;
			
			if (RemainingTime < 0) {
				ResolutionTimer.guiTexture.texture = ChifresReso[0];
				} else if (RemainingTime < (ChifresReso.Length-1)) { 
				ResolutionTimer.guiTexture.texture = ChifresReso[Mathf.FloorToInt(RemainingTime)];
				} else {
				ResolutionTimer.guiTexture.texture = ChifresReso[ChifresReso.Length-1];
				}
		}
		yield return null;
		ResolutionRevertMethod();
	}
	
	/// <summary>
	/// Restarting at 0 skips the loop, so after one frame ResolutionRevertMethod runs.
	/// </summary>
	public void BypassReso() {
		StopCoroutine("CountDownReso");
		StartCoroutine("CountDownReso",0);
	}
	
	/// <summary>
	/// Stops the countdown first, so a revert from the button and a revert from the timer do not
	/// both run. It then hides the five confirm widgets with alpha 0 on layer 2.
	/// </summary>
	public void ResolutionRevertMethod() {
		StopCoroutine("CountDownReso");
		GoRevertResolution();
		
		int ResoEtat = 0;
		Color ColorHoldResoInput = InputBackground.guiTexture.color;
		ColorHoldResoInput.a = ResoEtat;
		InputBackground.guiTexture.color = ColorHoldResoInput;
		InputBackground.gameObject.layer = 2;
		
		Color ColorHoldResoV = ResolutionConfirmScreen.guiTexture.color;
		ColorHoldResoV.a = ResoEtat;
		ResolutionConfirmScreen.guiTexture.color = ColorHoldResoV;
		ResolutionConfirmScreen.gameObject.layer = 2;
		
		Color ColorHoldResoR = ResolutionRevert.guiTexture.color;
		ColorHoldResoR.a = ResoEtat;
		ResolutionRevert.guiTexture.color = ColorHoldResoR;
		ResolutionRevert.gameObject.layer = 2;
			
		Color ColorHoldResoK = ResolutionKeep.guiTexture.color;
		ColorHoldResoK.a = ResoEtat;
		ResolutionKeep.guiTexture.color = ColorHoldResoK;
		ResolutionKeep.gameObject.layer = 2;
			
		Color ColorHoldResoT = ResolutionTimer.guiTexture.color;
		ColorHoldResoT.a = ResoEtat;
		ResolutionTimer.guiTexture.color = ColorHoldResoT;
		ResolutionTimer.gameObject.layer = 2;
		
		// If a hover state is left set, ExitMethod runs on that button before Rollover is cleared,
		// so the hidden buttons do not reappear highlighted next time.
		if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(ResolutionKeep.GetComponent("MenuButton2"), "Rollover"), true)) {
			RuntimeServices.Invoke(ResolutionKeep.GetComponent("MenuButton2"), "ExitMethod", new object[0]);
			RuntimeServices.SetProperty(ResolutionKeep.GetComponent("MenuButton2"), "Rollover", false);
			}
		
		if (RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(ResolutionRevert.GetComponent("MenuButton2"), "Rollover"), true)) {
			RuntimeServices.Invoke(ResolutionRevert.GetComponent("MenuButton2"), "ExitMethod", new object[0]);
			RuntimeServices.SetProperty(ResolutionRevert.GetComponent("MenuButton2"), "Rollover", false);
			}
			
		SetColliderCenter(KillCollider.collider, new Vector3(666,666,666));
			
	}
	
	/// <summary>
	/// Hides the same widgets as a revert but keeps the current mode. The GUI is still rescaled
	/// once the screen reports that size.
	/// </summary>
	public void ResolutionKeepChangeMethod() {
		int ResoEtat = 0;
		Color ColorHoldResoInput = InputBackground.guiTexture.color;
		ColorHoldResoInput.a = ResoEtat;
		InputBackground.guiTexture.color = ColorHoldResoInput;
		InputBackground.gameObject.layer = 2;
				
		Color ColorHoldResoV = ResolutionConfirmScreen.guiTexture.color;
		ColorHoldResoV.a = ResoEtat;
		ResolutionConfirmScreen.guiTexture.color = ColorHoldResoV;
		ResolutionConfirmScreen.gameObject.layer = 2;
				
		Color ColorHoldResoR = ResolutionRevert.guiTexture.color;
		ColorHoldResoR.a = ResoEtat;
		ResolutionRevert.guiTexture.color = ColorHoldResoR;
		ResolutionRevert.gameObject.layer = 2;
				
		Color ColorHoldResoK = ResolutionKeep.guiTexture.color;
		ColorHoldResoK.a = ResoEtat;
		ResolutionKeep.guiTexture.color = ColorHoldResoK;
		ResolutionKeep.gameObject.layer = 2;
				
		Color ColorHoldResoT = ResolutionTimer.guiTexture.color;
		ColorHoldResoT.a = ResoEtat;
		ResolutionTimer.guiTexture.color = ColorHoldResoT;
		ResolutionTimer.gameObject.layer = 2;
				
		SetColliderCenter(KillCollider.collider, new Vector3(666,666,666));
		
		StopCoroutine("CountDownReso");
		StartCoroutine(DelayedResize(new Vector2(Screen.currentResolution.width,Screen.currentResolution.height)));
	
	}
	
	/// <summary>
	/// Shows the panel with alpha 1 on layer 16, centres KillCollider at zero, and restarts the
	/// countdown from 11 seconds. Revert or keep must end it, or the timer will revert.
	/// </summary>
	public void ConfirmResolution() {
		SetColliderCenter(KillCollider.collider, new Vector3(0,0,0));
			int ResoEtat = 1;
			Color ColorHoldResoInput = InputBackground.guiTexture.color;
			ColorHoldResoInput.a = ResoEtat;
			InputBackground.guiTexture.color = ColorHoldResoInput;
			InputBackground.gameObject.layer = 16;
			
			Color ColorHoldResoV = ResolutionConfirmScreen.guiTexture.color;
			ColorHoldResoV.a = ResoEtat;
			ResolutionConfirmScreen.guiTexture.color = ColorHoldResoV;
			ResolutionConfirmScreen.gameObject.layer = 16;
			
			Color ColorHoldResoR = ResolutionRevert.guiTexture.color;
			ColorHoldResoR.a = ResoEtat;
			ResolutionRevert.guiTexture.color = ColorHoldResoR;
			ResolutionRevert.gameObject.layer = 16;
			
			Color ColorHoldResoK = ResolutionKeep.guiTexture.color;
			ColorHoldResoK.a = ResoEtat;
			ResolutionKeep.guiTexture.color = ColorHoldResoK;
			ResolutionKeep.gameObject.layer = 16;
			
			Color ColorHoldResoT = ResolutionTimer.guiTexture.color;
			ColorHoldResoT.a = ResoEtat;
			ResolutionTimer.guiTexture.color = ColorHoldResoT;
			ResolutionTimer.gameObject.layer = 16;
			
			StopCoroutine("CountDownReso");
			StartCoroutine("CountDownReso",11);

	}
	
	/// <summary>
	/// The Equals(null) check also catches Unity objects that have been destroyed but are not yet
	/// null references. Sizes are authored for a 1280x1024 layout: widths and X against 1280,
	/// heights and Y against 1024.
	/// </summary>
	public void ResizeUnGui(object Target, object WidthO, object HeightO, object XO, object YO) {
	if (Target == null || Target.Equals(null)) { return; }
	
	NewWidth = ScaleToScreen(Screen.width, WidthO, 1280);
	NewHeight = ScaleToScreen(Screen.height, HeightO, 1024);
	
	NewX = ScaleToScreen(Screen.width, XO, 1280);
	NewY = ScaleToScreen(Screen.height, YO, 1024);
						
	Rect NewXPix = new Rect();
	NewXPix.x = NewX;
	NewXPix.y = NewY;
	NewXPix.width = NewWidth;
	NewXPix.height = NewHeight;
	
	GUITexture TargetTexture = (GUITexture)RuntimeServices.GetProperty(Target, "guiTexture");
	TargetTexture.pixelInset = NewXPix;
	
	}
	
	public void ResizeGui() {
		
		// Int arguments use integer division in ScaleToScreen, so at 1920 wide an X of -383 gives
		// -574 rather than -574.5. Float arguments stay exact: 204.8 becomes 307.2.
		ResizeUnGui(ResolutionRevert , 204.8f,51.2f,130,-214);
		ResizeUnGui(ResolutionKeep , 384,96,-383,-244);
		ResizeUnGui(ResolutionConfirmScreen , 1038,417,-514,-100);
		ResizeUnGui(ResolutionTimer , 40,40,414,-20);
		
	}
	
	
	public void OnGUI() {
		if (FonduAuNoir.layer != 16) {
		
			// Scales the 128-pixel cursor by width/1280, giving 192 at 1920 wide.
			NewSide = 128 * ((Mathf.Floor(Screen.currentResolution.width)) / 1280);
			Decalage = 45 * ((Mathf.Floor(Screen.currentResolution.width)) / 1280);
			BoundMouse(0);
			// The Y value is flipped because GUI coordinates start at the top-left while
			// Input.mousePosition starts at the bottom-left.
			GUI.DrawTexture(new Rect(NewMouseX -NewSide/2,Screen.currentResolution.height- NewMouseY - NewSide/2,NewSide,NewSide), TextureCurseur, ScaleMode.ScaleToFit, true);
		}
	}
	
	public void BoundMouse(object Parametre) {
		// With no main camera, the last stored mouse position is kept.
		if (Camera.main != null) {
			NewMouseX = Input.mousePosition.x;
			NewMouseY = Input.mousePosition.y;
		}
	}
	
	public void Main() {
		//Empêcher la destruction des Gameobject Resolutions. Evite de BlackScreenFader (Détruit Toutes les instances l'appelant)
		DontDestroyOnLoad(ResolutionConfirmScreen.gameObject);
        DontDestroyOnLoad(ResolutionRevert.gameObject);
        DontDestroyOnLoad(ResolutionKeep.gameObject);
        DontDestroyOnLoad(ResolutionTimer.gameObject);
	}
	
	private static void DisplayNumber(GameObject Holder, object Value) {
		// Value is passed as is, so callers send an int from a Resolution or a float from a
		// Vector2.
		RuntimeServices.Invoke(Holder.GetComponent("NumberDisplay"), "Display", new object[] { Value });
	}
	
	private static Vector2 GetResolutionValue(object Owner) {
		// GetComponent is called dynamically, so Owner can be a GameObject or a component.
		object Menu = RuntimeServices.Invoke(Owner, "GetComponent", new object[] { "MenuButton" });
		return (Vector2)RuntimeServices.GetProperty(Menu, "ResolutionValue");
	}
	
	private static void SetColliderCenter(Collider TargetCollider, Vector3 Center) {
		RuntimeServices.SetProperty(TargetCollider, "center", Center);
	}
	
	private static float ScaleToScreen(int ScreenSize, object Value, int Reference) {
		// In the int branch the product is taken before the division, which truncates toward zero.
		if (Value is int) { return (ScreenSize * (int)Value) / Reference; }
		return ScreenSize * Convert.ToSingle(Value) / Reference;
	}
	
}
