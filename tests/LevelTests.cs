// Part 001, playing a level: the player's moves and deaths, checkpoints and respawn, collectibles, the level end,
// the hazards, the cameras and render helpers. The level is the start program's first level.
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameObject Perso { get { return GameObject.Find("Perso"); } }

	// The first level alone, without the manager: the player can be played at once.
	static PlayerController Level()
	{
		Play.Game("Level_01_Darsh");
		Host.Run(0.5f);
		return Perso.GetComponent<PlayerController>();
	}

	static void RunRightUntil(float x, float seconds)
	{
		Host.Press(KeyCode.D);
		Play.Until(() => Perso.transform.position.x > x, seconds);
		Host.Release(KeyCode.D);
	}

	// The player runs onto the spikes, dies, and the respawn's fade goes to black and back.
	static void DieOnTheSpikesAndRespawn(Gestion gestion, float seconds)
	{
		RunRightUntil(19f, seconds);
		Play.Until(() => Perso.GetComponent<PlayerController>().Dead, 1f);
		Play.Until(() => gestion.FonduAuNoir.layer == 16, 2f);
		Play.Until(() => gestion.FonduAuNoir.layer == 2, 6f);
	}

	// A slope: a box of ground 4 long and 0.5 thick, turned about z, tagged as the player's code reads it.
	static void Slope(string tag, float x, float y, float angle)
	{
		GameObject slope = Scenes.Floor(tag, x, y, 4, 0.5f);
		slope.tag = tag;
		slope.transform.eulerAngles = new Vector3(0, 0, angle);
	}

	[Fact]
	public void PlayerFallsOnTheFloorRunsWithTheKeyHeldJumpsAndLandsAndWalksUpOrSlidesDownSlopes()
	{
		PlayerController perso = Level();
		Assert.True(perso.Grounded);
		Assert.Equal(0.871f, Perso.transform.position.y, 2);
		Host.Press(KeyCode.D);
		Host.Run(1.5f);
		Assert.Equal(7.1f, Perso.rigidbody.velocity.x, 1);
		Assert.True(GameObject.Find("Animation Perso").animation.IsPlaying("Course"));
		Host.Release(KeyCode.D);
		Host.Press(KeyCode.Space);
		Play.Until(() => Perso.rigidbody.velocity.y < 0, 1f);
		Assert.False(perso.Grounded);
		Assert.True(Perso.transform.position.y > 4.5f);
		Host.Release(KeyCode.Space);
		Play.Until(() => perso.Grounded, 1f);
		Host.Step(5);
		Assert.Equal(0.871f, Perso.transform.position.y, 2);
		Assert.False(perso.Dead);

		// A 30 degree ramp rising from the floor at x -17 is walked up and jumped from.
		Slope("Pente30 Terre", -15.143f, 0.7835f, 30);
		Perso.transform.position = new Vector3(-20, 0.9f, 0);
		Host.Press(KeyCode.D);
		Play.Until(() => Perso.transform.position.y > 1.5f, 2f);
		Host.Press(KeyCode.Space);
		Play.Until(() => Perso.rigidbody.velocity.y > 10, 0.2f);
		Host.Release(KeyCode.D);
		// On a 60 degree slope the player slides towards its low side, whichever way it falls, and does not jump.
		foreach (float angle in new[] { 60f, -60f })
		{
			float x = -8 + angle / 20;
			Slope("Pente60 Terre", x, 1.5f, angle);
			Perso.transform.position = new Vector3(x - angle / 200, 4, 0);
			Perso.rigidbody.velocity = Vector3.zero;
			Play.Until(() => perso.Grounded, 1f);
			Host.Release(KeyCode.Space);
			Host.Step();
			Host.Press(KeyCode.Space);
			float highest = 0;
			Play.Until(() => { highest = Mathf.Max(highest, Perso.rigidbody.velocity.y); return Mathf.Abs(Perso.transform.position.x - x) > 1.3f; }, 2f);
			Assert.Equal(-Mathf.Sign(angle), Mathf.Sign(Perso.transform.position.x - x));
			Assert.True(highest < 10);
		}
		Host.Release(KeyCode.Space);
	}

	[Fact]
	public void PlayerCrouchesUnderALowCeilingAndDiesSqueezedOrAfterALongFall()
	{
		PlayerController perso = Level();
		Host.Press(KeyCode.S);
		Host.Step(2);
		Assert.Equal(0.5f, ((CapsuleCollider)Perso.collider).height);
		GameObject block = Scenes.Floor("Bloc", 0, 2.2f, 1, 1);
		Host.Release(KeyCode.S);
		Host.Step(2);
		Assert.Equal(0.5f, ((CapsuleCollider)Perso.collider).height);
		Assert.False(perso.Dead);

		Object.Destroy(block);
		Host.Step(3);
		Assert.Equal(1f, ((CapsuleCollider)Perso.collider).height);
		Scenes.Floor("Mur Gauche", -0.68f, 1, 1, 2);
		Scenes.Floor("Mur Droit", 0.68f, 1, 1, 2);
		Host.Step();
		Assert.True(perso.Dead);

		perso = Level();
		Perso.transform.position = new Vector3(0, 70, 0);
		Host.Step(2);
		Play.Until(() => perso.Grounded, 3f);
		Host.Step();
		Assert.True(perso.Dead);
	}

	[Fact]
	public void ACutsceneTakesControlOfThePlayerAndGivesItBack()
	{
		Play.NewGame("Slot01");
		PlayerController perso = Perso.GetComponent<PlayerController>();
		Cutscene cutscene = Scenes.Obj("Cutscene").AddComponent<Cutscene>();
		cutscene.outPoint = 1f;
		cutscene.Groups.Add(CutsceneGroup.Create(Perso, cutscene));
		cutscene.Play();
		Host.Press(KeyCode.D);
		Host.Run(0.5f);
		Assert.True(perso.Cutscenne);
		Assert.Equal(0f, Perso.transform.position.x, 2);
		Host.Run(0.6f);
		Assert.False(perso.Cutscenne);
		Assert.Equal(23f, GameObject.Find("FadeCam").camera.depth);
		Host.Run(0.5f);
		Assert.True(Perso.transform.position.x > 1f);
	}

	[Fact]
	public void TouchingACheckpointThenDyingRespawnsThePlayerThere()
	{
		Gestion gestion = Play.NewGame("Slot01");
		RunRightUntil(12.5f, 4f);
		Assert.Equal(1, gestion.CurrentIndex);
		Assert.True(GameObject.Find("Lumiere CheckPoint 1").light.enabled);
		Assert.Contains("AudioSource Checkpoint", Host.Played);
		Assert.Equal(1, Play.ReadInts("Slot01.data", 63)[62]);

		DieOnTheSpikesAndRespawn(gestion, 3f);
		Assert.Contains("DeathSound", Host.Played);
		Assert.False(Perso.GetComponent<PlayerController>().Dead);
		Assert.Equal(12f, Perso.transform.position.x, 1);
		Assert.False(OBNORIOAchievements.instance.perfect);

		// A checkpoint level with the manager's start on one axis is respawned at too.
		gestion = Play.NewGame("Slot01");
		GameObject.Find("CheckPoint 1").transform.position = new Vector3(12, 0.4f, 0);
		DieOnTheSpikesAndRespawn(gestion, 5f);
		Assert.Equal(12f, Perso.transform.position.x, 1);
	}

	[Fact]
	public void CollectiblesArePickedUpCountedSavedAtTheCheckpointAndRestoredAfterARespawn()
	{
		Gestion gestion = Play.NewGame("Slot01");
		RunRightUntil(8.5f, 3f);
		Assert.Equal(3, gestion.GetCollectibleCount());
		Assert.Equal(new[] { 0, 1, 1 }, Play.Private<int[]>(gestion, "LevelCollectiblesEtatRare"));
		Assert.Null(GameObject.Find("Collectible 2"));
		Assert.Contains("AudioSource Collectible 01", Host.Played);
		Assert.Contains("AudioSource Collectible Rare", Host.Played);
		Assert.True(AchievementManager.GetAchievementByName("FIRST_FRAGMENT").earned);
		Assert.True(Perso.GetComponent<PlayerController>().RareLightCollectible.intensity > 0);

		DieOnTheSpikesAndRespawn(gestion, 4f);
		Assert.Equal(3, gestion.GetCollectibleCount());
		Assert.Null(GameObject.Find("Collectible 1"));
		Assert.Null(GameObject.Find("Collectible Rare"));
		Assert.NotNull(GameObject.Find("Rare Alpha(Clone)"));
	}

	[Fact]
	public void TheLevelEndCountsUpShowsTheNextLevelButtonAndUnlocksTheLevelsAchievements()
	{
		Gestion gestion = Play.NewGame("Slot01");
		RunRightUntil(8.5f, 3f);
		Host.Run(0.5f);
		gestion.DisplayEndMenu("Level_02_Darsh");
		Play.Until(() => Play.Private<int>(gestion, "EtapeLevelEnd") >= 3, 8f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(3, Play.Private<int[]>(gestion, "LevelArray")[1]);
		NumberDisplay score = gestion.DisplayNumberMain.GetComponent<NumberDisplay>();
		Assert.Same(score.Chifres3, score.OnesDisplay.renderer.material);
		Assert.True(gestion.MessageCollectible.renderer.enabled);
		GameObject next = GameObject.Find("3D- NEXT LVL");
		Assert.True(next.renderer.enabled);
		Assert.Equal(Vector3.zero, ((BoxCollider)next.collider).center);
		foreach (string name in new[] { "PERFECT:Level_01_Darsh", "COMPLETE:Level_01_Darsh", "ALL_COLLECTIBLES" })
			Assert.True(AchievementManager.GetAchievementByName(name).earned, name);
		Assert.Equal(2, Play.ReadInts("Slot01.data", 57)[56]);

		MenuButton button = next.GetComponent<MenuButton>();
		button.MouseDown();
		button.MouseUp();
		Play.Until(() => Application.loadedLevelName == "Level_02_Darsh" && gestion.FonduAuNoir.layer == 2, 14f);
		Assert.Equal(1f, Time.timeScale);
	}

	static GameObject Prefab(string name, bool emitter)
	{
		return Host.Prefab(() =>
		{
			GameObject go = Scenes.Obj(name);
			if (emitter) go.AddComponent<ParticleEmitter>();
			return go;
		});
	}

	[Fact]
	public void WaterSplashesAndRipplesUnderThePlayerSpikesKillAndTheVoidRemovesWhatFalls()
	{
		PlayerController perso = Level();
		TriggerEau water = Scenes.Trigger("Eau", 3, 0.5f).AddComponent<TriggerEau>();
		water.PrefabRiple = Prefab("Ride", true);
		water.PrefabLand = Prefab("Plouf", false);
		water.PrefabJump = Prefab("Sortie", false);
		water.AudioClips = new[] { new AudioClip("Eau", 0.5f) };
		water.AudioSources = new[] { Scenes.Sound("Eau 1", water.gameObject), Scenes.Sound("Eau 2", water.gameObject), Scenes.Sound("Eau 3", water.gameObject) };
		Host.Step();
		ParticleEmitter ripple = GameObject.Find("Ride(Clone)").GetComponent<ParticleEmitter>();
		Assert.False(ripple.emit);
		RunRightUntil(3f, 2f);
		Assert.NotNull(GameObject.Find("Plouf(Clone)"));
		Assert.Contains("Eau", Host.Played);
		Assert.True(ripple.emit);
		Assert.Equal(Perso.transform.position.x, ripple.transform.position.x, 0);
		RunRightUntil(4.5f, 1f);
		Host.Step();
		Assert.NotNull(GameObject.Find("Sortie(Clone)"));
		Assert.False(ripple.emit);

		RunRightUntil(19f, 4f);
		Play.Until(() => perso.Dead, 1f);
		Assert.Contains("DeathSound", Host.Played);

		Scenes.Trigger("Vide", 40, -10).AddComponent<AntiFall>();
		GameObject box = Scenes.Solid("Caisse", null, 40, 5);
		box.AddComponent<Rigidbody>();
		Play.Until(() => box == null, 2f);
	}

	[Fact]
	public void TheCameraFollowsThePlayerAndCamerasSwitchTheRenderSettingsWhileTheyRender()
	{
		PlayerController perso = Level();
		GameObject follower = GameObject.Find("CAMERA");
		Perso.transform.position = new Vector3(10, 0.871f, 0);
		Host.Run(1.5f);
		Assert.Equal(10f, follower.transform.position.x, 1);
		Assert.Equal(2.871f, follower.transform.position.y, 1);

		RenderSettings.fog = true;
		GameObject main = GameObject.Find("Main Camera");
		main.AddComponent<AntiFogCam>();
		SwitchRenderSettings night = GameObject.Find("Sub Camera").AddComponent<SwitchRenderSettings>();
		night.camera.enabled = true;
		night.NewFog = true;
		night.NewFogDensity = 0.5f;
		Recorder seenByMain = main.AddComponent<Recorder>(), seenBySub = night.gameObject.AddComponent<Recorder>();
		Host.Step();
		Assert.Equal(new[] { "fog False 0.01" }, seenByMain.received);
		Assert.Equal(new[] { "fog True 0.5" }, seenBySub.received);
		Assert.True(RenderSettings.fog);
		Assert.Equal(0.01f, RenderSettings.fogDensity);
	}

	[Fact]
	public void HelpersDisableUnseenCollidersEndWithTheirAnimationsOrParticlesAndPlayASoundForTheirTarget()
	{
		PlayerController perso = Level();
		GameObject near = Scenes.Solid("Proche", null, 2, 5);
		near.AddComponent<NoCollisionIsInvisible>();
		Host.Step();
		near.transform.position = new Vector3(100, 5, 0);
		Host.Step();
		Assert.Equal(new Vector3(666, 666, 666), ((BoxCollider)near.collider).center);
		near.transform.position = new Vector3(2, 5, 0);
		Host.Step();
		Assert.Equal(Vector3.zero, ((BoxCollider)near.collider).center);

		GameObject animated = Scenes.Obj("Anime");
		Animation animation = Scenes.Obj("Morceau", animated).AddComponent<Animation>();
		animation.clip = new AnimationClip("Chute", 0.5f);
		animation.Play();
		animated.AddComponent<DestroyOnAnimeEnd>();
		GameObject trail = Scenes.Obj("Trainee");
		GameObject emitter = Scenes.Obj("Emetteur", trail);
		emitter.AddComponent<ParticleEmitter>();
		trail.AddComponent<ParticleEmitterCleanup>();
		Host.Run(0.3f);
		Assert.False(animated == null);
		Object.Destroy(emitter);
		Host.Run(0.4f);
		Assert.True(animated == null);
		Assert.Null(GameObject.Find("Trainee"));

		TriggerSoundPlayer sound = Scenes.Trigger("Grincement", 2, 1).AddComponent<TriggerSoundPlayer>();
		sound.gameObject.AddComponent<AudioSource>();
		sound.Target = Perso;
		sound.Sons = new[] { new AudioClip("Grince", 0.5f) };
		RunRightUntil(2f, 2f);
		Assert.Contains("Grince", Host.Played);
	}

	// The player steps right or not, waits for its seeds to be ready and throws one straight up (the left mouse button
	// throws a good seed, the right one a bad seed); the seed's flight and the beam's growth are waited for.
	static void Throw(int button, bool step)
	{
		Host.Press(KeyCode.D);
		Host.Run(step ? 0.4f : 0f);
		Host.Release(KeyCode.D);
		Host.Run(1f);
		Host.SetMouseButton(button, true);
		Host.Step();
		Host.SetMouseButton(button, false);
		Host.Run(1.2f);
	}

	[Fact]
	public void SeedsSproutBeamsFromTheCeilingAFourthReplacesTheOldestAndBadSeedsOrOneShotTriggersDeleteThem()
	{
		PlayerController perso = Level();
		RunRightUntil(2.5f, 2f);
		Assert.NotNull(perso.Bullet);
		Assert.Null(GameObject.Find("Graines"));
		GameObject[] beams = Play.Private<GameObject[]>(perso, "ArrayTQP");
		GameObject[] thrown = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			Throw(0, true);
			thrown[i] = beams[System.Math.Min(i, 2)];
			Assert.Equal("TQP VD(Clone)", thrown[i].name);
		}
		Assert.Equal(new[] { thrown[1], thrown[2], thrown[3] }, beams);
		Assert.True(thrown[0] == null);
		FireBeam grown = (FireBeam)thrown[3].GetComponentInChildren(typeof(FireBeam));
		Assert.Equal(3f, grown.transform.localScale.y * ((BoxCollider)grown.collider).size.y, 0);
		Assert.Equal(5.2f - 1.5f, grown.transform.position.y, 1);

		Throw(1, false);
		Assert.NotEqual(0, grown.FadeOut);
		Assert.Equal(new[] { thrown[1], thrown[2], Perso }, beams);

		GameObject oneShot = Scenes.Trigger("Casse Poutre", 12.5f, 2.6f);
		oneShot.transform.localScale = new Vector3(3, 0.4f, 1);
		oneShot.AddComponent<OneShotBeam>();
		Throw(0, true);
		Host.Run(0.5f);
		Assert.Equal(new[] { thrown[1], thrown[2], Perso }, beams);
		Assert.Empty(System.Array.FindAll((FireBeam[])Object.FindObjectsOfType(typeof(FireBeam)), b => b.transform.position.x > 11));
		Assert.Equal(5, OBNORIOAchievements.instance.tqpCounter);

		GameObject net = Scenes.Trigger("Filet", 15, 3);
		net.transform.localScale = new Vector3(6, 1, 1);
		net.AddComponent<ProjectileDestroyer>();
		Throw(0, true);
		Assert.Null(GameObject.Find("Projectil(Clone)"));
		Assert.Equal(5, OBNORIOAchievements.instance.tqpCounter);
	}

	// A fire on the level's layout, lit or not, linked to a beam or another fire, under a hearth it spreads from.
	static FireSpreader Fire(float x, bool lit, GameObject beam, GameObject next)
	{
		GameObject prefab = Host.Prefab(() =>
		{
			GameObject go = Scenes.Trigger("Feu", 0, 0);
			FireSpreader fire = go.AddComponent<FireSpreader>();
			fire.IsIgnited = lit;
			fire.LinkedPoutre = beam;
			fire.LinkedFire = next;
			fire.FeedbackFeu = Scenes.Obj("Flammes", go);
			fire.FeedbackFeu.AddComponent<ParticleEmitter>();
			return go;
		});
		GameObject copy = (GameObject)Object.Instantiate(prefab, new Vector3(x, 0.5f, 0), Quaternion.identity);
		copy.name = "Feu";
		copy.transform.parent = Scenes.Obj("Foyer").transform;
		return copy.GetComponent<FireSpreader>();
	}

	[Fact]
	public void AFireIgnitesItsLinkedBeamAndFireThroughTheDispatcherAndBurnsThePlayerToDeath()
	{
		PlayerController perso = Level();
		Scenes.Sound("AudioSource Feu", null);
		GameObject beamPrefab = GameObject.Find("Graines").GetComponent<BulletPickup>().Bullet.GetComponent<Projectil>().TQPVU;
		GameObject beam = (GameObject)Object.Instantiate(beamPrefab, new Vector3(-10, 0, 0), beamPrefab.transform.rotation);
		FireBeam wood = (FireBeam)beam.GetComponentInChildren(typeof(FireBeam));
		FireSpreader far = Fire(-14, false, null, null);
		FireSpreader fire = Fire(-10, true, wood.gameObject, far.gameObject);
		Host.Run(1f);
		Assert.True(wood.Burning);
		Assert.True(far.IsIgnited);
		Assert.Contains("AudioSource Feu", Host.Played);
		Assert.Equal(wood.transform.position.y, fire.transform.position.y, 2);
		Host.Run(5f);
		Assert.True(beam == null);

		// A fire lit around the player did not burn him as he came in: leaving it takes no burn away.
		FireSpreader cold = Fire(Perso.transform.position.x, false, null, null);
		Host.Step(2);
		cold.IsIgnited = true;
		Host.Step(2);
		cold.transform.position += new Vector3(0, 20, 0);
		Host.Step(2);
		Assert.Equal(0, perso.EnFeu);

		Fire(Perso.transform.position.x, true, null, null);
		Host.Run(1f);
		Assert.Equal(1, perso.EnFeu);
		Assert.False(perso.Dead);
		Play.Until(() => perso.Dead, 1.5f);
		Assert.Contains("DeathSound", Host.Played);
	}

	static Action Act(int id, string description = "") { return new Action { idAction = id, Description = description }; }

	[Fact]
	public void ATriggersActionsRunInOrderWithTheirDelaysOnEnterAndOnExit()
	{
		Gestion gestion = Play.NewGame("Slot01");
		GameObject lamp = Scenes.Obj("Lampe");
		lamp.AddComponent<Light>().enabled = false;
		GameObject follower = GameObject.Find("CAMERA");
		ActionTrigger trigger = Scenes.Trigger("Declencheur", 5, 1).AddComponent<ActionTrigger>();
		trigger.transform.localScale = new Vector3(6, 2, 1);
		trigger.ActionOnEnter = new[] { Act(23, "Musique Darsh Boss"), Act(20), Act(110), Act(31) };
		trigger.AssetOnEnter = new[] { null, follower, null, lamp };
		trigger.ActionOnExit = new[] { Act(19), Act(32) };
		trigger.AssetOnExit = new[] { follower, lamp };
		ActionTrigger end = Scenes.Trigger("Fin", 11, 1).AddComponent<ActionTrigger>();
		end.ActionOnEnter = new[] { Act(18, "Level_02_Darsh") };
		end.AssetOnEnter = new GameObject[1];

		Host.Press(KeyCode.D);
		Play.Until(() => Play.Private<int>(follower.GetComponent<ControleCamera>(), "Mode") == 1, 1f);
		Assert.True(GameObject.Find("Musique Darsh Boss").audio.isPlaying);
		Assert.False(lamp.light.enabled);
		Play.Until(() => lamp.light.enabled, 0.3f);
		Play.Until(() => !lamp.light.enabled, 1f);
		Assert.Equal(0, Play.Private<int>(follower.GetComponent<ControleCamera>(), "Mode"));
		Play.Until(() => Play.Private<bool>(gestion, "LevelEnd"), 1f);
		Host.Release(KeyCode.D);
		Assert.True(end == null);
		Play.Until(() => Time.timeScale == 0, 3f);
	}

	// A player who came in during a respawn counts as inside, so he can leave and come in again; a delete of a missing
	// object is passed over; a scale with a dot is read whatever the machine's decimal sign.
	[Fact]
	public void ATriggerEnteredDuringARespawnSkipsAMissingDeleteAndReadsDotScalesUnderAnyCulture()
	{
		Gestion gestion = Play.NewGame("Slot01");
		GameObject lamp = Scenes.Obj("Lampe");
		lamp.AddComponent<Light>().enabled = false;
		ActionTrigger trigger = Scenes.Trigger("Musique", -6, 1).AddComponent<ActionTrigger>();
		trigger.ActionOnEnter = new[] { Act(26, "Musique Darsh Boss"), Act(6), Act(36, "0.5"), Act(31) };
		trigger.AssetOnEnter = new[] { null, null, null, lamp };
		trigger.ActionOnExit = new[] { Act(32) };
		trigger.AssetOnExit = new[] { lamp };
		Play.Set(gestion, "WillGoRepop", true);
		Perso.transform.position = new Vector3(-6, 0.9f, 0);
		Host.Step(3);
		Play.Set(gestion, "WillGoRepop", false);
		Perso.transform.position = new Vector3(0, 0.9f, 0);
		Host.Step(3);
		Assert.False(lamp.light.enabled);

		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = " ";
		CultureInfo.CurrentCulture = comma;
		try
		{
			Perso.transform.position = new Vector3(-6, 0.9f, 0);
			Play.Until(() => lamp.light.enabled, 1f);
			Host.Step(2);
			Assert.Equal(0.5f, AudioSourceHandler.customMusicScale);
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void AGateRunsItsTriggerWhileItsBodiesAreAllKinematicAndTheBossTriggerThrowsKinematicBodies()
	{
		Level();
		GameObject lamp = Scenes.Obj("Lampe");
		lamp.AddComponent<Light>().enabled = false;
		ActionTrigger door = Scenes.Trigger("Porte", 30, 10).AddComponent<ActionTrigger>();
		door.ActionOnEnter = new[] { Act(31) };
		door.AssetOnEnter = new[] { lamp };
		door.ActionOnExit = new[] { Act(32) };
		door.AssetOnExit = new[] { lamp };
		RigidbodyGate gate = Scenes.Obj("Verrou").AddComponent<RigidbodyGate>();
		Rigidbody[] bodies = new Rigidbody[3];
		for (int i = 0; i < 3; i++)
		{
			bodies[i] = Scenes.Solid("Poids " + i, null, 30 + i * 2, 5).AddComponent<Rigidbody>();
			bodies[i].isKinematic = true;
		}
		gate.Target1 = bodies[0].gameObject; gate.Target2 = bodies[1].gameObject; gate.Target3 = bodies[2].gameObject;
		gate.TargetTrigger = door.gameObject;
		Host.Step(3);
		Assert.True(lamp.light.enabled);
		bodies[1].isKinematic = false;
		Host.Step(3);
		Assert.False(lamp.light.enabled);

		Scenes.Trigger("Boss", 40, 3).AddComponent<TriggerKinematikLV12>();
		Rigidbody plate = Scenes.Solid("Plaque", null, 40, 3).AddComponent<Rigidbody>();
		plate.isKinematic = true;
		Host.Step(2);
		Assert.False(plate.isKinematic);
		Assert.True(plate.collider.isTrigger);
		Assert.Equal(2, plate.gameObject.layer);
		Assert.NotEqual(Vector3.zero, plate.velocity);
	}

	static GameObject BeamPrefab(string direction)
	{
		Projectil seed = GameObject.Find("Graines").GetComponent<BulletPickup>().Bullet.GetComponent<Projectil>();
		return direction == "VU" ? seed.TQPVU : seed.TQPHD;
	}

	[Fact]
	public void AJetTrapTriggeredByThePlayerBlinksFiresAndLaunchesItsBeam()
	{
		Level();
		GameObject beam = (GameObject)Object.Instantiate(BeamPrefab("HD"), new Vector3(-8, 1, 0), BeamPrefab("HD").transform.rotation);
		FireBeam wood = (FireBeam)beam.GetComponentInChildren(typeof(FireBeam));
		wood.enabled = false;
		GameObject trap = Scenes.Obj("Piege");
		JetEmitterController jet = Scenes.Obj("Jet", trap).AddComponent<JetEmitterController>();
		jet.TypeScale = true;
		jet.LikedPoutre = beam;
		jet.LikedGraph = Scenes.Mesh("Canon", trap);
		jet.LikedCone = Scenes.Mesh("Cone", trap);
		jet.LikedJet = Scenes.Obj("Jet Vapeur", trap);
		jet.LikedJet.AddComponent<ParticleEmitter>();
		jet.LikedEmitter = Prefab("Bouffee", false);
		jet.TextureJet1 = Scenes.Tex("Jet 1");
		jet.TextureJet2 = Scenes.Tex("Jet 2");
		jet.SecondTexture = Scenes.Tex("Canon chaud");
		ActionTrigger trigger = Scenes.Trigger("Declencheur Piege", 0, 1).AddComponent<ActionTrigger>();
		trigger.ActionOnEnter = new[] { Act(1) };
		trigger.AssetOnEnter = new[] { trap };
		Host.Step(3);
		Assert.True(jet.LikedCone.renderer.enabled);
		Assert.True(jet.LikedJet.GetComponent<ParticleEmitter>().emit);
		Assert.Same(jet.TextureJet1, jet.LikedCone.renderer.material.mainTexture);
		Assert.Equal(0.1f, wood.transform.localScale.y, 2);
		Host.Step(40);
		Assert.True(wood.Go);
		Assert.False(jet.LikedCone.renderer.enabled);
		Assert.Same(jet.SecondTexture, jet.LikedGraph.renderer.material.mainTexture);
		Assert.Equal(-666, Play.Private<int>(jet, "TimerTQP"));
		Play.Until(() => jet == null, 1f);
		Assert.Equal(3f, wood.transform.localScale.y, 0);
		Assert.Equal(-8f + 1.5f, wood.transform.position.x, 1);
	}

	[Fact]
	public void AGrowingBeamPushesThePlayerAtItsTipAndASeedOnABeamsSideGraftsABeamFromItsCorners()
	{
		PlayerController perso = Level();
		GameObject upright = BeamPrefab("VU"), flat = BeamPrefab("HD");
		float before = Perso.transform.position.x;
		GameObject lying = (GameObject)Object.Instantiate(flat, new Vector3(before - 2.5f, 0.9f, 0), flat.transform.rotation);
		FireBeam pusher = (FireBeam)lying.GetComponentInChildren(typeof(FireBeam));
		Play.Until(() => pusher.ObjetAPoucer == Perso, 1f);
		Host.Run(0.4f);
		// The player's side stays 0.1 before the tip.
		float halfWidth = ((CapsuleCollider)Perso.collider).radius * Perso.transform.lossyScale.x;
		Assert.Equal(pusher.transform.position.x + pusher.transform.localScale.y / 2 + 0.1f + halfWidth, Perso.transform.position.x, 2);
		Assert.True(Perso.transform.position.x > before + 0.5f);

		RunRightUntil(2.5f, 2f);
		Host.Run(1f);
		float x = Perso.transform.position.x;
		GameObject trunk = (GameObject)Object.Instantiate(upright, new Vector3(x + 3.5f, 0, 0), upright.transform.rotation);
		Host.Run(1f);
		PlatformCollisionHandler side = (PlatformCollisionHandler)trunk.GetComponentInChildren(typeof(PlatformCollisionHandler));
		side.UpdateCornerPosition(Perso);
		Vector3[] corners = { (Vector3)side.PosCornerArray[0], (Vector3)side.PosCornerArray[1], (Vector3)side.PosCornerArray[2], (Vector3)side.PosCornerArray[3] };
		Assert.Equal(corners[0].y, corners[1].y);
		Assert.Equal(corners[2].y, corners[3].y);
		Assert.Equal(3.1f, corners[3].y - corners[0].y, 2);

		Host.Axes["Axe 4"] = 1f;
		Host.Step(2);
		Host.SetMouseButton(0, true);
		Host.Step();
		Host.SetMouseButton(0, false);
		Host.Axes["Axe 4"] = 0f;
		Host.Run(1.2f);
		GameObject graft = Play.Private<GameObject[]>(perso, "ArrayTQP")[0];
		Assert.Equal("TQP HG(Clone)", graft.name);
		FireBeam branch = (FireBeam)graft.GetComponentInChildren(typeof(FireBeam));
		FireBeam stem = (FireBeam)trunk.GetComponentInChildren(typeof(FireBeam));
		Assert.Same(stem.gameObject, branch.Parent);
		Assert.True(stem.HaveChild);
		Assert.InRange(stem.transform.position.x - branch.transform.position.x, 1.4f, 1.6f);

		// A lying beam catches the player who falls on it, his feet on its top; on layer 10 it throws him along itself.
		GameObject shelf = (GameObject)Object.Instantiate(flat, new Vector3(-6, 3, 0), flat.transform.rotation);
		FireBeam board = (FireBeam)shelf.GetComponentInChildren(typeof(FireBeam));
		Host.Run(1.5f);
		Perso.transform.position = new Vector3(-4.5f, 6, 0);
		Play.Until(() => board.ObjetAPoucer == Perso, 1f);
		float halfHeight = ((CapsuleCollider)Perso.collider).height / 2 * Perso.transform.lossyScale.y;
		Assert.Equal(board.collider.bounds.max.y + halfHeight, Perso.transform.position.y, 2);
		board.gameObject.layer = 10;
		Perso.transform.position = new Vector3(-4.5f, 6, 0);
		Play.Until(() => perso.Ejection.x > 0, 1f);
	}
}
