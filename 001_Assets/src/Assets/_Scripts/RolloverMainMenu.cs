/*
 * Drives one clickable main-menu entry: hovering turns on its lights, plays a rollover sound and
 * enlarges it, and leaving undoes that, all measured from the scale captured in Awake. Every
 * handler first passes the same gate: the "Conteneur Anime" animation is idle or playing
 * "Credits", or the Gestion component on WorldOperator has ClicEnabled set. A press arms Antirepet
 * and the following release performs the action, which depends on the object's name or on whether
 * LinkedLight is set. AnimeCamera and ReverseAnime are paired coroutines: one plays the camera
 * clip forward and loads the game, the other plays it backward and brings the menu's colliders and
 * input back.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

    [Serializable]
	public class RolloverMainMenu : MonoBehaviour
	{
		/// <summary>
		/// The enabled state of LinkedLight doubles as the hover flag: TriggerMouseOver only calls
		/// TriggerMouseEnter while it is off, and a non-null LinkedLight also marks this entry as
		/// one that starts AnimeCamera on release.
		/// </summary>
		public Light LinkedLight;
		public Light LinkedLight2;
		/// <summary>
		/// Set by a gated press and cleared at the end of a release, so a release only acts if a
		/// press on this entry came before it.
		/// </summary>
		private bool Antirepet;
		/// <summary>
		/// Holder of the "Gestion" component that receives CurrentSaveName and the LoadGame,
		/// DisplayAll and SaveGame calls.
		/// </summary>
		public GameObject TargetGestion;
		public int IndexSave;
		/// <summary>
		/// Original localScale, boxed as an object, so reading it goes through runtime property
		/// lookups and casts.
		/// </summary>
		private object ScaleZero;
		/// <summary>
		/// Carries the legacy Animation clips AnimationName, "Credits" and "BlackFadeOut".
		/// </summary>
		public GameObject TargetCamera;
		/// <summary>
		/// Its layer is 16 while a camera transition runs and 2 otherwise, and TriggerMouseExit
		/// reads it to keep the lights on during a transition.
		/// </summary>
		public GameObject Fondu;
		/// <summary>
		/// Used as the camera clip name, as the base name of the ".data" file checked in
		/// AnimeCamera, and as the argument passed to ConfirmDelete.
		/// </summary>
		public string AnimationName;
		/// <summary>
		/// Assigned from "Conteneur Camera Pour Anime" in both coroutines just before its
		/// "EffetCameraMenu" clip is driven.
		/// </summary>
		private GameObject PointeurSurAnimeCameraMenu;

		public RolloverMainMenu()
		{
			AnimationName = string.Empty;
		}

		public virtual void Update()
		{
		}

		/// <summary>
		/// Polled from outside this class: it turns hover into a single TriggerMouseEnter call and
		/// forwards the cursor's press and release.
		/// </summary>
		public virtual void TriggerMouseOver()
		{
			if (LinkedLight != null)
			{
				
				// A lit light means the enter has already happened, so repeated calls do not
				// replay the sound.
				if (!LinkedLight.enabled)
				{
					
					if (!Reference.Find("Conteneur Anime").animation.isPlaying || Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
					{
						TriggerMouseEnter();
					}
				}
			
			}
			// The press and release are forwarded even when LinkedLight is null, and each of those
			// handlers applies the gate again itself.
			if (CustomCursor.GenericDown())
			{
				MethodOnMouseDown();
			}
			if (CustomCursor.GenericUp())
			{
				MethodOnMouseUp();
			}
		}

		/// <summary>
		/// TriggerMouseOver already checks the gate, but it is tested again here because this
		/// method can also be called on its own.
		/// </summary>
		public virtual void TriggerMouseEnter()
		{
			
			if (!Reference.Find("Conteneur Anime").animation.isPlaying || Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
			{

				// LinkedLight2 is only touched when LinkedLight is set, so both lights are
				// expected to be assigned together.
				if (LinkedLight != null)
				{
					LinkedLight.enabled = true;
					LinkedLight2.enabled = true;
				}
				if (Reference.Find("AudioSource RollOverTitle 01"))
				{
					
					// If the first rollover source is still busy, the second one plays instead, so
					// two rollovers in quick succession can overlap.
					if (!Reference.Find("AudioSource RollOverTitle 01").audio.isPlaying)
					{
						
						Reference.Find("AudioSource RollOverTitle 01").audio.Play();
					}
					else
					{
						Reference.Find("AudioSource RollOverTitle 02").audio.Play();
					}
				}
				// Each axis becomes its original value plus 20 percent, for example x from 2 to 2
				// + 2*0.2 = 2.4; because ScaleZero is the base, repeated enters do not stack.
				object value = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(ScaleZero, "x"), RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(ScaleZero, "x"), 0.2f));
				// localScale returns a copy, so the changed copy has to be written back after each
				// axis.
				Vector3 vector = transform.localScale;
				object obj = RuntimeServices.Coerce(value, typeof(float));
				vector.x = (float) obj;
				transform.localScale = vector;
				object value2 = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(ScaleZero, "y"), RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(ScaleZero, "y"), 0.2f));
				Vector3 vector3 = transform.localScale;
				object obj2 = RuntimeServices.Coerce(value2, typeof(float));
				vector3.y = (float) obj2;
				transform.localScale = vector3;
				object value3 = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(ScaleZero, "z"), RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(ScaleZero, "z"), 0.2f));
				Vector3 vector5 = transform.localScale;
				object obj3 = RuntimeServices.Coerce(value3, typeof(float));
				vector5.z = (float) obj3;
				transform.localScale = vector5;
			}
		}

		/// <summary>
		/// Undoes TriggerMouseEnter under the same gate, and ReverseAnime also calls it on the
		/// three slots.
		/// </summary>
		public virtual void TriggerMouseExit()
		{
			if (!Reference.Find("Conteneur Anime").animation.isPlaying || Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
			{
				
				if (LinkedLight != null)
				{
					
					if (Fondu != null)
					{
						
						// While Fondu is on layer 16 a transition is running, so the lights stay
						// on and the entry stays highlighted.
						if (Fondu.gameObject.layer != 16)
						{
							
							LinkedLight.enabled = false;
							LinkedLight2.enabled = false;
						}
					}
					else
					{
						LinkedLight.enabled = false;
						LinkedLight2.enabled = false;
					}
				}
				// The scale goes back to exactly the value captured in Awake, which removes the 20
				// percent growth.
				transform.localScale = (Vector3) ScaleZero;
			}
		}

		/// <summary>
		/// The press only arms Antirepet, and all of the work happens on the matching release.
		/// </summary>
		public virtual void MethodOnMouseDown()
		{
			if (!Reference.Find("Conteneur Anime").animation.isPlaying || Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
			{
				
				if (!Antirepet)
				{
					Antirepet = true;
				}
			}
		}

		/// <summary>
		/// A release acts only when the gate passes and Antirepet was armed. Several name branches
		/// can run, followed by the click sound, and then Antirepet is disarmed.
		/// </summary>
		public virtual void MethodOnMouseUp()
		{
			if (!Reference.Find("Conteneur Anime").animation.isPlaying || Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
			{
				
				if (Antirepet)
				{
					
					if (LinkedLight != null)
					{
						// The slot and Poubelle colliders get a far-off center, and ReverseAnime
						// later puts them back to their rest values.
						RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3(666f, 666f, 666f));
						// The coroutine keeps running across frames after this handler returns,
						// and it takes away input until the camera clip has finished.
						StartCoroutine(AnimeCamera());
					}
					if (gameObject.name == "Quit")
					{
						// The overlay pieces are raised to half alpha and moved to layer 16, and
						// every menu collider, Quit included, is moved away.
						Color value = Reference.Find("FondNoirInput").guiTexture.color;
						value.a = 0.5f;
						Reference.Find("FondNoirInput").guiTexture.color = value;
						Reference.Find("FondNoirInput").layer = 16;
						Color value2 = Reference.Find("Confirmation").guiTexture.color;
						value2.a = 0.5f;
						Reference.Find("Confirmation").guiTexture.color = value2;
						Reference.Find("Confirmation").layer = 16;
						Color value3 = Reference.Find("Yes").guiTexture.color;
						value3.a = 0.5f;
						Reference.Find("Yes").guiTexture.color = value3;
						Reference.Find("Yes").layer = 16;
						Color value4 = Reference.Find("No").guiTexture.color;
						value4.a = 0.5f;
						Reference.Find("No").guiTexture.color = value4;
						Reference.Find("No").layer = 16;
						RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Quit").collider, "center", new Vector3(666f, 666f, 666f));
						RuntimeServices.SetProperty(Reference.Find("Credits").collider, "center", new Vector3(666f, 666f, 666f));
					}
					if (gameObject.name == "Credits")
					{
						
						// When "Credits" is not playing it starts forward from zero; when it is
						// mid-play only the speed is set to 1, so a reversal continues from its
						// current time.
						if (!TargetCamera.animation.IsPlaying("Credits") || !(TargetCamera.animation["Credits"].time >= 0))
						{
							TargetCamera.animation["Credits"].speed = 1f;
							TargetCamera.animation["Credits"].time = 0f;
							TargetCamera.animation.Play("Credits");
						}
						else
						{
							TargetCamera.animation["Credits"].speed = 1f;
						}
					}
					if (gameObject.name == "Texte Credit")
					{
						
						if (!TargetCamera.animation.IsPlaying("Credits") || !(TargetCamera.animation["Credits"].time >= 0))
						{
							// The mirror of the branch above: it starts at the clip's length with
							// speed -1 so the credits run backward toward the start.
							TargetCamera.animation["Credits"].speed = -1f;
							TargetCamera.animation["Credits"].time = TargetCamera.animation["Credits"].length;
							TargetCamera.animation.Play("Credits");
						}
						else
						{
							TargetCamera.animation["Credits"].speed = -1f;
						}
					}
					if (gameObject.name == "Poubelle01" || gameObject.name == "Poubelle02" || gameObject.name == "Poubelle03")
					{
						
						// Runs only while the Quit collider center is zero, which holds when the
						// menu is open and not after the Quit branch or a load has moved it.
						if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("Quit").collider, "center"), new Vector3(0f, 0f, 0f)))
						{
							RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3(666f, 666f, 666f));
							RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3(666f, 666f, 666f));
							RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3(666f, 666f, 666f));
							RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3(666f, 666f, 666f));
							RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3(666f, 666f, 666f));
							RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3(666f, 666f, 666f));
							RuntimeServices.SetProperty(Reference.Find("Quit").collider, "center", new Vector3(666f, 666f, 666f));
							RuntimeServices.SetProperty(Reference.Find("Credits").collider, "center", new Vector3(666f, 666f, 666f));
							// ConfirmDelete is looked up on whichever MonoBehaviour GetComponent
							// returns first on WorldOperator, and receives AnimationName.
							UnityRuntimeServices.Invoke(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "ConfirmDelete", new object[1]
							{
								AnimationName
							}, typeof(MonoBehaviour));
						}
					}
					// The click sound plays on every armed release that passes the gate, whether
					// or not a name branch matched.
					Reference.Find("AudioSource Clic").audio.Play();
					Antirepet = false;
				}
			}
		}

		/// <summary>
		/// Locks input and brings FadeCam to depth 23, above the 20 and 21 given to the Gestion
		/// cameras later on, then plays the camera clip. Afterwards it either resumes a saved game
		/// shown over the menu or loads the level.
		/// </summary>
		public virtual IEnumerator AnimeCamera()
		{
			Fondu.gameObject.layer = 16;
			if (Reference.Find("FadeCam"))
			{
				Reference.Find("FadeCam").camera.depth = 23f;
			}
			// Turning off ClicEnabled closes the third part of the gate for every entry.
			RuntimeServices.SetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled", false);
			CustomCursor.SetActive(false);
			MouseColliderManager.SetActive(false);
			// CrossFade blends from whatever TargetCamera is playing, while the other branch only
			// sets speed to 1 so a reversed clip turns forward from where it is.
			if (!TargetCamera.animation.IsPlaying(AnimationName) || !(TargetCamera.animation[AnimationName].time >= 0))
			{
				TargetCamera.animation[AnimationName].speed = 1f;
				TargetCamera.animation[AnimationName].time = 0f;
				TargetCamera.animation.CrossFade(AnimationName);
			}
			else
			{
				TargetCamera.animation[AnimationName].speed = 1f;
			}
			if (Reference.Find("AudioSource SelectGameTitle"))
			{
				Reference.Find("AudioSource SelectGameTitle").audio.Play();
			}
			// isPlaying is true while any clip on TargetCamera runs, so this waits for all of them
			// and not only AnimationName.
			while (TargetCamera.animation.isPlaying)
			{
				yield return null;
			}
			// The path is the data folder plus a backslash and AnimationName with a ".data"
			// extension.
			if (System.IO.File.Exists(Application.dataPath + "\\" + AnimationName + ".data"))
			{
				PointeurSurAnimeCameraMenu = Reference.Find("Conteneur Camera Pour Anime");
				if (!PointeurSurAnimeCameraMenu.animation.IsPlaying("EffetCameraMenu") || !(PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time >= 0))
				{
					PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = 1f;
					PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time = 0f;
					PointeurSurAnimeCameraMenu.animation.Play("EffetCameraMenu");
				}
				else
				{
					PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = 1f;
				}
				// The save is named after this GameObject, so each slot object loads its own save.
				RuntimeServices.SetProperty(TargetGestion.GetComponent("Gestion"), "CurrentSaveName", gameObject.name);
				UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "LoadGame", new object[1]
				{
					gameObject.name
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "DisplayAll", new object[0], typeof(MonoBehaviour));
				// The depth is written through runtime lookups, and PropagateValueTypeChanges
				// writes the changed values back along the Gestion to camera chain in case any
				// link is a copied value.
				int num = 20;
				object gestion = TargetGestion.GetComponent("Gestion");
				object cameraPdv = UnityRuntimeServices.GetProperty(gestion, "TargetCameraPDV");
				object cameraPdvCamera = UnityRuntimeServices.GetProperty(cameraPdv, "camera");
				RuntimeServices.SetProperty(cameraPdvCamera, "depth", num);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]
				{
					new UnityRuntimeServices.MemberValueTypeChange(cameraPdv, "camera", cameraPdvCamera),
					new UnityRuntimeServices.MemberValueTypeChange(gestion, "TargetCameraPDV", cameraPdv)
				});
				int num2 = 21;
				object gestion2 = TargetGestion.GetComponent("Gestion");
				object cameraPdv2 = UnityRuntimeServices.GetProperty(gestion2, "TargetCameraPDV2");
				object cameraPdv2Camera = UnityRuntimeServices.GetProperty(cameraPdv2, "camera");
				RuntimeServices.SetProperty(cameraPdv2Camera, "depth", num2);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]
				{
					new UnityRuntimeServices.MemberValueTypeChange(cameraPdv2, "camera", cameraPdv2Camera),
					new UnityRuntimeServices.MemberValueTypeChange(gestion2, "TargetCameraPDV2", cameraPdv2)
				});
				if (!System.IO.File.Exists(Application.dataPath + "\\" + AnimationName + ".data"))
				{
					UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "SaveGame", new object[1]
					{
						gameObject.name
					}, typeof(MonoBehaviour));
				}
				// Same restart-or-continue rule as above: a fresh start from zero, or only the
				// speed set when the clip is already running.
				if (!TargetCamera.animation.IsPlaying("BlackFadeOut") || !(TargetCamera.animation["BlackFadeOut"].time >= 0))
				{
					TargetCamera.animation["BlackFadeOut"].speed = 1f;
					TargetCamera.animation["BlackFadeOut"].time = 0f;
					TargetCamera.animation.Play("BlackFadeOut");
				}
				else
				{
					TargetCamera.animation["BlackFadeOut"].speed = 1f;
				}
				while (TargetCamera.animation.isPlaying)
				{
					yield return null;
				}
				// Freezing time makes the loaded scene stand still; ReverseAnime sets it back to 1
				// before anything else.
				Time.timeScale = 0f;
				// Layer 2 ends the transition state that TriggerMouseExit checks, and input and
				// FadeCam are then restored.
				Fondu.gameObject.layer = 2;
				RuntimeServices.SetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled", true);
				CustomCursor.SetActive(true);
				MouseColliderManager.SetActive(true);
				if (Reference.Find("FadeCam"))
				{
					Reference.Find("FadeCam").camera.depth = -23f;
				}
			}
			else
			{
				// Clicks come back on here, but Fondu keeps layer 16 and the cursor and
				// MouseColliderManager stay inactive in this branch.
				RuntimeServices.SetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled", true);
				UnityRuntimeServices.Invoke(Reference.Find("WorldOperator").GetComponent("Gestion"), "LoadLevelWithFade", new object[1]
				{
					"Level_01_Darsh"
				}, typeof(MonoBehaviour));
				RuntimeServices.SetProperty(TargetGestion.GetComponent("Gestion"), "CurrentSaveName", gameObject.name);
				UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "LoadGame", new object[1]
				{
					gameObject.name
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "DisplayAll", new object[0], typeof(MonoBehaviour));
				if (!System.IO.File.Exists(Application.dataPath + "\\" + AnimationName + ".data"))
				{
					UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "SaveGame", new object[1]
					{
						gameObject.name
					}, typeof(MonoBehaviour));
				}
			}
		}

		/// <summary>
		/// Public entry that starts ReverseAnime as a coroutine; calling the IEnumerator method
		/// directly would run none of its body.
		/// </summary>
		public virtual void IntitReverseAnime()
		{
			StartCoroutine(ReverseAnime());
		}

		/// <summary>
		/// Replays the transition backward: it undoes the fade and menu effect, moves the Gestion
		/// cameras below the menu, runs the camera clip back to its start, and then gives input
		/// back.
		/// </summary>
		public virtual IEnumerator ReverseAnime()
		{
			// Legacy animations advance with scaled time, so without this the waits below would
			// never finish after the freeze set in AnimeCamera.
			Time.timeScale = 1f;
			Fondu.gameObject.layer = 16;
			RuntimeServices.SetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled", false);
			if (Reference.Find("FadeCam"))
			{
				Reference.Find("FadeCam").camera.depth = 23f;
			}
			PointeurSurAnimeCameraMenu = Reference.Find("Conteneur Camera Pour Anime");
			// Starts "EffetCameraMenu" at its end with speed -1, or only sets speed -1 when it is
			// already running.
			if (!PointeurSurAnimeCameraMenu.animation.IsPlaying("EffetCameraMenu") || !(PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time >= 0))
			{
				PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = -1f;
				PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time = PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].length;
				PointeurSurAnimeCameraMenu.animation.Play("EffetCameraMenu");
			}
			else
			{
				PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = -1f;
			}
			if (!TargetCamera.animation.IsPlaying("BlackFadeOut") || !(TargetCamera.animation["BlackFadeOut"].time >= 0))
			{
				TargetCamera.animation["BlackFadeOut"].speed = -1f;
				TargetCamera.animation["BlackFadeOut"].time = TargetCamera.animation["BlackFadeOut"].length;
				TargetCamera.animation.Play("BlackFadeOut");
			}
			else
			{
				TargetCamera.animation["BlackFadeOut"].speed = -1f;
			}
			// A clip running backward finishes at time zero, so the wait polls the time instead of
			// isPlaying.
			while (TargetCamera.animation["BlackFadeOut"].time > 0)
			{
				yield return null;
			}
			// Depths of -20 and -21 put the two Gestion cameras behind the menu camera, the
			// reverse of the 20 and 21 set in AnimeCamera.
			int num = -20;
			object gestion = TargetGestion.GetComponent("Gestion");
			object cameraPdv = UnityRuntimeServices.GetProperty(gestion, "TargetCameraPDV");
			object cameraPdvCamera = UnityRuntimeServices.GetProperty(cameraPdv, "camera");
			RuntimeServices.SetProperty(cameraPdvCamera, "depth", num);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]
			{
				new UnityRuntimeServices.MemberValueTypeChange(cameraPdv, "camera", cameraPdvCamera),
				new UnityRuntimeServices.MemberValueTypeChange(gestion, "TargetCameraPDV", cameraPdv)
			});
			int num2 = -21;
			object gestion2 = TargetGestion.GetComponent("Gestion");
			object cameraPdv2 = UnityRuntimeServices.GetProperty(gestion2, "TargetCameraPDV2");
			object cameraPdv2Camera = UnityRuntimeServices.GetProperty(cameraPdv2, "camera");
			RuntimeServices.SetProperty(cameraPdv2Camera, "depth", num2);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]
			{
				new UnityRuntimeServices.MemberValueTypeChange(cameraPdv2, "camera", cameraPdv2Camera),
				new UnityRuntimeServices.MemberValueTypeChange(gestion2, "TargetCameraPDV2", cameraPdv2)
			});
			// Same backward start for the camera clip, followed by a wait until its time reaches
			// zero.
			if (!TargetCamera.animation.IsPlaying(AnimationName) || !(TargetCamera.animation[AnimationName].time >= 0))
			{
				TargetCamera.animation[AnimationName].speed = -1f;
				TargetCamera.animation[AnimationName].time = TargetCamera.animation[AnimationName].length;
				TargetCamera.animation.Play(AnimationName);
			}
			else
			{
				TargetCamera.animation[AnimationName].speed = -1f;
			}
			while (TargetCamera.animation[AnimationName].time > 0)
			{
				yield return null;
			}
			// ClicEnabled and Fondu are reset before the TriggerMouseExit calls below, so their
			// gate passes and the lights are no longer held on by layer 16.
			RuntimeServices.SetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled", true);
			if (Reference.Find("FadeCam"))
			{
				Reference.Find("FadeCam").camera.depth = -23f;
			}
			Fondu.gameObject.layer = 2;
			// Each slot's own RolloverMainMenu is called through a runtime invoke so that its
			// lights and scale are reset.
			UnityRuntimeServices.Invoke(Reference.Find("Slot01").GetComponent("RolloverMainMenu"), "TriggerMouseExit", new object[0], typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(Reference.Find("Slot02").GetComponent("RolloverMainMenu"), "TriggerMouseExit", new object[0], typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(Reference.Find("Slot03").GetComponent("RolloverMainMenu"), "TriggerMouseExit", new object[0], typeof(MonoBehaviour));
			// The slot colliders return to center (0, 0, -5), and the Poubelle, Quit and Credits
			// colliders return to zero.
			RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3(0f, 0f, -5f));
			RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3(0f, 0f, -5f));
			RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3(0f, 0f, -5f));
			// A Poubelle collider is only put back when its renderer is shown, so a hidden
			// Poubelle stays unclickable.
			if (Reference.Find("Poubelle01").renderer.enabled)
			{
				RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3(0f, 0f, 0f));
			}
			if (Reference.Find("Poubelle02").renderer.enabled)
			{
				RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3(0f, 0f, 0f));
			}
			if (Reference.Find("Poubelle03").renderer.enabled)
			{
				RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3(0f, 0f, 0f));
			}
			// Putting the Quit center back to zero is what enables the Poubelle branch in
			// MethodOnMouseUp again.
			RuntimeServices.SetProperty(Reference.Find("Quit").collider, "center", new Vector3(0f, 0f, 0f));
			RuntimeServices.SetProperty(Reference.Find("Credits").collider, "center", new Vector3(0f, 0f, 0f));
			CustomCursor.SetActive(true);
			MouseColliderManager.SetActive(true);
		}

		/// <summary>
		/// Unity calls Awake before any of the hover handlers, so ScaleZero is set before
		/// TriggerMouseEnter or TriggerMouseExit read it.
		/// </summary>
		public virtual void Awake()
		{
			Main();
		}

		public virtual void Main()
		{
			// The scale the object starts with becomes the base for the 20 percent hover growth
			// and for the reset on exit.
			ScaleZero = gameObject.transform.localScale;
		}
	}
