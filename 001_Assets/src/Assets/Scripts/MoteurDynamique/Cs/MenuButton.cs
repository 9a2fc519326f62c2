/*
 * A 3D menu button that reacts to the pointer by growing, swapping materials, lighting a linked
 * light and playing sounds, and on release dispatches an action chosen by its Level string to a
 * controller on TargetGestion. TriggerMouseOver handles hover and polls press and release, and
 * TriggerMouseExit undoes the rollover. Awake records the rest scale that all rollover math reads.
 * Clicks and rollover feedback count only while the controller's PreviousPDV equals its
 * CurrentPDV. Controller members are reached by name at runtime, so a renamed member is not caught
 * at compile time.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MenuButton : MonoBehaviour
{
	/// <summary>
	/// Receives every dispatched action; some calls use its first MonoBehaviour and others the
	/// component named Gestion.
	/// </summary>
	public GameObject TargetGestion;

	/// <summary>
	/// A keyword such as PDV, Retry or Reso selects a built-in action, any other non-empty value is
	/// a scene name for ConfirmLevel, and empty quits the application.
	/// </summary>
	public string Level = String.Empty;

	/// <summary>
	/// Passed to SwitchPDV or GetInput when Level is PDV or Input.
	/// </summary>
	public int Index;

	/// <summary>
	/// Target resolution for Level Reso; components are truncated to int, so (1280.7, 720) requests
	/// 1280 by 720.
	/// </summary>
	public Vector2 ResolutionValue = new Vector2(0f, 0f);

	/// <summary>
	/// Set by a valid press and cleared by the release that acts, so a release without a matching
	/// press does nothing.
	/// </summary>
	private bool Antirepet;

	public int AssociatedPDV = 666;

	/// <summary>
	/// Rest scale captured in Main and held boxed, which is why rollover math goes through runtime
	/// operators on its x, y and z.
	/// </summary>
	private object ScaleZero;

	public Light linkedLight;

	/// <summary>
	/// Index 0 is the normal material restored on exit; index 1 is the highlight applied on enter.
	/// </summary>
	public Material[] MaterialRollover;

	/// <summary>
	/// Fraction of the rest scale added on rollover; 0 turns off both the scale and the light
	/// effect.
	/// </summary>
	public float ScalefactorRollover = 0.5f;

	public virtual void Update()
	{
	}

	/// <summary>
	/// Arms the click only while the controller's PreviousPDV equals CurrentPDV; a press while they
	/// differ is ignored.
	/// </summary>
	public virtual void MouseDown()
	{
		if (!Antirepet)
		{
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(TargetGestion.GetComponent(typeof(MonoBehaviour)), "PreviousPDV"), UnityRuntimeServices.GetProperty(TargetGestion.GetComponent(typeof(MonoBehaviour)), "CurrentPDV")))
			{
				Antirepet = true;
			}
		}
	}

	public virtual void MouseUp()
	{
		// Acts only if armed, ClicEnabled is true and the two PDV values still match; otherwise
		// Antirepet stays set for a later release.
		if (Antirepet && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(TargetGestion.GetComponent(typeof(MonoBehaviour)), "ClicEnabled"), true) && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(TargetGestion.GetComponent(typeof(MonoBehaviour)), "PreviousPDV"), UnityRuntimeServices.GetProperty(TargetGestion.GetComponent(typeof(MonoBehaviour)), "CurrentPDV")))
		{
			Antirepet = false;
			if (Reference.Find("AudioSource Clic"))
			{
				Reference.Find("AudioSource Clic").audio.Play();
			}
			// Keywords are tested in this order before the scene-name fallback, so a scene named
			// like a keyword cannot be loaded through this button.
			if (Level == "PDV")
			{
				UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "SwitchPDV", new object[]{Index}, typeof(MonoBehaviour));
			}
			else
			{
				if (Level == "Input")
				{
					UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "GetInput", new object[]{Index}, typeof(MonoBehaviour));
				}
				else
				{
					if (Level == "Retry")
					{
						// Retry from Start goes to ExeptionRetryStart, Level_12_FIN_Clem reloads
						// Level_12_Clem, and any other scene reloads itself.
						if (Application.loadedLevelName == "Start")
						{
							UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "ExeptionRetryStart", new object[0], typeof(MonoBehaviour));
						}
						else
						{
							if (Application.loadedLevelName != "Level_12_FIN_Clem")
							{
								UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "ConfirmLevel", new object[]{Application.loadedLevelName}, typeof(MonoBehaviour));
							}
							else
							{
								UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "ConfirmLevel", new object[]{"Level_12_Clem"}, typeof(MonoBehaviour));
							}
						}
					}
					else
					{
						if (Level == "CloseMenu")
						{
							// Outside Start, while LevelEnd is false, the menu simply closes; in
							// Start or once LevelEnd is true, LoadNextLevel runs instead.
							if (Application.loadedLevelName != "Start" && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(TargetGestion.GetComponent("Gestion"), "LevelEnd"), false))
							{
								UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "CloseMenu", new object[0], typeof(MonoBehaviour));
							}
							else
							{
								UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "LoadNextLevel", new object[0], typeof(MonoBehaviour));
							}
						}
						else
						{
							if (Level == "BackToStart")
							{
								UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "ConfirmTitle", new object[0], typeof(MonoBehaviour));
							}
							else
							{
								if (Level == "Reso")
								{
									// Saves the current screen size into the controller's
									// PreviousResolution, one axis at a time, before switching.
									int x = Screen.currentResolution.width;
									object previousResolutionX = UnityRuntimeServices.GetProperty(TargetGestion.GetComponent(typeof(MonoBehaviour)), "PreviousResolution");
									// SetProperty changes the fetched value;
									// PropagateValueTypeChanges writes the changed value back onto
									// the component's PreviousResolution.
									RuntimeServices.SetProperty(previousResolutionX, "x", x);
									UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(TargetGestion.GetComponent(typeof(MonoBehaviour)), "PreviousResolution", previousResolutionX)});
									int y = Screen.currentResolution.height;
									object previousResolutionY = UnityRuntimeServices.GetProperty(TargetGestion.GetComponent(typeof(MonoBehaviour)), "PreviousResolution");
									RuntimeServices.SetProperty(previousResolutionY, "y", y);
									UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(TargetGestion.GetComponent(typeof(MonoBehaviour)), "PreviousResolution", previousResolutionY)});
									// Switches to ResolutionValue in full screen, then tells the
									// controller this button now holds the resolution focus.
									Screen.SetResolution((int)ResolutionValue.x, (int)ResolutionValue.y, true);
									UnityRuntimeServices.Invoke(TargetGestion.GetComponent(typeof(MonoBehaviour)), "SwitchFocusResolution", new object[]{this.gameObject}, typeof(MonoBehaviour));
									// Every camera carrying a ResizeViewport component gets a near
									// clip plane of 0.5 after the change.
									UnityEngine.Object[] cameras = UnityEngine.Object.FindObjectsOfType(typeof(Camera));
									for (int i = 0; i < cameras.Length; i++)
									{
										if (RuntimeServices.ToBool(RuntimeServices.Invoke(cameras[i], "GetComponent", new object[]{"ResizeViewport"})))
										{
											float nearClip = 0.5f;
											UnityEngine.Object cameraObject = cameras[i];
											object cameraComponent = UnityRuntimeServices.GetProperty(cameraObject, "camera");
											RuntimeServices.SetProperty(cameraComponent, "nearClipPlane", nearClip);
											UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(cameraObject, "camera", cameraComponent), new UnityRuntimeServices.SliceValueTypeChange(cameras, i, cameraObject)});
										}
									}
									UnityRuntimeServices.Invoke(TargetGestion.GetComponent(typeof(MonoBehaviour)), "ConfirmResolution", new object[0], typeof(MonoBehaviour));
								}
								else
								{
									if (Level == "Fastest")
									{
										// Each quality keyword sets the matching QualityLevel and
										// moves the quality focus to this button.
										QualitySettings.currentLevel = QualityLevel.Fastest;
										UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "SwitchFocusQuality", new object[]{this.gameObject}, typeof(MonoBehaviour));
									}
									else
									{
										if (Level == "Simple")
										{
											QualitySettings.currentLevel = QualityLevel.Simple;
											UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "SwitchFocusQuality", new object[]{this.gameObject}, typeof(MonoBehaviour));
										}
										else
										{
											if (Level == "Good")
											{
												QualitySettings.currentLevel = QualityLevel.Good;
												UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "SwitchFocusQuality", new object[]{this.gameObject}, typeof(MonoBehaviour));
											}
											else
											{
												if (Level == "Fantastic")
												{
													QualitySettings.currentLevel = QualityLevel.Fantastic;
													UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "SwitchFocusQuality", new object[]{this.gameObject}, typeof(MonoBehaviour));
												}
												else
												{
													if (Level == "GoToStart")
													{
														// Moves the collider's center to (666, 666, 666) in
														// local space before GoFade runs.
														RuntimeServices.SetProperty(this.collider, "center", new Vector3(666f, 666f, 666f));
														UnityRuntimeServices.Invoke(TargetGestion.GetComponent(typeof(MonoBehaviour)), "GoFade", new object[0], typeof(MonoBehaviour));
													}
													else
													{
														if (Level == "Quiter")
														{
															UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "ConfirmQuit", new object[0], typeof(MonoBehaviour));
														}
														else
														{
															// An empty Level quits the application instead of
															// loading a scene.
															if (Level != String.Empty)
															{
																UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "ConfirmLevel", new object[]{Level}, typeof(MonoBehaviour));
															}
															else
															{
																Application.Quit();
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reapplies the rollover while the x scale differs from its grown target. With rest x 2 and
	/// factor 0.5 the target is 2 + 2 * 0.5 = 3, so once grown, TriggerMouseEnter and its sound are
	/// not repeated.
	/// </summary>
	public virtual void TriggerMouseOver()
	{
		if (!RuntimeServices.EqualityOperator(this.transform.localScale.x, RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(ScaleZero, "x"), RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(ScaleZero, "x"), ScalefactorRollover))))
		{
			TriggerMouseEnter();
		}
		// The Scene Resolution scene reads mouse button 0 directly; other scenes use
		// CustomCursor's GenericClick and GenericUp.
		if (Application.loadedLevelName != "Scene Resolution")
		{
			if (CustomCursor.GenericClick())
			{
				MouseDown();
			}
			if (CustomCursor.GenericUp())
			{
				MouseUp();
			}
		}
		else
		{
			if (Input.GetMouseButton(0))
			{
				MouseDown();
			}
			// Any frame without the button held calls MouseUp, which acts only if a press armed
			// Antirepet.
			if (!Input.GetMouseButton(0))
			{
				MouseUp();
			}
		}
	}

	public virtual void TriggerMouseEnter()
	{
		// Rollover feedback applies only while PreviousPDV equals CurrentPDV.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(TargetGestion.GetComponent(typeof(MonoBehaviour)), "PreviousPDV"), UnityRuntimeServices.GetProperty(TargetGestion.GetComponent(typeof(MonoBehaviour)), "CurrentPDV")))
		{
			if (MaterialRollover.Length != 0)
			{
				// Uses index 1, so a non-empty MaterialRollover needs at least two entries.
				this.gameObject.renderer.material = MaterialRollover[1];
				this.gameObject.BroadcastMessage("ParentRollover", SendMessageOptions.DontRequireReceiver);
			}
			if (ScalefactorRollover != 0f)
			{
				if (linkedLight != null)
				{
					linkedLight.intensity = 4f;
				}
				// Each axis becomes rest + rest * factor, so rest (1, 1, 1) with factor 0.5 gives
				// (1.5, 1.5, 1.5).
				object scaleX = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(ScaleZero, "x"), RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(ScaleZero, "x"), ScalefactorRollover));
				Vector3 localScaleX = this.transform.localScale;
				localScaleX.x = RuntimeServices.UnboxSingle(scaleX);
				this.transform.localScale = localScaleX;
				object scaleY = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(ScaleZero, "y"), RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(ScaleZero, "y"), ScalefactorRollover));
				Vector3 localScaleY = this.transform.localScale;
				localScaleY.y = RuntimeServices.UnboxSingle(scaleY);
				this.transform.localScale = localScaleY;
				object scaleZ = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(ScaleZero, "z"), RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(ScaleZero, "z"), ScalefactorRollover));
				Vector3 localScaleZ = this.transform.localScale;
				localScaleZ.z = RuntimeServices.UnboxSingle(scaleZ);
				this.transform.localScale = localScaleZ;
			}
			if (Reference.Find("AudioSource RollOver"))
			{
				Reference.Find("AudioSource RollOver").audio.Play();
			}
		}
	}

	public virtual void MouseExit()
	{
		// Restores material 0, and when the factor is non-zero also restores the rest scale and
		// turns the linked light off.
		if (MaterialRollover.Length != 0)
		{
			this.gameObject.renderer.material = MaterialRollover[0];
		}
		if (ScalefactorRollover != 0f)
		{
			if (linkedLight != null)
			{
				linkedLight.intensity = 0f;
			}
			this.transform.localScale = (Vector3)ScaleZero;
		}
	}

	public virtual void TriggerMouseExit()
	{
		MouseExit();
		// Unlike a bare MouseExit, this also notifies child objects through ParentRollout.
		this.gameObject.BroadcastMessage("ParentRollout", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Awake()
	{
		Main();
	}

	/// <summary>
	/// Must run before any rollover call, since every scale calculation reads the ScaleZero
	/// captured here.
	/// </summary>
	public virtual void Main()
	{
		// A GUITexture on the button is made fully transparent.
		if (this.guiTexture)
		{
			Color color = this.guiTexture.color;
			color.a = 0;
			this.guiTexture.color = color;
		}
		// Keeps the button across scene loads and tags it ButtonMenu3D.
		UnityEngine.Object.DontDestroyOnLoad(this);
		this.gameObject.tag = "ButtonMenu3D";
		ScaleZero = this.gameObject.transform.localScale;
		if (linkedLight != null)
		{
			linkedLight.intensity = 0f;
		}
	}
}
