using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

    [Serializable]
	public class RolloverMainMenu : MonoBehaviour
	{
		public Light LinkedLight;
		public Light LinkedLight2;
		private bool Antirepet;
		public GameObject TargetGestion;
		public int IndexSave;
		private object ScaleZero;
		public GameObject TargetCamera;
		public GameObject Fondu;
		public string AnimationName;
		private GameObject PointeurSurAnimeCameraMenu;

		public RolloverMainMenu()
		{
			AnimationName = string.Empty;
		}

		public virtual void Update()
		{
		}

		public virtual void TriggerMouseOver()
		{
			if (LinkedLight != (UnityEngine.Object) null)
			{
				
				if (!LinkedLight.enabled)
				{
					
					if (!Reference.Find("Conteneur Anime").animation.isPlaying || (bool)Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
					{
						TriggerMouseEnter();
					}
				}
			
			}
			if (CustomCursor.GenericDown())
			{
				MethodOnMouseDown();
			}
			if (CustomCursor.GenericUp())
			{
				MethodOnMouseUp();
			}
		}

		public virtual void TriggerMouseEnter()
		{
			
			if (!Reference.Find("Conteneur Anime").animation.isPlaying || (bool)Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
			{

				if (LinkedLight != (UnityEngine.Object) null)
				{
					LinkedLight.enabled = true;
					LinkedLight2.enabled = true;
				}
				if (Reference.Find("AudioSource RollOverTitle 01"))
				{
					
					if (!Reference.Find("AudioSource RollOverTitle 01").audio.isPlaying)
					{
						
						Reference.Find("AudioSource RollOverTitle 01").audio.Play();
					}
					else
					{
						Reference.Find("AudioSource RollOverTitle 02").audio.Play();
					}
				}
				object value = RuntimeServices.InvokeBinaryOperator("op_Addition", (object) UnityRuntimeServices.GetProperty(ScaleZero, "x"), (object) RuntimeServices.InvokeBinaryOperator("op_Multiply", (object) UnityRuntimeServices.GetProperty(ScaleZero, "x"), (object) 0.2f));
				Vector3 vector = transform.localScale;
				object obj = RuntimeServices.Coerce(value, typeof(float));
				vector.x = (float) obj;
				transform.localScale = vector;
				object value2 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object) UnityRuntimeServices.GetProperty(ScaleZero, "y"), (object) RuntimeServices.InvokeBinaryOperator("op_Multiply", (object) UnityRuntimeServices.GetProperty(ScaleZero, "y"), (object) 0.2f));
				Vector3 vector3 = transform.localScale;
				object obj2 = RuntimeServices.Coerce(value2, typeof(float));
				vector3.y = (float) obj2;
				transform.localScale = vector3;
				object value3 = RuntimeServices.InvokeBinaryOperator("op_Addition", (object) UnityRuntimeServices.GetProperty(ScaleZero, "z"), (object) RuntimeServices.InvokeBinaryOperator("op_Multiply", (object) UnityRuntimeServices.GetProperty(ScaleZero, "z"), (object) 0.2f));
				Vector3 vector5 = transform.localScale;
				object obj3 = RuntimeServices.Coerce(value3, typeof(float));
				vector5.z = (float) obj3;
				transform.localScale = vector5;
			}
		}

		public virtual void TriggerMouseExit()
		{
			if (!Reference.Find("Conteneur Anime").animation.isPlaying || (bool)Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
			{
				
				if (LinkedLight != (UnityEngine.Object) null)
				{
					
					if (Fondu != (UnityEngine.Object) null)
					{
						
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
				transform.localScale = (Vector3) ScaleZero;
			}
		}

		public virtual void MethodOnMouseDown()
		{
			if (!Reference.Find("Conteneur Anime").animation.isPlaying || (bool)Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
			{
				
				if (!Antirepet)
				{
					Antirepet = true;
				}
			}
		}

		public virtual void MethodOnMouseUp()
		{
			if (!Reference.Find("Conteneur Anime").animation.isPlaying || (bool)Reference.Find("Conteneur Anime").animation.IsPlaying("Credits") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled"), true))
			{
				
				if (Antirepet)
				{
					
					if (LinkedLight != (UnityEngine.Object) null)
					{
						RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						StartCoroutine(AnimeCamera());
					}
					if (gameObject.name == "Quit")
					{
						float num = 0.5f;
						Color value = Reference.Find("FondNoirInput").guiTexture.color;
						value.a = num;
						Reference.Find("FondNoirInput").guiTexture.color = value;
						Reference.Find("FondNoirInput").layer = 16;
						float num2 = 0.5f;
						Color value2 = Reference.Find("Confirmation").guiTexture.color;
						value2.a = num2;
						Reference.Find("Confirmation").guiTexture.color = value2;
						Reference.Find("Confirmation").layer = 16;
						float num3 = 0.5f;
						Color value3 = Reference.Find("Yes").guiTexture.color;
						value3.a = num3;
						Reference.Find("Yes").guiTexture.color = value3;
						Reference.Find("Yes").layer = 16;
						float num4 = 0.5f;
						Color value4 = Reference.Find("No").guiTexture.color;
						value4.a = num4;
						Reference.Find("No").guiTexture.color = value4;
						Reference.Find("No").layer = 16;
						RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Quit").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
						RuntimeServices.SetProperty(Reference.Find("Credits").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
					}
					if (gameObject.name == "Credits")
					{
						
						if (!TargetCamera.animation.IsPlaying("Credits") || !(TargetCamera.animation["Credits"].time >= 0))
						{
							TargetCamera.animation["Credits"].speed = (float) 1;
							TargetCamera.animation["Credits"].time = (float) 0;
							TargetCamera.animation.Play("Credits");
						}
						else
						{
							TargetCamera.animation["Credits"].speed = (float) 1;
						}
					}
					if (gameObject.name == "Texte Credit")
					{
						
						if (!TargetCamera.animation.IsPlaying("Credits") || !(TargetCamera.animation["Credits"].time >= 0))
						{
							TargetCamera.animation["Credits"].speed = (float) -1;
							TargetCamera.animation["Credits"].time = TargetCamera.animation["Credits"].length;
							TargetCamera.animation.Play("Credits");
						}
						else
						{
							TargetCamera.animation["Credits"].speed = (float) -1;
						}
					}
					if (gameObject.name == "Poubelle01" || gameObject.name == "Poubelle02" || gameObject.name == "Poubelle03")
					{
						
						if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Reference.Find("Quit").collider, "center"), new Vector3((float) 0, (float) 0, (float) 0)))
						{
							RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
							RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
							RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
							RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
							RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
							RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
							RuntimeServices.SetProperty(Reference.Find("Quit").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
							RuntimeServices.SetProperty(Reference.Find("Credits").collider, "center", new Vector3((float) 666, (float) 666, (float) 666));
							UnityRuntimeServices.Invoke((MonoBehaviour) Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "ConfirmDelete", new object[1]
							{
								AnimationName
							}, typeof(MonoBehaviour));
						}
					}
					Reference.Find("AudioSource Clic").audio.Play();
					Antirepet = false;
				}
			}
		}

		public virtual IEnumerator AnimeCamera()
		{
			Fondu.gameObject.layer = 16;
			if (Reference.Find("FadeCam"))
			{
				Reference.Find("FadeCam").camera.depth = (float) 23;
			}
			RuntimeServices.SetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled", false);
			CustomCursor.SetActive(false);
			MouseColliderManager.SetActive(false);
			if (!TargetCamera.animation.IsPlaying(AnimationName) || !(TargetCamera.animation[AnimationName].time >= 0))
			{
				TargetCamera.animation[AnimationName].speed = (float) 1;
				TargetCamera.animation[AnimationName].time = (float) 0;
				TargetCamera.animation.CrossFade(AnimationName);
			}
			else
			{
				TargetCamera.animation[AnimationName].speed = (float) 1;
			}
			if (Reference.Find("AudioSource SelectGameTitle"))
			{
				Reference.Find("AudioSource SelectGameTitle").audio.Play();
			}
			while (TargetCamera.animation.isPlaying)
			{
				yield return null;
			}
			if (System.IO.File.Exists(Application.dataPath + "\\" + AnimationName + ".data"))
			{
				PointeurSurAnimeCameraMenu = Reference.Find("Conteneur Camera Pour Anime");
				if (!PointeurSurAnimeCameraMenu.animation.IsPlaying("EffetCameraMenu") || !(PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time >= 0))
				{
					PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = (float) 1;
					PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time = (float) 0;
					PointeurSurAnimeCameraMenu.animation.Play("EffetCameraMenu");
				}
				else
				{
					PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = (float) 1;
				}
				RuntimeServices.SetProperty(TargetGestion.GetComponent("Gestion"), "CurrentSaveName", gameObject.name);
				UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "LoadGame", new object[1]
				{
					gameObject.name
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "DisplayAll", new object[0], typeof(MonoBehaviour));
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
				if (!TargetCamera.animation.IsPlaying("BlackFadeOut") || !(TargetCamera.animation["BlackFadeOut"].time >= 0))
				{
					TargetCamera.animation["BlackFadeOut"].speed = (float) 1;
					TargetCamera.animation["BlackFadeOut"].time = (float) 0;
					TargetCamera.animation.Play("BlackFadeOut");
				}
				else
				{
					TargetCamera.animation["BlackFadeOut"].speed = (float) 1;
				}
				while (TargetCamera.animation.isPlaying)
				{
					yield return null;
				}
				Time.timeScale = (float) 0;
				Fondu.gameObject.layer = 2;
				RuntimeServices.SetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled", true);
				CustomCursor.SetActive(true);
				MouseColliderManager.SetActive(true);
				if (Reference.Find("FadeCam"))
				{
					Reference.Find("FadeCam").camera.depth = (float) (-23);
				}
			}
			else
			{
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

		public virtual void IntitReverseAnime()
		{
			StartCoroutine(ReverseAnime());
		}

		public virtual IEnumerator ReverseAnime()
		{
			Time.timeScale = (float) 1;
			Fondu.gameObject.layer = 16;
			RuntimeServices.SetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled", false);
			if (Reference.Find("FadeCam"))
			{
				Reference.Find("FadeCam").camera.depth = (float) 23;
			}
			PointeurSurAnimeCameraMenu = Reference.Find("Conteneur Camera Pour Anime");
			if (!PointeurSurAnimeCameraMenu.animation.IsPlaying("EffetCameraMenu") || !(PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time >= 0))
			{
				PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = (float) -1;
				PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].time = PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].length;
				PointeurSurAnimeCameraMenu.animation.Play("EffetCameraMenu");
			}
			else
			{
				PointeurSurAnimeCameraMenu.animation["EffetCameraMenu"].speed = (float) -1;
			}
			if (!TargetCamera.animation.IsPlaying("BlackFadeOut") || !(TargetCamera.animation["BlackFadeOut"].time >= 0))
			{
				TargetCamera.animation["BlackFadeOut"].speed = (float) -1;
				TargetCamera.animation["BlackFadeOut"].time = TargetCamera.animation["BlackFadeOut"].length;
				TargetCamera.animation.Play("BlackFadeOut");
			}
			else
			{
				TargetCamera.animation["BlackFadeOut"].speed = (float) -1;
			}
			while (TargetCamera.animation["BlackFadeOut"].time > 0)
			{
				yield return null;
			}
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
			if (!TargetCamera.animation.IsPlaying(AnimationName) || !(TargetCamera.animation[AnimationName].time >= 0))
			{
				TargetCamera.animation[AnimationName].speed = (float) -1;
				TargetCamera.animation[AnimationName].time = TargetCamera.animation[AnimationName].length;
				TargetCamera.animation.Play(AnimationName);
			}
			else
			{
				TargetCamera.animation[AnimationName].speed = (float) -1;
			}
			while (TargetCamera.animation[AnimationName].time > 0)
			{
				yield return null;
			}
			RuntimeServices.SetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "ClicEnabled", true);
			if (Reference.Find("FadeCam"))
			{
				Reference.Find("FadeCam").camera.depth = (float) (-23);
			}
			Fondu.gameObject.layer = 2;
			UnityRuntimeServices.Invoke(Reference.Find("Slot01").GetComponent("RolloverMainMenu"), "TriggerMouseExit", new object[0], typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(Reference.Find("Slot02").GetComponent("RolloverMainMenu"), "TriggerMouseExit", new object[0], typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(Reference.Find("Slot03").GetComponent("RolloverMainMenu"), "TriggerMouseExit", new object[0], typeof(MonoBehaviour));
			RuntimeServices.SetProperty(Reference.Find("Slot01").collider, "center", new Vector3((float) 0, (float) 0, (float) (-5)));
			RuntimeServices.SetProperty(Reference.Find("Slot02").collider, "center", new Vector3((float) 0, (float) 0, (float) (-5)));
			RuntimeServices.SetProperty(Reference.Find("Slot03").collider, "center", new Vector3((float) 0, (float) 0, (float) (-5)));
			if (Reference.Find("Poubelle01").renderer.enabled)
			{
				RuntimeServices.SetProperty(Reference.Find("Poubelle01").collider, "center", new Vector3((float) 0, (float) 0, (float) 0));
			}
			if (Reference.Find("Poubelle02").renderer.enabled)
			{
				RuntimeServices.SetProperty(Reference.Find("Poubelle02").collider, "center", new Vector3((float) 0, (float) 0, (float) 0));
			}
			if (Reference.Find("Poubelle03").renderer.enabled)
			{
				RuntimeServices.SetProperty(Reference.Find("Poubelle03").collider, "center", new Vector3((float) 0, (float) 0, (float) 0));
			}
			RuntimeServices.SetProperty(Reference.Find("Quit").collider, "center", new Vector3((float) 0, (float) 0, (float) 0));
			RuntimeServices.SetProperty(Reference.Find("Credits").collider, "center", new Vector3((float) 0, (float) 0, (float) 0));
			CustomCursor.SetActive(true);
			MouseColliderManager.SetActive(true);
		}

		public virtual void Awake()
		{
			Main();
		}

		public virtual void Main()
		{
			ScaleZero = gameObject.transform.localScale;
		}
	}
