/*
 * Turns a GameObject into a hoverable, clickable menu button, either as a GUI texture tested
 * against its screen rectangle or as a mesh hit by a ray cast from TargetCamera. Update runs the
 * GUI check when a guiTexture exists and the mesh check when a renderer exists. Entering hover
 * calls EnterMethod, which enlarges the texture, and leaving calls ExitMethod, which restores it.
 * A click fires on release after a press seen while hovering. ClicMethod then acts on the
 * GameObject's name, reaching other objects through Reference.Find and invoking their methods by
 * reflection.
 */
using UnityEngine;



using System.Reflection;







[System.Serializable]

public class MenuButton2 : MonoBehaviour {

	/// <summary>
	/// Set on a press while hovering and cleared when the release fires ClicMethod, so each
	/// press-release pair gives one click.
	/// </summary>
	private bool Antirepet;

	/// <summary>
	/// Tracks hover state so that EnterMethod and ExitMethod run once per transition rather than
	/// every frame.
	/// </summary>
	private bool Rollover;

	public Camera TargetCamera;

	/// <summary>
	/// The unscaled pixelInset, saved by EnterMethod and put back by ExitMethod.
	/// </summary>
	private Rect baseInset = new Rect();



	public virtual void Update(){

		if(guiTexture != null)

			UpdateGUI ();

		if(renderer != null)

			UpdateMesh ();

	}



	public virtual void UpdateMesh(){


		Ray ray = TargetCamera.ScreenPointToRay (CustomCursor.mousePosition);

		RaycastHit hit = new RaycastHit();

		// Only the nearest collider counts, so another object in front of this one ends the hover.
		if (Physics.Raycast (ray, out hit)) {

			if(hit.collider.gameObject == this.gameObject){

				

				if(Rollover == false){

					Rollover = true;

					EnterMethod();

				} 

		

			} 

			else if(Rollover){

				Rollover = false;

				ExitMethod();	

			} 

		} else if(Rollover){

			Rollover = false;

			ExitMethod();	

		} 

		

		if(Rollover){ 

			if(CustomCursor.GenericClick() && !Antirepet)

				Antirepet = true;



			if(CustomCursor.GenericUp() && Antirepet){

				ClicMethod();

				Antirepet = false;

			}

		}



	}



	public virtual void UpdateGUI(){

		


		

		// A fully transparent texture ignores the pointer entirely.
		if(guiTexture.color.a != 0){

			Rect screenRect = guiTexture.GetScreenRect ();

			

			// The "Scene Resolution" scene reads the raw mouse position; every other scene uses
			// CustomCursor.
			Vector2 vec = Vector2.zero; if(Application.loadedLevelName != "Scene Resolution"){vec = CustomCursor.mousePosition;}else{vec = Input.mousePosition;};



			if (screenRect.Contains (vec)) {

					

					if(Rollover == false){

						Rollover = true;

						EnterMethod();

					} 

			

				} 

				else if(Rollover){

					Rollover = false;

					ExitMethod();	

				} 

			



			

			if(Rollover){



				if(Application.loadedLevelName != "Scene Resolution"){

					if(CustomCursor.GenericClick() && !Antirepet)

						Antirepet = true;

					if(CustomCursor.GenericUp() && Antirepet){

						ClicMethod();

						Antirepet = false;

					}



				}else{

					if(Input.GetMouseButton(0) && !Antirepet)

						Antirepet = true;

					// The click fires on the first frame the left button is no longer held.
					if(!Input.GetMouseButton(0) && Antirepet){

						ClicMethod();

						Antirepet = false;

					}

				}			

				

			}

		}

	}



