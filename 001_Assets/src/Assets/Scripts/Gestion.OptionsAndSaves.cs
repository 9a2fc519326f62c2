using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.IO;

public partial class Gestion : MonoBehaviour
{
	public virtual void DisplayAll()
	{
		for (int index = 0; index < DisplayCurrentLevel.Length; index++)
			DisplayCurrentLevel[index].renderer.enabled = false;
		if (Application.loadedLevelName == "Start")
			DisplayCurrentLevel[NextLevel - 1].renderer.enabled = true;
		else if (Application.loadedLevel <= 12)
			DisplayCurrentLevel[Application.loadedLevel - 1].renderer.enabled = true;
		for (int index = 0; index < DisplayNumberArray.Length; index++)
			UnityRuntimeServices.Invoke(DisplayNumberArray[index].GetComponent("NumberDisplay"), "Display", new object[1]
			{
				LevelArray[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(DisplayNumberArray[index].GetComponent("NumberDisplay"), "LinkedLevelIndex"))]
			}, typeof(MonoBehaviour));
		for (int index = 0; index < DisplayCollectibleArray.Length; index++)
			UnityRuntimeServices.Invoke(DisplayCollectibleArray[index].GetComponent("CollectibleDisplay"), "Display", new object[1]
			{
				ReturnBinaryArray(CollectiblesArray[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(DisplayCollectibleArray[index].GetComponent("CollectibleDisplay"), "LinkedLevelIndex"))])
			}, typeof(MonoBehaviour));
		for (int index = 0; index < DisplayFresqueArray.Length; index++)
		{
			UnityRuntimeServices.Invoke(DisplayFresqueArray[index].GetComponent("BitMaterialSelector"), "Display", new object[1]
			{
				ReturnBinaryArray(CollectiblesArray[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(DisplayFresqueArray[index].GetComponent("BitMaterialSelector"), "LinkedLevelIndex"))])
			}, typeof(MonoBehaviour));
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(DisplayFresqueArray[index].GetComponent("BitMaterialSelector"), "LinkedLevelIndex"), MaxLevelIndex)))
				DisplayFresqueArray[index].renderer.material = VoidMaterial;
		}
		if (Application.loadedLevelName == "Start")
		{
			if (!(MidLevel == "Mid"))
			{
				UnityRuntimeServices.Invoke(DisplayNumberMain.GetComponent("NumberDisplay"), "Display", new object[1]
				{
					0
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(DisplayNumberBest.GetComponent("NumberDisplay"), "Display", new object[1]
				{
					LevelArray[NextLevel]
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(DisplayCollectibleMain.GetComponent("CollectibleDisplay"), "Display", new object[1]
				{
					ReturnBinaryArray(CollectiblesArray[NextLevel])
				}, typeof(MonoBehaviour));
			}
			else
				ExeptionDisplayStart();
		}
		else
		{
			UnityRuntimeServices.Invoke(DisplayNumberMain.GetComponent("NumberDisplay"), "Display", new object[1]
			{
				GetCollectibleCount()
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(DisplayNumberBest.GetComponent("NumberDisplay"), "Display", new object[1]
			{
				LevelArray[Application.loadedLevel]
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(DisplayCollectibleMain.GetComponent("CollectibleDisplay"), "Display", new object[1]
			{
				LevelCollectiblesEtatRare
			}, typeof(MonoBehaviour));
		}
		DisplayKeyCode();
		DisplayResolutions();
		if (Reference.Find("RenderToTexture"))
		{
			if (Application.loadedLevelName != "Level_12_FIN_Clem")
				LevelNameDisplay.renderer.material = LevelNameArray[Application.loadedLevel - 1];
			else
				LevelNameDisplay.renderer.material = LevelNameArray[11];
		}
		else
		{
			if (NextLevel > 0 && NextLevel < 13)
				LevelNameDisplay.renderer.material = LevelNameArray[NextLevel - 1];
			if (Application.loadedLevelName == "Level_12_FIN_Clem")
				LevelNameDisplay.renderer.material = LevelNameArray[11];
		}
		for (int index = 0; index < LevelCompleteArray.Length; index++)
		{
			if (LevelArray[index + 1] == 100 && CollectiblesArray[index + 1] == 0)
				LevelCompleteArray[index].renderer.enabled = true;
			else
				LevelCompleteArray[index].renderer.enabled = false;
		}
	}

	public virtual void DisplayQuality()
	{
		if (QualitySettings.currentLevel == QualityLevel.Fastest)
			SwitchFocusQuality(DisplayQualityArray[0]);
		if (QualitySettings.currentLevel == QualityLevel.Good)
			SwitchFocusQuality(DisplayQualityArray[1]);
		if (QualitySettings.currentLevel == QualityLevel.Fantastic)
			SwitchFocusQuality(DisplayQualityArray[2]);
		if (QualitySettings.currentLevel == QualityLevel.Simple)
			SwitchFocusQuality(DisplayQualityArray[3]);
	}

	public virtual void DisplayFocusBouton()
	{
		if (EtapeLevelEnd == 3)
		{
			FocusFresque[0].renderer.enabled = EtatFocusFresque == 1;
			FocusFresque[1].renderer.enabled = EtatFocusFresque == 1;
			FocusAchievement[0].renderer.enabled = AchievementManager.hasNewAchievement;
			FocusAchievement[1].renderer.enabled = AchievementManager.hasNewAchievement;
			EtapeLevelEnd++;
		}
		if (EtapeLevelEnd >= 3)
			return;
		FocusAchievement[0].renderer.enabled = false;
		FocusAchievement[1].renderer.enabled = false;
		FocusFresque[0].renderer.enabled = false;
		FocusFresque[1].renderer.enabled = false;
	}

	public virtual void SwitchFocusQuality(object Target)
	{
		for (int index = 0; index < DisplayQualityArray.Length; index++)
		{
			DisplayQualityArray[index].renderer.material = QualityMaterialOFF[index];
			if (RuntimeServices.EqualityOperator(Target, DisplayQualityArray[index]))
			{
				Material material = QualityMaterialON[index];
				object obj;
				RuntimeServices.SetProperty(obj = UnityRuntimeServices.GetProperty(Target, "renderer"), "material", material);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
				{
					new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", obj)
				});
			}
		}
	}

	public virtual void SwitchFocusResolution(object Target)
	{
		Resolution[] resolutions = Screen.resolutions;
		for (int index = 0; index < ToBeDisplayedArray.length; ++index)
		{
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(ToBeDisplayedArray[index], "transform"));
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is Transform))
					current = RuntimeServices.Coerce(current, typeof(Transform));
				Transform transform = (Transform)current;
				if (transform.gameObject.name == "Height mille")
				{
					UnityRuntimeServices.Invoke(transform.gameObject.GetComponent("NumberDisplay"), "Display", new object[1]
					{
						resolutions[index].height
					}, typeof(MonoBehaviour));
					UnityRuntimeServices.Update(enumerator, transform);
				}
				if (transform.gameObject.name == "Width mille")
				{
					UnityRuntimeServices.Invoke(transform.gameObject.GetComponent("NumberDisplay"), "Display", new object[1]
					{
						resolutions[index].width
					}, typeof(MonoBehaviour));
					UnityRuntimeServices.Update(enumerator, transform);
				}
			}
		}
		System.Collections.IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(Target, "transform"));
		while (enumerator1.MoveNext())
		{
			object current = enumerator1.Current;
			if (!(current is Transform))
				current = RuntimeServices.Coerce(current, typeof(Transform));
			Transform transform = (Transform)current;
			if (transform.gameObject.name == "Height un")
			{
				UnityRuntimeServices.Invoke(transform.gameObject.GetComponent("NumberDisplay"), "Display", new object[1]
				{
					UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Target, "GetComponent", new object[1]
					{
						"MenuButton"
					}), "ResolutionValue"), "y")
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Update(enumerator1, transform);
			}
			if (transform.gameObject.name == "Width un")
			{
				UnityRuntimeServices.Invoke(transform.gameObject.GetComponent("NumberDisplay"), "Display", new object[1]
				{
					UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Target, "GetComponent", new object[1]
					{
						"MenuButton"
					}), "ResolutionValue"), "x")
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Update(enumerator1, transform);
			}
		}
		StartCoroutine(DelayedResize(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Target, "GetComponent", new object[1]
		{
			"MenuButton"
		}), "ResolutionValue")));
	}

	public virtual System.Collections.IEnumerator DelayedResize(object TargetReso)
	{
		while (!RuntimeServices.EqualityOperator(Screen.currentResolution.width, UnityRuntimeServices.GetProperty(TargetReso, "x")) || !RuntimeServices.EqualityOperator(Screen.currentResolution.height, UnityRuntimeServices.GetProperty(TargetReso, "y")))
			yield return null;
		while (TargetCameraPDV.camera.nearClipPlane == 0.5f)
			yield return null;
		ResizeGui();
	}

	public virtual System.Collections.IEnumerator DelayedSave()
	{
		while (CurrentPDV == 4 && TargetCameraPDV.camera.depth > 0)
			yield return null;
		ResizeGui();
		FileStream output;
		if (!File.Exists(RuntimeServices.op_Addition(Application.dataPath, "\\Resolution.data")))
			output = new FileStream(RuntimeServices.op_Addition(Application.dataPath, "\\Resolution.data"), FileMode.Create);
		else
			output = new FileStream(RuntimeServices.op_Addition(Application.dataPath, "\\Resolution.data"), FileMode.Open);
		BinaryWriter binaryWriter = new BinaryWriter(output);
		binaryWriter.Write(Screen.currentResolution.width);
		binaryWriter.Write(Screen.currentResolution.height);
		binaryWriter.Close();
		output.Close();
	}

	public virtual void DisplayResolutions()
	{
		DisplayQuality();
		if (ToBeDisplayedArray.length != 0)
			return;
		Resolution[] resolutions = Screen.resolutions;
		for (int index = 0; index < resolutions.Length; ++index)
		{
			Conteneur = (GameObject) UnityEngine.Object.Instantiate(PrefabResolution, TitreResolution.transform.position - new Vector3(0.0f, 0.25f + index * 0.1f - Mathf.Floor(resolutions.Length) / 2f * 0.1f * Mathf.Floor(Mathf.Floor(index) / (Mathf.Floor(resolutions.Length) / 2f)), 0.3f - Mathf.Floor(Mathf.Floor(index) / (Mathf.Floor(resolutions.Length) / 2f)) * 0.6f), PrefabResolution.transform.rotation);
			RuntimeServices.SetProperty(Conteneur.GetComponent("MenuButton"), "TargetGestion", gameObject);
			int width = resolutions[index].width;
			Component component;
			object target;
			RuntimeServices.SetProperty(target = UnityRuntimeServices.GetProperty(component = Conteneur.GetComponent("MenuButton"), "ResolutionValue"), "x", width);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
			{
				new UnityRuntimeServices.MemberValueTypeChange(component, "ResolutionValue", target)
			});
			int height = resolutions[index].height;
			Component component1;
			object target1;
			RuntimeServices.SetProperty(target1 = UnityRuntimeServices.GetProperty(component1 = Conteneur.GetComponent("MenuButton"), "ResolutionValue"), "y", height);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
			{
				new UnityRuntimeServices.MemberValueTypeChange(component1, "ResolutionValue", target1)
			});
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Conteneur.transform);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is Transform))
					current = RuntimeServices.Coerce(current, typeof(Transform));
				Transform transform = (Transform)current;
				if (transform.gameObject.name == "Height mille")
				{
					UnityRuntimeServices.Invoke(transform.gameObject.GetComponent("NumberDisplay"), "Display", new object[1]
					{
						resolutions[index].height
					}, typeof(MonoBehaviour));
					UnityRuntimeServices.Update(enumerator, transform);
				}
				if (transform.gameObject.name == "Width mille")
				{
					UnityRuntimeServices.Invoke(transform.gameObject.GetComponent("NumberDisplay"), "Display", new object[1]
					{
						resolutions[index].width
					}, typeof(MonoBehaviour));
					UnityRuntimeServices.Update(enumerator, transform);
				}
			}
			Conteneur.renderer.enabled = true;
			Conteneur.layer = 18;
			ToBeDisplayedArray.Push(Conteneur);
			if (resolutions[index].width == Screen.currentResolution.width && resolutions[index].height == Screen.currentResolution.height)
			{
				System.Collections.IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(Conteneur.transform);
				while (enumerator1.MoveNext())
				{
					object current = enumerator1.Current;
					if (!(current is Transform))
						current = RuntimeServices.Coerce(current, typeof(Transform));
					Transform transform = (Transform)current;
					if (transform.gameObject.name == "Height un")
					{
						UnityRuntimeServices.Invoke(transform.gameObject.GetComponent("NumberDisplay"), "Display", new object[1]
						{
							resolutions[index].height
						}, typeof(MonoBehaviour));
						UnityRuntimeServices.Update(enumerator1, transform);
					}
					if (transform.gameObject.name == "Width un")
					{
						UnityRuntimeServices.Invoke(transform.gameObject.GetComponent("NumberDisplay"), "Display", new object[1]
						{
							resolutions[index].width
						}, typeof(MonoBehaviour));
						UnityRuntimeServices.Update(enumerator1, transform);
					}
				}
			}
		}
	}

	public virtual void LoadGame(object SaveName)
	{
		object path = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(Application.dataPath, "\\"), SaveName), ".data");
		if (File.Exists((string) path))
		{
			FileStream baseStream = new FileStream((string) path, FileMode.Open, FileAccess.Read);
			BinaryReader binaryReader = new BinaryReader(baseStream);
			for (int index = 0; index < LevelArray.Length; index++)
				LevelArray[index] = binaryReader.ReadInt32();
			for (int index = 0; index < CollectiblesArray.Length; index++)
				CollectiblesArray[index] = binaryReader.ReadInt32();
			NextLevel = binaryReader.ReadInt32();
			NextRepop.x = binaryReader.ReadInt32();
			NextRepop.y = binaryReader.ReadInt32();
			MaxLevelIndex = binaryReader.ReadInt32();
			EndGame = binaryReader.ReadInt32();
			EtatFocusFresque = binaryReader.ReadInt32();
			if (binaryReader.ReadInt32() == 1)
				MidLevel = "Mid";
			else
				MidLevel = string.Empty;
			binaryReader.Close();
			baseStream.Close();
			LoadKeys(SaveName);
		}
	}

	public virtual void LoadKeys(object SaveName)
	{
		object path = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(Application.dataPath, "\\"), SaveName), "_Keys.data");
		if (File.Exists((string) path))
		{
			FileStream baseStream = new FileStream((string) path, FileMode.Open, FileAccess.Read);
			BinaryReader binaryReader = new BinaryReader(baseStream);
			for (int index = 0; index < ArrayAxisName.Length; index++)
			{
				ArrayAxisName[index] = binaryReader.ReadString();
				CustomCursor.axisArray[index] = ArrayAxisName[index];
			}
			for (int index = 0; index < ArrayInputName.Length; index++)
			{
				ArrayInputName[index] = (KeyCode) Enum.Parse(typeof(KeyCode), binaryReader.ReadString());
				CustomCursor.buttonArray[index] = ArrayInputName[index];
			}
			CustomCursor.alternateClickButton = ArrayInputName[1];
			binaryReader.Close();
			baseStream.Close();
			LoadInputStart();
		}
	}

	public virtual void LoadInputStart()
	{
		string path = RuntimeServices.op_Addition(Application.dataPath, "\\_InputStart.data");
		if (File.Exists(path))
		{
			FileStream baseStream = new FileStream(path, FileMode.Open, FileAccess.Read);
			BinaryReader binaryReader = new BinaryReader(baseStream);
			InputStartButton = (KeyCode) Enum.Parse(typeof(KeyCode), binaryReader.ReadString());
			OBNORIOAchievements.alternateSkipKey = InputStartButton;
			binaryReader.Close();
			baseStream.Close();
		}
	}

	public virtual void SaveKeys(object SaveName)
	{
		object path = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(Application.dataPath, "\\"), SaveName), "_Keys.data");
		FileStream output;
		if (!File.Exists((string) path))
			output = new FileStream((string) path, FileMode.Create);
		else
			output = new FileStream((string) path, FileMode.Open);
		BinaryWriter binaryWriter = new BinaryWriter(output);
		for (int index = 0; index < ArrayAxisName.Length; index++)
			binaryWriter.Write(ArrayAxisName[index]);
		for (int index = 0; index < ArrayInputName.Length; index++)
			binaryWriter.Write(ArrayInputName[index].ToString());
		binaryWriter.Close();
		output.Close();
		SaveInputStart();
	}

	public virtual void SaveInputStart()
	{
		string path = RuntimeServices.op_Addition(Application.dataPath, "\\_InputStart.data");
		FileStream output;
		if (!File.Exists(path))
			output = new FileStream(path, FileMode.Create);
		else
			output = new FileStream(path, FileMode.Open);
		BinaryWriter binaryWriter = new BinaryWriter(output);
		binaryWriter.Write(InputStartButton.ToString());
		binaryWriter.Close();
		output.Close();
	}

	public virtual void SaveGame(object SaveName)
	{
		object path = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(Application.dataPath, "\\"), SaveName), ".data");
		FileStream output;
		if (!File.Exists((string) path))
			output = new FileStream((string) path, FileMode.Create);
		else
			output = new FileStream((string) path, FileMode.Open);
		BinaryWriter binaryWriter = new BinaryWriter(output);
		for (int index = 0; index < LevelArray.Length; index++)
			binaryWriter.Write(LevelArray[index]);
		for (int index = 0; index < CollectiblesArray.Length; index++)
			binaryWriter.Write(CollectiblesArray[index]);
		if (!LevelEnd)
		{
			if (Application.loadedLevelName != "Start")
				binaryWriter.Write(Application.loadedLevel);
			else
				binaryWriter.Write(NextLevel);
			if (MidLevel == "Mid")
				binaryWriter.Write(Mathf.RoundToInt(CurentRepop.x));
			else
				binaryWriter.Write(Mathf.RoundToInt(transform.position.x));
			if (MidLevel == "Mid")
				binaryWriter.Write(Mathf.RoundToInt(CurentRepop.y));
			else
				binaryWriter.Write(Mathf.RoundToInt(transform.position.y));
		}
		else
		{
			if (Application.loadedLevelName != "Level_12_FIN_Clem")
				binaryWriter.Write(Application.loadedLevel + 1);
			else
				binaryWriter.Write(1);
			binaryWriter.Write(Mathf.RoundToInt(transform.position.x));
			binaryWriter.Write(Mathf.RoundToInt(transform.position.y));
		}
		binaryWriter.Write(MaxLevelIndex);
		binaryWriter.Write(EndGame);
		binaryWriter.Write(EtatFocusFresque);
		if (MidLevel == "Mid")
			binaryWriter.Write(1);
		else
			binaryWriter.Write(0);
		binaryWriter.Close();
		output.Close();
		SaveKeys(SaveName);
		if (!(Application.loadedLevelName != "Start"))
			return;
		AchievementManager.NotifySave();
	}

	public virtual void FadeOutAll()
	{
		AudioSourceHandler.FadeOutMusic(DEATH_MUSIC_FADE);
		AudioSourceHandler.customMusicScale = 1;
		AudioSourceHandler.customSfxScale = 1;
	}

	public virtual System.Collections.IEnumerator ParalelFadeIn(object TargetFadeIn, object DeltaVolume)
	{
		if (RuntimeServices.EqualityOperator(DeltaVolume, 0))
			DeltaVolume = 0.01f;
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(TargetFadeIn, "gameObject"), "transform"), "eulerAngles"), "z"), 0))
		{
			while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(TargetFadeIn, "volume"), 1)))
			{
				RuntimeServices.SetProperty(TargetFadeIn, "volume", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(TargetFadeIn, "volume"), DeltaVolume));
				yield return new WaitForSeconds(0.01f);
			}
		}
		else
		{
			while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(TargetFadeIn, "volume"), UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(TargetFadeIn, "gameObject"), "transform"), "eulerAngles"), "z"))))
			{
				RuntimeServices.SetProperty(TargetFadeIn, "volume", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(TargetFadeIn, "volume"), DeltaVolume));
				yield return new WaitForSeconds(0.01f);
			}
		}
	}
}
