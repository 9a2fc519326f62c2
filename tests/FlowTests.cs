// Part 001, the game's flow: intro, resolution scene, new game and continue, save and load, level loading, return to
// the title. Each test plays the start program's scenes through the stand-in's loop.
using System.IO;
using UnityEngine;
using Xunit;

public class FlowTests
{
	[Fact]
	public void IntroPlaysThenGoesToTheResolutionSceneOnAFirstRun()
	{
		Play.Game("Uncanny");
		Assert.Equal(1280, Screen.width);
		Play.Until(() => Application.loadedLevelName == "Scene Resolution", 12f);
		Assert.Contains("Uncanny", Host.Played);
	}

	[Fact]
	public void IntroAppliesTheSavedResolutionAndItsSkipKeyGoesToTheTitleWhenASlotExists()
	{
		Play.Game("Uncanny", null, () => { Play.WriteInts("Resolution.data", 800, 600); Play.WriteInts("Slot02.data"); });
		Assert.Equal(800, Screen.width);
		Assert.Equal(600, Screen.height);
		Host.Run(1f);
		Host.Press(KeyCode.Escape);
		Host.Step(2);
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void ResolutionSceneAppliesWithACountdownThatRevertsUnlessKeptThenSavesAndGoesToTheTitle()
	{
		Play.Game("Scene Resolution");
		Host.Run(3.1f);
		MenuButton small = null;
		foreach (MenuButton button in Object.FindObjectsOfType(typeof(MenuButton)))
			if (button.ResolutionValue == new Vector2(800, 600)) small = button;
		Play.Click(small.gameObject, Camera.main);
		Assert.Equal(800, Screen.width);
		Assert.Equal(1f, GameObject.Find("Confirmation Resolution").guiTexture.color.a);
		Host.Run(5.6f);
		ResolutionMenu menu = GameObject.Find("Titre Resolution Gestion").GetComponent<ResolutionMenu>();
		Assert.Same(menu.ChifresReso[5], menu.ResolutionTimer.guiTexture.texture);
		Host.Run(6.4f);
		Assert.Equal(1280, Screen.width);
		Assert.Equal(0f, GameObject.Find("Confirmation Resolution").guiTexture.color.a);

		Play.Click(small.gameObject, Camera.main);
		Host.Run(1f);
		Play.Click(GameObject.Find("Revert"));
		Host.Step(2);
		Assert.Equal(1280, Screen.width);
		Play.Click(small.gameObject, Camera.main);
		Host.Run(1f);
		Play.Click(GameObject.Find("KeepChange"));
		Host.Run(12f);
		Assert.Equal(800, Screen.width);

		Play.Click("BT APPLY", Camera.main);
		Play.Until(() => Application.loadedLevelName == "Start", 4f);
		Assert.Equal(new[] { 800, 600 }, Play.ReadInts("Resolution.data", 2));
	}

	[Fact]
	public void AnEmptySlotStartsANewGameInTheFirstLevel()
	{
		Gestion gestion = Play.NewGame("Slot01");
		Assert.Equal("Slot01", Play.Private<string>(gestion, "CurrentSaveName"));
		Assert.Same(GameObject.Find("Perso"), Play.Private<GameObject>(gestion, "PointeurSurPerso"));
		Assert.Equal(1, Play.ReadInts("Slot01.data", 57)[56]);
		Assert.True(File.Exists(Play.Save("Slot01_Keys.data")));
	}

	[Fact]
	public void ASavedSlotOpensTheMenuAndItsContinueButtonPlaysTheSavedLevel()
	{
		string folder = Play.NewSession();
		Play.NewGame("Slot03", folder);
		Play.Game("Start", folder);
		GameObject.Find("Slot03").GetComponent<RolloverMainMenu>().MethodOnMouseDown();
		GameObject.Find("Slot03").GetComponent<RolloverMainMenu>().MethodOnMouseUp();
		Play.Until(() => Time.timeScale == 0, 5f);
		Gestion gestion = Play.World;
		Assert.Equal("Slot03", Play.Private<string>(gestion, "CurrentSaveName"));
		Assert.Equal(20f, gestion.TargetCameraPDV.camera.depth);
		Assert.True(Play.Private<bool>(gestion, "ClicEnabled"));

		MenuButton next = GameObject.Find("3D- CONTINUE").GetComponent<MenuButton>();
		next.MouseDown();
		next.MouseUp();
		Play.Until(() => Application.loadedLevelName == "Level_01_Darsh" && gestion.FonduAuNoir.layer == 2, 20f);
	}

	[Fact]
	public void SaveGameAndLoadGameKeepTheLevelsCollectiblesAndKeys()
	{
		string folder = Play.NewSession();
		Gestion played = Play.NewGame("Slot02", folder);
		Play.Private<int[]>(played, "LevelArray")[1] = 42;
		Play.Private<int[]>(played, "CollectiblesArray")[1] = 5;
		Play.Private<KeyCode[]>(played, "ArrayInputName")[4] = KeyCode.Q;
		Play.Set(played, "InputStartButton", KeyCode.JoystickButton9);
		played.SaveGame("Slot02");

		Play.Game("Start", folder);
		Gestion loaded = Play.World;
		loaded.LoadGame("Slot02");
		Assert.Equal(42, Play.Private<int[]>(loaded, "LevelArray")[1]);
		Assert.Equal(5, Play.Private<int[]>(loaded, "CollectiblesArray")[1]);
		Assert.Equal(1, Play.Private<int>(loaded, "NextLevel"));
		Assert.Equal(KeyCode.Q, Play.Private<KeyCode[]>(loaded, "ArrayInputName")[4]);
		Assert.Equal(KeyCode.Q, CustomCursor.buttonArray[4]);
		Assert.Equal(KeyCode.JoystickButton9, OBNORIOAchievements.alternateSkipKey);
	}

	[Fact]
	public void LoadLevelWithFadeShowsTheLevelsTitleLoadsItAndHandsThePlayerOver()
	{
		Gestion gestion = Play.NewGame("Slot01");
		Host.AddScene("Level_02_Bralalia", Scenes.Level);
		Loader loader = gestion.FonduAuNoir.GetComponent<Loader>();
		gestion.LoadLevelWithFade("Level_02_Bralalia");
		gestion.LoadLevelWithFade("Level_01_Darsh");
		Assert.Equal("Level_02_Bralalia", loader.IndexLevel);
		Host.Step();
		Assert.Same(loader.TexturesLevelName[1], loader.TargetLevelName.guiTexture.texture);
		Assert.Equal(16, gestion.FonduAuNoir.layer);
		Play.Until(() => Application.loadedLevelName == "Level_02_Bralalia", 6f);
		Assert.NotNull(GameObject.Find("SpawnPoint"));
		Play.Until(() => gestion.FonduAuNoir.layer == 2, 8f);
		Assert.Null(GameObject.Find("SpawnPoint"));
		Assert.Same(GameObject.Find("Perso"), Play.Private<GameObject>(gestion, "PointeurSurPerso"));
		Assert.Equal(0f, loader.TargetFonduAuNoir.guiTexture.color.a);
		Assert.True(OBNORIOAchievements.instance.perfect);
	}

	[Fact]
	public void ReturningToTheTitleResetsTheGameAndTheCameraComesBackFromTheSlot()
	{
		Gestion played = Play.NewGame("Slot01");
		played.ConfirmTitle();
		played.Yes();
		Play.Until(() => Application.loadedLevelName == "Start" && GameObject.Find("WorldOperator") != null, 6f);
		Assert.NotSame(played, Play.World);
		Assert.NotNull(OBNORIOAchievements.instance);
		Host.Step(2);
		Assert.True(GameObject.Find("Conteneur Anime").animation.IsPlaying("Slot01"));
		Assert.Equal(-1f, GameObject.Find("Conteneur Anime").animation["Slot01"].speed);
		Play.Until(() => Play.Private<bool>(Play.World, "ClicEnabled"), 3f);
		Assert.Equal(new Vector3(0, 0, -5), ((BoxCollider)GameObject.Find("Slot01").collider).center);
	}

	[Fact]
	public void TheEndVideoAndTheResetButtonGoBackToTheTitle()
	{
		Play.Game("Start");
		Host.AddScene("Fin", () =>
		{
			PlayEndVideo video = Scenes.Obj("Video").AddComponent<PlayEndVideo>();
			video.Fondu = Scenes.Gui("Fondu");
			video.TargetVideo = new MovieTexture("Fin", 2f);
			video.TargetAudio = Scenes.Sound("Fin", video.gameObject, 2f);
		});
		Application.LoadLevel("Fin");
		Play.Until(() => Application.loadedLevelName == "Reset", 12f);
		Play.Until(() => Application.loadedLevelName == "Start", 1f);

		Host.AddScene("Credits", () =>
		{
			Scenes.MainCamera(null, -10);
			Scenes.Solid("Bouton Reset").AddComponent<ResetButton>();
		});
		Application.LoadLevel("Credits");
		Host.Step();
		Host.MousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
		Host.SetMouseButton(0, true);
		Host.Step();
		Host.SetMouseButton(0, false);
		Host.Step();
		Play.Until(() => Application.loadedLevelName == "Start", 1f);
	}
}
