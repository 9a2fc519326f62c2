// The scenes of the game as the host builds them: the objects each scene holds, with the Inspector values the
// scripts read. Unity's scene files are not part of the project; art is blank (named placeholder materials,
// textures, clips). The build order puts the levels at indexes 1 and 2, as the save data's level arrays expect; the
// two levels have the same plain layout.
using System;
using UnityEngine;

public static class Scenes
{
	public static void AddAll()
	{
		Host.AddScene("Boot", Boot);
		Host.AddScene("Level_01_Darsh", Level);
		Host.AddScene("Level_02_Darsh", Level);
		Host.AddScene("Uncanny", Uncanny);
		Host.AddScene("Scene Resolution", Resolution);
		Host.AddScene("Start", Title);
		Host.AddScene("Void", () => { });
		Host.AddScene("Reset", () => Obj("Reset").AddComponent<Reset>());
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A mesh: a renderer with a placeholder material.
	public static GameObject Mesh(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
		return go;
	}

	// A mesh that can be clicked: with a box collider.
	public static GameObject Solid(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Mesh(name, parent, x, y, z);
		go.AddComponent<BoxCollider>();
		return go;
	}

	// The camera Camera.main finds.
	public static Camera MainCamera(GameObject parent, float z)
	{
		GameObject go = Obj("Main Camera", parent, 0, 0, z);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	// A screen overlay, hidden, at the screen's centre: the whole screen, or (placed) only the pixel inset that the code
	// gives it, as Unity's GUITexture at scale 0.
	public static GameObject Gui(string name, GameObject parent = null, bool placed = false)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = new Vector3(0.5f, 0.5f, 0);
		if (placed) go.transform.localScale = Vector3.zero;
		go.AddComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0f);
		go.layer = 2;
		return go;
	}

