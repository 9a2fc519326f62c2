// Part 001, the menus: the title screen, the in-game 3D menu, its options and dialogs, the music and the displays.
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Press(string button)
	{
		MenuButton menuButton = GameObject.Find(button).GetComponent<MenuButton>();
		menuButton.MouseDown();
		menuButton.MouseUp();
	}

	static void Key(KeyCode key)
	{
		Host.Press(key);
		Host.Step();
		Host.Release(key);
		Host.Step();
	}

	[Fact]
	public void TitleScreenShowsEachSlotsCompletionAndItsObjectsReactToTheCursor()
	{
		int[] complete = new int[61];
		for (int i = 1; i <= 12; i++) complete[i] = 100;
		complete[56] = 1; complete[59] = 12; complete[60] = 1;
		Play.Game("Start", null, () => Play.WriteInts("Slot02.data", complete));
		SaveSlotDisplay slots = GameObject.Find("THE TITLE").GetComponent<SaveSlotDisplay>();
		Assert.True(slots.Lights2[0].light.enabled);
		Assert.Same(slots.Textures[2], slots.Tetes[1].renderer.material.mainTexture);
		Assert.False(slots.NewGameArray[1].renderer.enabled);
		Assert.True(slots.Boules[1].transform.GetChild(0).renderer.enabled);
		NumberDisplay percent = slots.DisplayNumberArray[1].GetComponent<NumberDisplay>();
		Assert.Same(percent.Chifres1, percent.Cent.renderer.material);
		Assert.Same(percent.Chifres0, percent.OnesDisplay.renderer.material);
		Assert.Equal(Vector3.zero, ((BoxCollider)slots.PoubellesArray[1].collider).center);
		Assert.True(slots.NewGameArray[0].renderer.enabled);
		Assert.False(slots.PoubellesArray[0].renderer.enabled);

		GameObject slot = GameObject.Find("Slot01");
		Host.MousePosition = Camera.main.WorldToScreenPoint(slot.transform.position);
		Host.Step(2);
		Assert.True(slot.GetComponent<RolloverMainMenu>().LinkedLight.enabled);
		Assert.Equal(1.2f, slot.transform.localScale.x, 3);

		Play.Click("Quit", Camera.main);
		Assert.Equal(16, GameObject.Find("Confirmation").layer);
		Assert.Equal(new Vector3(666, 666, 666), ((BoxCollider)slot.collider).center);
		Play.Click(GameObject.Find("No"));
		Assert.Equal(2, GameObject.Find("Confirmation").layer);
		Assert.False(Host.QuitRequested);
		Play.Click(slot, Camera.main);
		Assert.Equal(new Vector3(666, 666, 666), ((BoxCollider)slot.collider).center);
	}

	[Fact]
	public void EscapeOpensAndClosesTheMenuWhoseButtonsMoveTheViewAndAct()
	{
		Gestion gestion = Play.NewGame("Slot01");
		Camera menu = gestion.TargetCameraPDV.camera;
		Key(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(20f, gestion.TargetCameraPDV.camera.depth);
		Assert.True(gestion.ComponentMenu[2].renderer.enabled);

		Play.Click("3D- PDV 2", menu);
		Host.Run(1.1f);
		Assert.Equal(gestion.PointsDeVue[2].transform.position, gestion.TargetCameraPDV.transform.position);
		Play.Click("3D- LVL 01", menu);
		Assert.Same(gestion.TextureLevelConfirm, gestion.ConfirmScreen.guiTexture.texture);
		Play.Click(gestion.ConfirmNo);
		Host.Step(5);
		Assert.Equal(string.Empty, Play.Private<string>(gestion, "CurrentConfirmation"));
		Assert.Equal(2, gestion.FonduAuNoir.layer);
		Play.Click("3D- RETOUR 2", menu);
		Host.Run(1.1f);
		Play.Click("3D- QUIT", menu);
		Assert.Equal("Quit", Play.Private<string>(gestion, "CurrentConfirmation"));
		Assert.Same(gestion.TextureQuitConfirm, gestion.ConfirmScreen.guiTexture.texture);
		Key(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Play.Click(gestion.ConfirmNo);
		Assert.Equal(0f, gestion.ConfirmScreen.guiTexture.color.a);
		Assert.False(Host.QuitRequested);

		Key(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(gestion.ComponentMenu[2].renderer.enabled);
		Key(KeyCode.JoystickButton7);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void OptionsSetTheQualityTheResolutionWithItsCountdownAndTheKeys()
	{
		Gestion gestion = Play.NewGame("Slot01");
		Camera menu = gestion.TargetCameraPDV.camera;
		Key(KeyCode.Escape);
		Play.Click("3D- PDV 4", menu);
		Host.Run(1.1f);
		Play.Click("3D- Fastest", menu);
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		Assert.Same(gestion.QualityMaterialON[0], gestion.DisplayQualityArray[0].renderer.material);

		GameObject small = null;
		foreach (object button in gestion.ToBeDisplayedArray)
			if (((GameObject)button).GetComponent<MenuButton>().ResolutionValue == new Vector2(800, 600)) small = (GameObject)button;
		Play.Click(small, menu);
		Assert.Equal(800, Screen.width);
		Assert.Equal("Reso", Play.Private<string>(gestion, "CurrentConfirmation"));
		Host.Run(12f);
		Assert.Equal(1280, Screen.width);
		Play.Click(small, menu);
		Host.Run(1f);
		Play.Click(gestion.ResolutionKeep);
		Host.Run(12f);
		Assert.Equal(800, Screen.width);

		Play.Click("3D- INPUT 4", menu);
		Assert.Equal(1f, gestion.InputScreen.guiTexture.color.a);
		Key(KeyCode.Q);
		Assert.Equal(KeyCode.Q, Play.Private<KeyCode[]>(gestion, "ArrayInputName")[4]);
		Assert.Equal("Q", gestion.ArrayDisplayKeyCode[4].text);
		Play.Click("3D- INPUT 8", menu);
		Host.Axes["Axe 3"] = 1f;
		Host.Step(2);
		Assert.Equal("Axe 3", CustomCursor.axisArray[0]);
		Assert.Equal(0f, gestion.InputScreen.guiTexture.color.a);
		Assert.Contains("Axe 3", File.ReadAllText(Play.Save("Slot01_Keys.data")));
		Host.Axes.Clear();
		Play.Click("3D- RETOUR 4", menu);
		Host.Run(1.1f);
		Assert.Equal(gestion.PointsDeVue[0].transform.position, gestion.TargetCameraPDV.transform.position);
		Assert.Equal(800, Play.ReadInts("Resolution.data", 1)[0]);
	}

	[Fact]
	public void EscapeCancelsARemappingAndKeyNamesAreShownOnTwoLines()
	{
		Gestion gestion = Play.NewGame("Slot01");
		Key(KeyCode.Escape);
		Press("3D- INPUT 5");
		Key(KeyCode.Escape);
		Assert.Equal(0f, gestion.InputScreen.guiTexture.color.a);
		Assert.Equal(KeyCode.D, Play.Private<KeyCode[]>(gestion, "ArrayInputName")[5]);
		Assert.Equal("Joystick\nButton0", gestion.ArrayDisplayKeyCode[1].text);
		Assert.Equal("Joystick\nButton7", gestion.DisplayInputStart.text);
	}

	[Fact]
	public void CollectibleCountsReadThreeBitsCountFoundRaresAndSumTheTwelveLevels()
	{
		Play.Game("Start");
		Gestion gestion = Play.World;
		Assert.Equal(new[] { 1, 0, 1 }, gestion.ReturnBinaryArray(5));
		Assert.Equal(new[] { 0, 1, 1 }, gestion.ReturnBinaryArray(6));
		Play.Private<int[]>(gestion, "CollectiblesArray")[3] = 5;
		Assert.Equal(1, gestion.NumRare());
		int[] levels = Play.Private<int[]>(gestion, "LevelArray");
		levels[0] = 50; levels[1] = 10; levels[12] = 20; levels[13] = 99;
		Assert.Equal(30f, gestion.Somme(levels));
		GameObject right = Scenes.Obj("A", null, 2, 0), low = Scenes.Obj("B", null, 1, -1), high = Scenes.Obj("C", null, 1, 1);
		UnityScript.Lang.Array sorted = gestion.Trieur(new UnityScript.Lang.Array(right, high, low));
		Assert.Equal(new object[] { low, high, right }, new object[] { sorted[0], sorted[1], sorted[2] });
	}

	[Fact]
	public void DialogsDeleteASlotWithAllItsFilesAndQuit()
	{
		string folder = Play.NewSession();
		Gestion played = Play.NewGame("Slot01", folder);
		played.SaveCollectible();
		Play.Set(played, "MidLevel", "Mid");
		played.SaveCollectible();
		Assert.Equal(6, Directory.GetFiles(folder, "Data\\*Slot01*").Length);

		Play.Game("Start", folder);
		Gestion gestion = Play.World;
		Play.Click("Poubelle01", Camera.main);
		Assert.Same(gestion.TextureDeleteConfirm, gestion.ConfirmScreen.guiTexture.texture);
		Play.Click(gestion.ConfirmNo);
		Assert.Equal(6, Directory.GetFiles(folder, "Data\\*Slot01*").Length);
		Play.Click("Poubelle01", Camera.main);
		Play.Click(gestion.ConfirmYes);
		Assert.Empty(Directory.GetFiles(folder, "Data\\*Slot01*"));
		Assert.True(GameObject.Find("THE TITLE").GetComponent<SaveSlotDisplay>().NewGameArray[0].renderer.enabled);

		Play.Click("Quit", Camera.main);
		Play.Click(GameObject.Find("Yes"));
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void MusicFollowsTheLevelAndIsSwitchedStoppedAndFadedByName()
	{
		string folder = Play.NewSession();
		Gestion gestion = Play.NewGame("Slot01", folder);
		AudioSource titre = GameObject.Find("Musique Titre").audio, darsh = GameObject.Find("Musique Darsh").audio, boss = GameObject.Find("Musique Darsh Boss").audio;
		Assert.Equal("Musique Titre", Host.Played.Find(clip => clip.StartsWith("Musique")));
		Assert.True(darsh.isPlaying);
		Assert.Equal(0f, titre.volume);
		float full = darsh.GetComponent<AudioSourceHandler>().maxVolume;
		Assert.Equal(full, darsh.volume);

		gestion.SwitchMusique("Musique Darsh Boss");
		Host.Run(1.1f);
		Assert.True(boss.isPlaying);
		Assert.Equal(full, boss.volume);
		Assert.Equal(0f, darsh.volume);
		gestion.StopAll();
		Assert.False(titre.isPlaying || darsh.isPlaying || boss.isPlaying);
		gestion.PlayAudio("Musique Darsh");
		Assert.True(darsh.isPlaying);
		gestion.FadeIn("Musique Darsh", 0.5f);
		Host.Run(0.6f);
		Assert.Equal(full, darsh.volume);
		gestion.FadeOutAll();
		Host.Run(1.1f);
		Assert.Equal(0f, darsh.volume);

		Host.Press(KeyCode.D);
		Play.Until(() => gestion.CurrentIndex == 1, 4f);
		Play.Game("Start", folder);
		Play.Click("Slot01", Camera.main);
		Play.Until(() => Time.timeScale == 0, 5f);
		Press("3D- CONTINUE");
		Play.Until(() => Application.loadedLevelName == "Level_01_Darsh" && Play.World.FonduAuNoir.layer == 2, 20f);
		Host.Run(1f);
		Assert.Equal(full, GameObject.Find("Musique Darsh").audio.volume);
	}

	[Fact]
	public void DisplaysShowDigitsCountUpAndShowRaresAndFresques()
	{
		Play.Game("Start");
		Gestion gestion = Play.World;
		NumberDisplay score = gestion.DisplayNumberMain.GetComponent<NumberDisplay>();
		score.Display(1205);
		Assert.Same(score.Chifres1, score.Mille.renderer.material);
		Assert.Same(score.Chifres2, score.Cent.renderer.material);
		Assert.Same(score.Chifres0, score.TensDisplay.renderer.material);
		Assert.Same(score.Chifres5, score.OnesDisplay.renderer.material);
		score.Display(7);
		Assert.Same(score.Void, score.Mille.renderer.material);

		Host.Played.Clear();
		score.DisplayPlusPlus(3);
		Host.Step(8);
		Assert.Same(score.Chifres3, score.OnesDisplay.renderer.material);
		Assert.Equal(new[] { "AudioSource Collectible Increm", "AudioSource Collectible Increm", "AudioSource Collectible Increm", "AudioSource Collectible Increm Fin" },
			Host.Played.FindAll(clip => clip.StartsWith("AudioSource Collectible")));

		CollectibleDisplay rares = gestion.DisplayCollectibleMain.GetComponent<CollectibleDisplay>();
		rares.Display(new[] { 0, 1, 0 });
		Assert.Same(rares.ArrayMaterial[1], rares.Collectible01.renderer.material);
		Assert.Same(rares.ArrayMaterial[0], rares.Collectible02.renderer.material);
		rares.ParentRollover();
		Assert.Same(rares.ArrayMaterial[2], rares.Collectible01.renderer.material);
		rares.ParentRollout();
		Assert.Same(rares.ArrayMaterial[1], rares.Collectible01.renderer.material);

		BitMaterialSelector fresque = gestion.DisplayFresqueArray[0].GetComponent<BitMaterialSelector>();
		fresque.Display(new[] { 0, 0, 1 });
		Assert.Same(fresque.MaterialArray[2], fresque.renderer.material);

		MenuButton level = GameObject.Find("3D- LVL 01").GetComponent<MenuButton>();
		level.MaterialRollover = new[] { Scenes.Mat("Bouton"), Scenes.Mat("Bouton survol") };
		RolloverMaterialSwapper swapper = Scenes.Mesh("Cadre", level.gameObject).AddComponent<RolloverMaterialSwapper>();
		swapper.Material01 = Scenes.Mat("Cadre");
		swapper.Material02 = Scenes.Mat("Cadre survol");
		level.TriggerMouseEnter();
		Assert.Same(swapper.Material02, swapper.renderer.material);
		level.TriggerMouseExit();
		Assert.Same(swapper.Material01, swapper.renderer.material);
	}
}