	public virtual void ClicMethod(){

		// Each name is checked separately. Without WorldOperator, the first MonoBehaviour on
		// "Titre Resolution Gestion" receives the call instead.
		if(this.gameObject.name == "Revert")

			if(Reference.Find("WorldOperator")){CallMethod(Reference.Find("WorldOperator").GetComponent("Gestion"),"BypassReso");}else{CallMethod(Reference.Find("Titre Resolution Gestion").GetComponent(typeof(MonoBehaviour)),"BypassReso");}

		if(this.gameObject.name == "KeepChange")

			if(Reference.Find("WorldOperator")){CallMethod(Reference.Find("WorldOperator").GetComponent("Gestion"),"ResolutionKeepChangeMethod");}else{CallMethod(Reference.Find("Titre Resolution Gestion").GetComponent(typeof(MonoBehaviour)),"ResolutionKeepChangeMethod");}

		if(this.gameObject.name == "Yes Ingame")

			CallMethod(Reference.Find("WorldOperator").GetComponent("Gestion"),"Yes");

		if(this.gameObject.name == "No InGame")

			CallMethod(Reference.Find("WorldOperator").GetComponent("Gestion"),"No");

		if(this.gameObject.name == "Yes")

			Application.Quit();

		// Hides the confirmation overlay by setting alpha to 0 and moving it to layer 2, Unity's
		// Ignore Raycast layer, then resets the listed colliders' centers.
		if(this.gameObject.name == "No"){

			Color fondColor = Reference.Find("FondNoirInput").guiTexture.color;

			fondColor.a = 0;

			Reference.Find("FondNoirInput").guiTexture.color = fondColor;

			Reference.Find("FondNoirInput").layer = 2;

			Color confirmationColor = Reference.Find("Confirmation").guiTexture.color;

			confirmationColor.a = 0;

			Reference.Find("Confirmation").guiTexture.color = confirmationColor;

			Reference.Find("Confirmation").layer = 2;

			Color yesColor = Reference.Find("Yes").guiTexture.color;

			yesColor.a = 0;

			Reference.Find("Yes").guiTexture.color = yesColor;

			Reference.Find("Yes").layer = 2;

			Color noColor = Reference.Find("No").guiTexture.color;

			noColor.a = 0;

			Reference.Find("No").guiTexture.color = noColor;

			Reference.Find("No").layer = 2;

			SetColliderCenter(Reference.Find("Slot01").collider, new Vector3(0,0,-5));

			SetColliderCenter(Reference.Find("Slot02").collider, new Vector3(0,0,-5));

			SetColliderCenter(Reference.Find("Slot03").collider, new Vector3(0,0,-5));

			SetColliderCenter(Reference.Find("Poubelle01").collider, new Vector3(0,0,0));

			SetColliderCenter(Reference.Find("Poubelle02").collider, new Vector3(0,0,0));

			SetColliderCenter(Reference.Find("Poubelle03").collider, new Vector3(0,0,0));

			SetColliderCenter(Reference.Find("Quit").collider, new Vector3(0,0,0));

			SetColliderCenter(Reference.Find("Credits").collider, new Vector3(0,0,0));

		}


		// Shrinks the texture back and clears hover, so the next frame can call EnterMethod again
		// if the pointer is still over the button.
		ExitMethod ();		

		Rollover = false;		

	}



	public virtual void EnterMethod(){

		if(guiTexture != null)
		{

			baseInset = guiTexture.pixelInset;

			Rect inset = guiTexture.pixelInset;



			// Scales by 1.5 about the centre. For example, width 100 becomes 150 and x moves by 50
			// − 75 = −25.
			inset.width = baseInset.width * 1.5f;

			inset.x = inset.x + baseInset.width * 0.5f;

			inset.x = inset.x - baseInset.width * 1.5f* 0.5f;



			inset.height = baseInset.height * 1.5f;

			inset.y = inset.y + baseInset.height * 0.5f;

			inset.y = inset.y - baseInset.height * 1.5f* 0.5f;

			guiTexture.pixelInset = inset;

		}

	}

	public virtual void ExitMethod(){

		if(guiTexture != null)
			guiTexture.pixelInset = baseInset;

	}

	private static void CallMethod(Component target, string methodName){

		// Finds a public or non-public instance method with no parameters on the component's
		// runtime type.
		target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);

	}

	private static void SetColliderCenter(Collider target, Vector3 center){

		// Sets the "center" property found on the collider's runtime type.
		target.GetType().GetProperty("center").SetValue(target, center, null);

	}
}