	public static Material Mat(string name) { return new Material((Shader)null) { name = name, mainTexture = Tex(name) }; }
	public static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }

	static Material[] Mats(string name, int count)
	{
		Material[] materials = new Material[count];
		for (int i = 0; i < count; i++) materials[i] = Mat(name + " " + i);
		return materials;
	}

	static Texture[] Texs(string name, int count)
	{
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++) textures[i] = Tex(name + " " + i);
		return textures;
	}

	public static AudioSource Sound(string name, GameObject parent, float length = 1f)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		source.clip = new AudioClip(name, length);
		source.playOnAwake = false;
		return source;
	}

	// Four digits shown by materials "Chiffre 0" to "Chiffre 9".
	public static NumberDisplay Digits(string name, GameObject parent, int linkedLevel = 666)
	{
		GameObject go = Obj(name, parent);
		NumberDisplay display = go.AddComponent<NumberDisplay>();
		Material[] digits = Mats("Chiffre", 10);
		display.Chifres0 = digits[0]; display.Chifres1 = digits[1]; display.Chifres2 = digits[2]; display.Chifres3 = digits[3]; display.Chifres4 = digits[4];
		display.Chifres5 = digits[5]; display.Chifres6 = digits[6]; display.Chifres7 = digits[7]; display.Chifres8 = digits[8]; display.Chifres9 = digits[9];
		display.Void = Mat("Chiffre vide");
		display.OnesDisplay = Mesh("Un", go);
		display.TensDisplay = Mesh("Dix", go);
		display.Cent = Mesh("Cent", go);
		display.Mille = Mesh("Mille", go);
		display.LinkedLevelIndex = linkedLevel;
		return display;
	}

	// Three rare collectibles shown found / missing / highlighted.
	public static CollectibleDisplay Rares(string name, GameObject parent, int linkedLevel = 666)
	{
		GameObject go = Obj(name, parent);
		CollectibleDisplay display = go.AddComponent<CollectibleDisplay>();
		display.ArrayMaterial = new[] { Mat("Rare absent"), Mat("Rare present"), Mat("Rare survol") };
		display.Collectible01 = Mesh("Rare 01", go);
		display.Collectible02 = Mesh("Rare 02", go);
		display.Collectible03 = Mesh("Rare 03", go);
		display.LinkedLevelIndex = linkedLevel;
		return display;
	}

	public static MenuButton Button(string name, GameObject parent, GameObject gestion, string level, int index = 0, int pdv = 666, float x = 0, float y = 0, float z = 0)
	{
		MenuButton button = Solid(name, parent, x, y, z).AddComponent<MenuButton>();
		button.TargetGestion = gestion;
		button.Level = level;
		button.Index = index;
		button.AssociatedPDV = pdv;
		return button;
	}

	// A button of a view that faces +x (the resolutions' views): thin along x, its width along z.
	static MenuButton Flat(MenuButton button, float height, float width)
	{
		button.transform.localScale = new Vector3(0.1f, height, width);
		return button;
	}

	// The button of one screen resolution: its width and height, big when it is the current one. The code lays the
	// resolutions out from "Titre Resolution" in two columns along z, 0.1 apart along y in the menu.
	static GameObject ResolutionButton()
	{
		return Host.Prefab(() =>
		{
			GameObject go = Flat(Button("Resolution", null, null, "Reso", 0, 4), 0.06f, 0.4f).gameObject;
			Digits("Width un", go); Digits("Height un", go); Digits("Width mille", go); Digits("Height mille", go);
			return go;
		});
	}

	// The boot scene: the achievements wrapper with the standalone SDK under it, the achievements and their toast, the
	// game events.
	public static void Boot()
	{
		GameObject sdk = Obj("ExternalSDKManager");
		sdk.tag = "INDESTRUCTIBLE";
		sdk.AddComponent<ExternalSDKManager>().LevelToLoad = "Uncanny";
		AchievementManager manager = sdk.AddComponent<AchievementManager>();
		foreach (string name in new[] { "FIRST_FRAGMENT", "FRAGMENT1", "THREE_BEAM", "SQUEEZE", "ALL_COLLECTIBLES", "PERFECT:Level_01_Darsh", "COMPLETE:Level_01_Darsh" })
			manager.achievements.Add(new Achievement { name = name, targetPoints = name == "ALL_COLLECTIBLES" ? 3 : 1, iconLocked = Tex(name), iconUnlocked = Tex(name), notification = Tex(name) });
		manager.notificationPrefab = Host.Prefab(() =>
		{
			GameObject toast = Obj("Notification Succes");
			toast.transform.localScale = Vector3.zero;
			toast.AddComponent<AchievementNotification>().notifSize = new Vector2(256, 64);
			return toast;
		}).GetComponent<AchievementNotification>();
		Obj("StandaloneSDK", sdk).AddComponent<StandaloneSDK>();
		GameObject events = Obj("OBNORIOAchievements");
		events.tag = "INDESTRUCTIBLE";
		events.AddComponent<OBNORIOAchievements>();
	}

	// The intro: the studio's video, then the title screen or, on a first run, the resolution scene.
	public static void Uncanny()
	{
		MainCamera(null, -10);
		PlayVideoUncanny video = Obj("Video").AddComponent<PlayVideoUncanny>();
		video.Fondu = Gui("Fondu");
		video.TargetVideo = new MovieTexture("Uncanny", 4f);
		video.TargetAudio = Sound("Uncanny", video.gameObject, 4f);
	}

	// The collider that the dialogs put before a menu's camera (centre 0) to keep its buttons from the cursor, away
	// (666) until then.
	static GameObject KillCollider(GameObject camera)
	{
		GameObject go = Obj("KillCollider", camera, 0, 0, 1);
		go.transform.localScale = new Vector3(20, 20, 0.01f);
		go.AddComponent<BoxCollider>().center = new Vector3(666, 666, 666);
		return go;
	}

	// The first run: the screen's resolutions as buttons, applied with a countdown, then the title screen. The camera
	// looks along -x at the resolutions' columns.
	public static void Resolution()
	{
		Camera camera = MainCamera(null, 0);
		camera.transform.position = new Vector3(3, 0, 0);
		camera.transform.LookAt(Vector3.zero);
		camera.depth = 20;
		camera.gameObject.AddComponent<MouseColliderManager>().useMousePosition = true;
		camera.gameObject.AddComponent<ResizeViewport>();
		GameObject title = Obj("Titre Resolution Gestion");
		ResolutionMenu menu = title.AddComponent<ResolutionMenu>();
		menu.FonduAuNoir = Gui("Fondu");
		menu.FonduAuNoir.guiTexture.color = new Color(0, 0, 0, 0.5f);
		menu.PrefabResolution = ResolutionButton();
		menu.TitreResolution = title;
		menu.ResolutionConfirmScreen = Gui("Confirmation Resolution", null, true);
		menu.ResolutionRevert = Gui("Revert", null, true);
		menu.ResolutionRevert.AddComponent<MenuButton2>();
		menu.ResolutionKeep = Gui("KeepChange", null, true);
		menu.ResolutionKeep.AddComponent<MenuButton2>();
		menu.ResolutionTimer = Gui("Timer Resolution", null, true);
		menu.InputBackground = Gui("Fond Resolution");
		menu.KillCollider = KillCollider(camera.gameObject);
		menu.ChifresReso = Texs("Chiffre Resolution", 11);
		menu.TextureCurseur = Tex("Curseur");
		Flat(Button("BT APPLY", null, title, "GoToStart", 0, 666, 0, -1.2f), 0.3f, 0.8f);
	}

	// The title screen: the three save slots with their bins, Quit and Credits, and the game's manager
	// ("WorldOperator") with its 3D menu, its dialogs and its fade, which stay for the whole game.
	public static void Title()
	{
		GameObject world = Obj("WorldOperator");
		Gestion gestion = world.AddComponent<Gestion>();
		GameObject menu = Obj("Menu 3D", world, 0, -100, 0);
		Animation effect = Obj("Conteneur Camera Pour Anime", world).AddComponent<Animation>();
		effect.playAutomatically = false;
		effect.AddClip(new AnimationClip("EffetCameraMenu", 1f), "EffetCameraMenu");
		GameObject renderMenu = Obj("RenderMenu", effect.gameObject, 0, -100, -10);
		renderMenu.AddComponent<Camera>();
		renderMenu.AddComponent<MouseColliderManager>();
		renderMenu.AddComponent<ResizeViewport>();
		GameObject renderMenu2 = Obj("RenderMenu 2", world);
		renderMenu2.AddComponent<Camera>();
		GameObject fond = Mesh("Fond Menu", menu);
		gestion.ComponentMenu = new[] { menu, renderMenu, fond };
		gestion.TargetCameraPDV = renderMenu;
		gestion.TargetCameraPDV2 = renderMenu2;
		gestion.PointsDeVue = new GameObject[5];
		gestion.TargetLookAt = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			gestion.PointsDeVue[i] = Obj("PDV " + i, menu, i * 10, 0, -10);
			gestion.TargetLookAt[i] = Obj("LookAt " + i, menu, i * 10, 0, 0);
		}
		// The options' view looks along -x, at its resolutions' columns.
		gestion.PointsDeVue[4].transform.localPosition = new Vector3(44, 0, 0);
		Obj("FadeCam", world).AddComponent<Camera>().depth = -23;
		Mesh("Plane Render To Texture", menu);
		gestion.RenderToTextureMaterials = Mats("Render To Texture", 2);

		GameObject fader = Gui("FonduAuNoir", world);
		Loader loader = fader.AddComponent<Loader>();
		loader.TargetGestion = world;
		loader.TargetFonduAuNoir = fader;
		loader.TargetLevelName = Gui("TransitionNomLevel", fader, true);
		loader.TargetFondNoir = Gui("FondNoir", fader);
		loader.TexturesLevelName = Texs("Nom Level", 12);
		gestion.FonduAuNoir = fader;

		gestion.DisplayNumberMain = Digits("Score", menu).gameObject;
		gestion.DisplayNumberBest = Digits("Meilleur Score", menu).gameObject;
		gestion.DisplayCollectibleMain = Rares("Rares", menu).gameObject;
		gestion.DisplayBestCollectible = Mesh("Meilleurs Rares", menu);
		gestion.MessageCollectible = Mesh("Message Nouveau Record", menu);
		gestion.MessageRare = Mesh("Message Tous Les Rares", menu);
		gestion.Finish = Mesh("Finish", menu);
		gestion.EncartFinish = Mesh("Encart Finish", menu);
		gestion.LevelNameDisplay = Mesh("Nom Du Level", menu);
		gestion.LevelNameArray = Mats("Nom Level", 12);
		gestion.TargetTextureOpenMenu = Mesh("Texture Menu", menu);
		gestion.TextureOpenMenu1 = Tex("Menu 1");
		gestion.TextureOpenMenu2 = Tex("Menu 2");
		gestion.FocusFresque = new[] { Mesh("Focus Fresque 1", menu), Mesh("Focus Fresque 2", menu) };
		gestion.FocusAchievement = new[] { Mesh("Focus Succes 1", menu), Mesh("Focus Succes 2", menu) };
		gestion.DisplayCurrentLevel = new GameObject[12];
		gestion.LevelCompleteArray = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			gestion.DisplayCurrentLevel[i] = Mesh("Level En Cours " + (i + 1), menu);
			gestion.LevelCompleteArray[i] = Mesh("Level Fini " + (i + 1), menu);
		}

		// The buttons of the menu's points of view: play (0), levels (1, 2), achievements (3), options (4), each in its
		// view and clear of the dialogs' buttons; the views' buttons in view 0, and a way back to it in the others.
		gestion.BoutonEnCours = new[] { Button("3D- CONTINUE", menu, world, "CloseMenu", 0, 0, -2, 1).gameObject, Button("3D- RETRY", menu, world, "Retry", 0, 0, 0, 1).gameObject,
			Button("3D- TITLE", menu, world, "BackToStart", 0, 0, 2, 1).gameObject };
		GameObject next = Button("3D- NEXT LVL", menu, world, "CloseMenu", 0, 0, -2, -2).gameObject;
		gestion.BoutonEnd = new[] { next };
		gestion.ToBeDisabledAtEnd = new[] { next };
		for (int i = 0; i < 5; i++) Button("3D- PDV " + i, menu, world, "PDV", i, 666, i * 2 - 4, -3.5f);
		for (int i = 1; i < 4; i++) Button("3D- RETOUR " + i, menu, world, "PDV", 0, i, i * 10, -3.5f);
		Flat(Button("3D- RETOUR 4", menu, world, "PDV", 0, 4, 40, -1.5f), 0.3f, 0.8f);
		Button("3D- QUIT", menu, world, "Quiter", 0, 0, 2, -2);
		// The buttons of the level of the build and the one after with their scores and rares; the fresques of the twelve.
		gestion.LevelSelectionButton = new GameObject[2];
		gestion.DisplayNumberArray = new GameObject[2];
		gestion.DisplayCollectibleArray = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			string level = "Level_0" + (i + 1) + "_Darsh";
			MenuButton button = Button("3D- LVL 0" + (i + 1), menu, world, level, i + 1, 2, 19 + i * 2, 0);
			gestion.LevelSelectionButton[i] = button.gameObject;
			gestion.DisplayNumberArray[i] = Digits("Score " + level, button.gameObject, i + 1).gameObject;
			gestion.DisplayCollectibleArray[i] = Rares("Rares " + level, button.gameObject, i + 1).gameObject;
		}
		gestion.DisplayFresqueArray = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			BitMaterialSelector fresque = Mesh("Fresque " + (i + 1), menu).AddComponent<BitMaterialSelector>();
			fresque.MaterialArray = Mats("Fresque", 4);
			fresque.LinkedLevelIndex = i + 1;
			gestion.DisplayFresqueArray[i] = fresque.gameObject;
		}
		gestion.LockedMaterial = Mat("Verrou");
		gestion.VoidMaterial = Mat("Vide");
		string[] qualities = { "Fastest", "Good", "Fantastic", "Simple" };
		gestion.DisplayQualityArray = new GameObject[4];
		for (int i = 0; i < 4; i++) gestion.DisplayQualityArray[i] = Flat(Button("3D- " + qualities[i], menu, world, qualities[i], 0, 4, 40, 1.3f, i * 0.7f - 2.1f), 0.3f, 0.4f).gameObject;
		gestion.QualityMaterialON = Mats("Qualite ON", 4);
		gestion.QualityMaterialOFF = Mats("Qualite OFF", 4);
		gestion.PrefabResolution = ResolutionButton();
		gestion.TitreResolution = Obj("Titre Resolution", menu, 40, 1.6f, 1.2f);
		gestion.DisplayResolutionArray = new GameObject[0];
		gestion.ArrayDisplayKeyCode = new TextMesh[14];
		for (int i = 0; i < 14; i++)
		{
			MenuButton input = Flat(Button("3D- INPUT " + i, menu, world, "Input", i, 4, 40, i < 8 ? 0.2f : -0.6f, i % 8 * 0.7f - 2.45f), 0.3f, 0.4f);
			gestion.ArrayDisplayKeyCode[i] = Obj("Touche " + i, input.gameObject).AddComponent<TextMesh>();
		}
		gestion.DisplayInputStart = Obj("Touche Start", Flat(Button("3D- INPUT START", menu, world, "Input", 42, 4, 40, -0.6f, 1.75f), 0.3f, 0.4f).gameObject).AddComponent<TextMesh>();

		// The dialogs: confirmation, resolution countdown, key remapping.
		gestion.InputBackground = Gui("Fond Input", world);
		gestion.InputScreen = Gui("InputScreen", world, true);
		gestion.InputScreenTextures = Texs("Input", 3);
		gestion.KillCollider = KillCollider(renderMenu);
		gestion.ConfirmScreen = Gui("ConfirmScreen", world, true);
		gestion.ConfirmYes = Gui("Yes Ingame", world, true);
		gestion.ConfirmYes.AddComponent<MenuButton2>();
		gestion.ConfirmNo = Gui("No InGame", world, true);
		gestion.ConfirmNo.AddComponent<MenuButton2>();
		gestion.TextureLevelConfirm = Tex("Confirmer Level");
		gestion.TextureTitleConfirm = Tex("Confirmer Titre");
		gestion.TextureDeleteConfirm = Tex("Confirmer Effacer");
		gestion.TextureQuitConfirm = Tex("Confirmer Quitter");
		gestion.ResolutionConfirmScreen = Gui("Confirmation Resolution", world, true);
		gestion.ResolutionRevert = Gui("Revert", world, true);
		gestion.ResolutionRevert.AddComponent<MenuButton2>();
		gestion.ResolutionKeep = Gui("KeepChange", world, true);
		gestion.ResolutionKeep.AddComponent<MenuButton2>();
		gestion.ResolutionTimer = Gui("Timer Resolution", world, true);
		gestion.ChifresReso = Texs("Chiffre Resolution", 11);
		gestion.TextureCurseur = Tex("Curseur");
		gestion.TextureCurseur2 = Tex("Curseur 2");

		// Sounds and the music of the title (scene 5) and of the first level, whose triggers may switch to its second theme.
		gestion.AudioSourceSwitch01 = Sound("AudioSource Switch 01", world);
		gestion.AudioSourceSwitch02 = Sound("AudioSource Switch 02", world);
		foreach (string name in new[] { "AudioSource RollOver", "AudioSource Clic", "AudioSource Checkpoint", "AudioSource Collectible 01", "AudioSource Collectible 02",
			"AudioSource Collectible Rare", "AudioSource Collectible 100", "AudioSource Collectible Increm", "AudioSource Collectible Increm Fin" })
			Sound(name, world);
		gestion.MusiqueArray = new[] { Music("Titre", 5, world), Music("Darsh", 1, world), Music("Darsh Boss", 1, world) };
		gestion.MusiqueArray[2].Locked = true;
		gestion.PrefabRareAlpha = Host.Prefab(() => Mesh("Rare Alpha"));

		GameObject cursor = Obj("Curseur");
		cursor.AddComponent<GUITexture>();
		cursor.AddComponent<CustomCursor>();

		// The title screen itself.
		GameObject title = Obj("Conteneur Anime", null, 0, 0, -10);
		Animation anime = title.AddComponent<Animation>();
		anime.playAutomatically = false;
		foreach (string clip in new[] { "Slot01", "Slot02", "Slot03", "Credits", "BlackFadeOut" }) anime.AddClip(new AnimationClip(clip, 1f), clip);
		Camera camera = title.AddComponent<Camera>();
		camera.depth = 20;
		title.tag = "MainCamera";
		title.AddComponent<MouseColliderManager>();
		GameObject fonduUncanny = Gui("Fondu Uncanny");
		gestion.FonduUncanny = fonduUncanny;
		SaveSlotDisplay slots = Obj("THE TITLE").AddComponent<SaveSlotDisplay>();
		slots.DisplayNumberArray = new GameObject[3];
		slots.NewGameArray = new GameObject[3];
		slots.PoubellesArray = new GameObject[3];
		slots.Tetes = new GameObject[3];
		slots.Boules = new GameObject[3];
		GameObject[][] lights = new GameObject[3][];
		GameObject[][] renderers = new GameObject[3][];
		for (int i = 0; i < 3; i++)
		{
			string slot = "Slot0" + (i + 1);
			// A thin slot, its collider before it as the dialogs put it back.
			RolloverMainMenu rollover = Solid(slot, null, i * 3 - 3, 0, 0).AddComponent<RolloverMainMenu>();
			rollover.transform.localScale = new Vector3(1, 1, 0.1f);
			((BoxCollider)rollover.collider).center = new Vector3(0, 0, -5);
			lights[i] = new[] { Obj("Lumiere " + slot + " A"), Obj("Lumiere " + slot + " B") };
			rollover.LinkedLight = lights[i][0].AddComponent<Light>();
			rollover.LinkedLight2 = lights[i][1].AddComponent<Light>();
			rollover.TargetGestion = world;
			rollover.TargetCamera = title;
			rollover.Fondu = fonduUncanny;
			rollover.AnimationName = slot;
			RolloverMainMenu bin = Solid("Poubelle0" + (i + 1), null, i * 3 - 3, -2, 0).AddComponent<RolloverMainMenu>();
			bin.TargetGestion = world;
			bin.TargetCamera = title;
			bin.AnimationName = slot;
			slots.PoubellesArray[i] = bin.gameObject;
			slots.DisplayNumberArray[i] = Digits("Pourcentage " + slot, rollover.gameObject).gameObject;
			slots.NewGameArray[i] = Mesh("Nouvelle Partie " + slot, rollover.gameObject);
			slots.Tetes[i] = Mesh("Tete " + slot, rollover.gameObject);
			slots.Boules[i] = Obj("Boule " + slot, rollover.gameObject);
			Mesh("Boule", slots.Boules[i]);
			renderers[i] = new[] { Mesh("Pourcent " + slot, rollover.gameObject) };
		}
		slots.Lights1 = lights[0]; slots.Lights2 = lights[1]; slots.Lights3 = lights[2];
		slots.RendererArray1 = renderers[0]; slots.RendererArray2 = renderers[1]; slots.RendererArray3 = renderers[2];
		slots.Textures = Texs("Tete", 3);
		Mesh("Plan Demo");
		string[] others = { "Quit", "Credits", "Texte Credit" };
		for (int i = 0; i < 3; i++)
		{
			RolloverMainMenu rollover = Solid(others[i], null, i * 3 - 3, 3, 0).AddComponent<RolloverMainMenu>();
			rollover.TargetGestion = world;
			rollover.TargetCamera = title;
		}
		Gui("FondNoirInput");
		Gui("Confirmation", null, true);
		Gui("Yes", null, true).AddComponent<MenuButton2>().guiTexture.pixelInset = new Rect(-192, -128, 128, 64);
		Gui("No", null, true).AddComponent<MenuButton2>().guiTexture.pixelInset = new Rect(64, -128, 128, 64);
		foreach (string name in new[] { "AudioSource RollOverTitle 01", "AudioSource RollOverTitle 02", "AudioSource SelectGameTitle" }) Sound(name, null);
	}

	static Musique Music(string name, int level, GameObject parent)
	{
		AudioSource piste = Sound("Musique " + name, parent, 60f);
		piste.loop = true;
		piste.tag = "MUSIC";
		piste.gameObject.AddComponent<AudioSourceHandler>();
		return new Musique { Piste = piste, Level = level };
	}

	// The first level: the player on a floor of boxes, seeds to pick up, fertile ground on the floor and on the ceiling,
	// three collectibles and a rare one, a checkpoint, spikes, and past them the level's end (a trigger whose action
	// opens the end menu, run by the level's trigger dispatcher).
	public static void Level()
	{
		GameObject follower = Obj("CAMERA", null, 0, 3, 0);
		follower.AddComponent<ControleCamera>();
		MainCamera(follower, -20);
		foreach (string name in new[] { "Camera", "RenderToTexture", "Sub Camera" }) Obj(name, follower, 0, 0, -20).AddComponent<Camera>().enabled = false;
		GameObject plan = Solid("PlanPourCliquer", null, 0, 0, 1);
		plan.transform.localScale = new Vector3(1000, 1000, 0.1f);
		plan.collider.isTrigger = true;
		Floor("SOL", 0, -0.5f, 60, 1);
		Perso(0, 1);
		Obj("SpawnPoint", null, 0, 1, 0).AddComponent<SpawnPoint>();
		Obj("CamA(move)", follower);
		BulletPickup seeds = Trigger("Graines", 2, 1).AddComponent<BulletPickup>();
		seeds.Bullet = Seed("Projectil", false);
		seeds.BadBullet = Seed("Bad Graine", true);
		Fertile("xFertileGround", -4, 0.05f, 4);
		Fertile("xFertileGround", 5, 5.2f, 18).transform.eulerAngles = new Vector3(0, 0, 180);
		for (int i = 0; i < 3; i++) Pickup("Collectible " + (i + 1), 4 + i, false);
		Pickup("Collectible Rare", 8, true);
		CheckPoint check = Trigger("CheckPoint 1", 12, 1).AddComponent<CheckPoint>();
		check.Index = 1;
		check.LinkedLight = Obj("Lumiere CheckPoint 1", check.gameObject);
		check.LinkedLight.AddComponent<Light>().enabled = false;
		check.LinkedParticles = Obj("Particules CheckPoint 1", check.gameObject);
		check.LinkedParticles.AddComponent<ParticleEmitter>();
		Trigger("Pics", 20, 0.5f).AddComponent<SurfaceMortelle>();
		Obj("TriggerOperator").AddComponent<TriggerDispatcher>();
		ActionTrigger end = Trigger("Fin Du Level", 27, 1).AddComponent<ActionTrigger>();
		end.ActionOnEnter = new[] { new Action { idAction = 18, Description = "Level_02_Darsh" } };
		end.AssetOnEnter = new GameObject[1];
	}

	// Fertile ground where seeds sprout beams along its up side: thin, on the layer the player passes through, with moss.
	public static GameObject Fertile(string name, float x, float y, float width)
	{
		GameObject ground = Solid(name, null, x, y);
		ground.transform.localScale = new Vector3(width, 0.1f, 2);
		ground.layer = 12;
		Obj("prefab-fertile-tqp-gros", ground).AddComponent<TQPScaler>().curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		return ground;
	}

	// A seed the player throws: a good one sprouts a beam (pointing up, down, left or right) where it lands on fertile
	// ground or a beam; a bad one deletes the beam it hits.
	public static GameObject Seed(string name, bool bad)
	{
		return Host.Prefab(() =>
		{
			GameObject go = Solid(name);
			go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			go.layer = 13;
			go.AddComponent<Rigidbody>().useGravity = false;
			Obj("Lumiere Graine", go).AddComponent<Light>();
			Projectil seed = go.AddComponent<Projectil>();
			seed.Killing = bad;
			seed.Graph = go;
			seed.TQPVU = Beam("TQP VU", 0);
			seed.TQPHG = Beam("TQP HG", 90);
			seed.TQPVD = Beam("TQP VD", 180);
			seed.TQPHD = Beam("TQP HD", 270);
			seed.FeedbackPouce = Effect("Pousse");
			seed.FeedbackVoid = Effect("Graine Perdue");
			seed.FeedbackKill = Effect("Graine Tueuse");
			seed.AudioSourceHit = Sound("Impact", go);
			seed.RandomArrayHitBois = seed.RandomArrayHitMetal = seed.RandomArrayHitTerre = seed.RandomArrayHitPlanche = Clips("Impact");
			seed.SoundTQPPousse = Clips("Pousse");
			return go;
		});
	}

	// A wooden beam that grows 3 units along its up side, turned by an angle around z; the player stands on it. Its
	// platform handler makes its first collider solid and hears the player through its second one, a trigger.
	static GameObject Beam(string name, float angle)
	{
		return Host.Prefab(() =>
		{
			GameObject root = Obj(name);
			GameObject wood = Solid("PFB_TQP-bois-90", root);
			wood.layer = 22;
			wood.transform.localScale = new Vector3(0.5f, 0.1f, 0.5f);
			FireBeam beam = wood.AddComponent<FireBeam>();
			wood.AddComponent<PlatformCollisionHandler>();
			wood.AddComponent<BoxCollider>().isTrigger = true;
			beam.DistancePoutre = 3;
			beam.LinkedFrontPoutre = wood;
			beam.LeGraph = Mesh("FBX_TQP_bois_90", wood);
			beam.LeGraph.AddComponent<Animation>().clip = new AnimationClip("Pousse", 1f);
			Mesh("FBX_TQP_bois_90_pointe", wood);
			beam.FeedbackFeuTQP = Obj("Feu TQP", wood);
			beam.FeedbackFeuTQP.AddComponent<ParticleEmitter>();
			beam.FeedbackDisparitionTQP = Effect("Disparition");
			beam.FeedbackCombustionTQP = Effect("Combustion");
			beam.FeedbackCendreTQP = Effect("Cendre");
			beam.AudioSourceTQP = Sound("Son TQP", root);
			beam.SoundTQPKill = Clips("Casse");
			root.transform.eulerAngles = new Vector3(0, 0, angle);
			return root;
		});
	}

	// A box of ground on the layer the player stands on.
	public static GameObject Floor(string name, float x, float y, float width, float height)
	{
		GameObject floor = Solid(name, null, x, y);
		floor.transform.localScale = new Vector3(width, height, 2);
		floor.layer = 8;
		floor.tag = "Sol Terre";
		return floor;
	}

	public static GameObject Trigger(string name, float x, float y)
	{
		GameObject go = Solid(name, null, x, y);
		go.collider.isTrigger = true;
		return go;
	}

	static void Pickup(string name, float x, bool rare)
	{
		Collectible collectible = Trigger(name, x, 1).AddComponent<Collectible>();
		collectible.Rare = rare;
		collectible.EffetParticules = Effect("Eclat");
		if (rare) Mesh("3D-CollectibleRare-Plan", collectible.gameObject);
	}

	// A particle effect that is gone once its particles are (its emitter is not simulated: at once).
	static GameObject Effect(string name)
	{
		return Host.Prefab(() =>
		{
			GameObject go = Obj(name);
			go.AddComponent<ParticleEmitterCleanup>();
			return go;
		});
	}

	static AudioClip[] Clips(string name) { return new[] { new AudioClip(name, 0.3f) }; }

	// The player: its capsule and body, its model and animations, its cursors, particles, lights and sounds.
	public static PlayerController Perso(float x, float y)
	{
		GameObject go = Obj("Perso", null, x, y);
		go.layer = 14;
		go.transform.localScale = new Vector3(0.5997781f, 1.742374f, 1);
		go.AddComponent<Rigidbody>();
		CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
		capsule.height = 1;
		capsule.radius = 0.25f;
		PlayerController perso = go.AddComponent<PlayerController>();
		Obj("PersoSprite", go);
		perso.ModelPerso = Obj("Model Perso");
		perso.TargetMesh = Mesh("Mesh Perso", perso.ModelPerso);
		perso.TagetRetournement = Obj("Retournement", perso.ModelPerso);
		GameObject anime = Obj("Animation Perso", perso.ModelPerso);
		perso.TagetAnimation3D = anime;
		Animation animation = anime.AddComponent<Animation>();
		foreach (string clip in new[] { "Attente", "Course", "Marche Croupis", "Croupis", "Glisse", "Saut", "Saut Culminant", "Tombe", "Chute Mortelle",
			"Lance Haut", "Lance DerriereHaut", "Lance Derriere", "Lance DerrierBas", "Lance Bas", "Lance DevantBas", "Lance Devant", "Lance DevantHaut" })
			animation.AddClip(new AnimationClip(clip, 1f) { wrapMode = clip.StartsWith("Lance") ? WrapMode.Once : WrapMode.Loop }, clip);
		perso.TargetCurseur = Mesh("Curseur Perso");
		perso.TargetCurseurJ = Mesh("Curseur Joystick");
		perso.PrefabDeath = Effect("Mort");
		perso.EmitterJump = Effect("Poussiere Saut");
		perso.EmitterLand = Effect("Poussiere Atterrissage");
		perso.EmitterFumeePerso = Obj("Fumee", go);
		perso.EmitterFumeePerso.AddComponent<ParticleEmitter>();
		perso.EmitterFumeeGlissade = Obj("Fumee Glissade", go);
		perso.EmitterFumeeGlissade.AddComponent<ParticleEmitter>();
		perso.EmitterCollectible01 = Obj("Eclats Collectible", go).AddComponent<ParticleEmitter>();
		perso.EmitterCollectible02 = Obj("Halo Collectible", go).AddComponent<ParticleEmitter>();
		perso.LightCollectible = Obj("Lumiere Collectible", go).AddComponent<Light>();
		perso.RareEmitterCollectible01 = Obj("Eclats Rare", go).AddComponent<ParticleEmitter>();
		perso.RareEmitterCollectible02 = Obj("Halo Rare", go).AddComponent<ParticleEmitter>();
		perso.RareLightCollectible = Obj("Lumiere Rare", go).AddComponent<Light>();
		perso.TextureOriginale = Tex("Perso");
		perso.ArrayTextureMain = Texs("TQP", 9);
		perso.ArrayTextureExtr = Texs("TQP pointe", 9);
		foreach (System.Reflection.FieldInfo field in typeof(PlayerController).GetFields())
		{
			if (field.FieldType == typeof(AudioSource)) field.SetValue(perso, Sound(field.Name, go));
			if (field.FieldType == typeof(AudioClip[])) field.SetValue(perso, Clips(field.Name));
			if (field.FieldType == typeof(AudioClip)) field.SetValue(perso, new AudioClip(field.Name, 0.3f));
		}
		return perso;
	}
}
