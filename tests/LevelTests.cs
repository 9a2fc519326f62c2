// Part 001, playing a level: the player's moves and deaths, checkpoints and respawn, collectibles, the level end,
// the hazards, the cameras and render helpers. The level is the start program's first level.
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameObject Perso { get { return GameObject.Find("Perso"); } }

	// The first level alone, without the manager: the player can be played at once.
	static PlayerController Level()
	{
		Play.NewSession();
		Scenes.AddAll();
		Application.LoadLevel("Level_01_Darsh");
		Host.Run(0.5f);
		return Perso.GetComponent<PlayerController>();
	}

	static void RunRightUntil(float x, float seconds)
	{
		Host.Press(KeyCode.D);
		Play.Until(() => Perso.transform.position.x > x, seconds);
		Host.Release(KeyCode.D);
	}

	[Fact]
	public void PlayerFallsOnTheFloorRunsWithTheKeyHeldJumpsAndLands()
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
		Assert.Equal(1, System.BitConverter.ToInt32(File.ReadAllBytes(Play.Save("Slot01.data")), 62 * 4));

		RunRightUntil(19f, 3f);
		Play.Until(() => Perso.GetComponent<PlayerController>().Dead, 1f);
		Assert.Contains("DeathSound", Host.Played);
		Play.Until(() => gestion.FonduAuNoir.layer == 16, 2f);
		Play.Until(() => gestion.FonduAuNoir.layer == 2, 6f);
		Assert.False(Perso.GetComponent<PlayerController>().Dead);
		Assert.Equal(12f, Perso.transform.position.x, 1);
		Assert.False(OBNORIOAchievements.instance.perfect);
	}
}
