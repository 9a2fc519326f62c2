using UnityEngine;
using Xunit;

public class ConfigTests
{
	[Fact]
	public void J6_PersistentValuesAreKeptInTheDataFile()
	{
		string folder = Play.NewSession();
		PersistentData.SetFloat("volume", 0.25f);
		PersistentData.SetBool("seen", true);
		PersistentData.SetInt("level", 4);
		PersistentData.SetString("slot", "Slot02");

		Play.NewSession(folder);
		Assert.Equal(0.25f, PersistentData.GetFloat("volume"));
		Assert.True(PersistentData.GetBool("seen"));
		Assert.Equal(4, PersistentData.GetInt("level"));
		Assert.Equal("Slot02", PersistentData.GetString("slot"));
	}

	[Fact]
	public void ValuesReadBeforeTheyWereSavedAreTheDefaults()
	{
		Play.NewSession();
		Assert.Equal(0, PersistentData.GetInt("never"));
		Assert.False(PersistentData.GetBool("never either"));
		Assert.Null(PersistentData.GetString("nothing"));
		Assert.Equal(0f, PersistentData.GetFloat("none"));
	}

	[Fact]
	public void J7_ReferenceCachesLooksUpAgainAndForgetsDestroyedObjects()
	{
		Play.NewSession();
		GameObject first = new GameObject("Light");
		new GameObject("Wall");
		Assert.Same(first, Reference.Find("Light"));
		Reference.Find("Wall");
		Assert.Equal(2, Reference.CountObjects());

		Object.Destroy(first);
		Host.Step();
		GameObject second = new GameObject("Light");
		Assert.Same(second, Reference.Find("Light"));

		Object.Destroy(second);
		Host.Step();
		Reference.ClearNullReferences();
		Assert.Equal(1, Reference.CountObjects());
		Reference.ClearAll();
		Assert.Equal(0, Reference.CountObjects());
	}

	[Fact]
	public void J8_TheCameraTweensToAPointOfViewEvenWhenPausedAndValuesAreShared()
	{
		Play.NewSession();
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		Transform pdv = Play.Object("PDV", new Vector3(0, 0, -10)).transform;
		Transform target = Play.Object("LookAt", new Vector3(10, 0, -10)).transform;
		Time.timeScale = 0f;
		Misc.TweenCamera(camera, pdv, target, 1f);
		Host.Step();
		Assert.True(Misc.IsCameraTweening(camera));
		Host.Run(1.1f);
		Assert.False(Misc.IsCameraTweening(camera));
		Assert.Equal(pdv.position, camera.transform.position);
		Assert.Equal(Vector3.right, camera.transform.forward);

		Assert.False(Misc.HasReference("score"));
		Misc.SetReference("score", 3);
		Misc.SetReference("score", 5);
		Assert.Equal(5, Misc.GetReference<int>("score"));
		Assert.Null(Misc.GetReference<string>("missing"));
	}

	[Fact]
	public void J9_RealTimeRunsWhileTimeIsPaused()
	{
		Play.NewSession();
		Time.timeScale = 0f;
		RealTime.GetInstance();
		Host.Step(3);
		Assert.Equal(0f, Time.deltaTime);
		Assert.Equal(0.02f, RealTime.deltaTime, 4);
		Assert.True(Object.FindObjectOfType(typeof(RealTime)) != null);
	}

	static Recorder Target(Vector3 position)
	{
		Recorder target = Play.Object("Target", position).AddComponent<Recorder>();
		target.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		return target;
	}

	[Fact]
	public void J10_TheObjectUnderTheCursorGetsEnterOverExitUntilTheManagerIsOff()
	{
		Play.NewSession();
		Camera camera = new GameObject("Menu Camera").AddComponent<Camera>();
		camera.depth = 20;
		camera.gameObject.AddComponent<MouseColliderManager>().useMousePosition = true;
		Recorder target = Target(new Vector3(0, 0, 10));
		Host.MousePosition = new Vector3(512, 384, 0);
		Host.Step(2);
		Assert.Equal(new[] { "Enter", "Over", "Over" }, target.received.ToArray());
		Host.MousePosition = new Vector3(10, 10, 0);
		Host.Step();
		Assert.Equal("Exit", target.received[3]);

		MouseColliderManager.SetActive(false);
		Host.MousePosition = new Vector3(512, 384, 0);
		Host.Step();
		Assert.Equal(4, target.received.Count);
	}

	[Fact]
	public void TheManagerFollowsTheCustomCursorOnlyOnItsDepth()
	{
		Play.NewSession();
		new GameObject("Cursor").AddComponent<CustomCursor>();
		Camera camera = new GameObject("Menu Camera").AddComponent<Camera>();
		camera.gameObject.AddComponent<MouseColliderManager>();
		Recorder target = Target(new Vector3(0, 0, 10));
		Host.Axes["Axe 1"] = 1f;
		Host.Step(40);
		Assert.Empty(target.received);
		Host.Axes["Axe 1"] = 0f;
		CustomCursor.mousePosition = new Vector2(512, 384);
		camera.depth = 20;
		Host.Step();
		Assert.Equal(new[] { "Enter", "Over" }, target.received.ToArray());
		Host.Axes["Axe 1"] = -1f;
		Host.Step(40);
		Assert.True(CustomCursor.mouseHasMoved);
		Assert.Equal(100f, CustomCursor.mousePosition.x);
		Assert.Equal("Exit", target.received[target.received.Count - 1]);
	}

	[Fact]
	public void J11_MouseOverScalesChangesTexturesAndButtonsSendTheirMessage()
	{
		Play.NewSession();
		Camera camera = new GameObject("Menu Camera").AddComponent<Camera>();
		camera.depth = 20;
		camera.gameObject.AddComponent<MouseColliderManager>().useMousePosition = true;
		Recorder receiver = new GameObject("Receiver").AddComponent<Recorder>();
		AudioClip clic = new AudioClip("clic", 0.2f), over = new AudioClip("rollover", 0.2f);
		new GameObject("AudioSource Clic").AddComponent<AudioSource>().clip = clic;
		new GameObject("AudioSource RollOver").AddComponent<AudioSource>().clip = over;
		GameObject button = Play.Object("Button", new Vector3(0, 0, 10));
		button.AddComponent<BoxCollider>();
		ScaleMouseOver scale = button.AddComponent<ScaleMouseOver>();
		scale.scaleOut = Vector3.one;
		scale.scaleOver = new Vector3(1.5f, 1.5f, 1.5f);
		TextureMouseReactor reactor = button.AddComponent<TextureMouseReactor>();
		button.AddComponent<MeshRenderer>();
		reactor.mouseOver = new Texture2D(4, 4);
		reactor.mouseOut = new Texture2D(4, 4);
		SimpleButton simple = button.AddComponent<SimpleButton>();
		simple.Target = receiver.gameObject;
		simple.Message = "Pressed";

		Host.MousePosition = new Vector3(10, 10, 0);
		Host.Step();
		Assert.Same(reactor.mouseOut, button.renderer.material.mainTexture);
		Host.MousePosition = new Vector3(512, 384, 0);
		Host.Step();
		Assert.Equal(scale.scaleOver, button.transform.localScale);
		Assert.Same(reactor.mouseOver, button.renderer.material.mainTexture);
		Assert.Equal(new[] { "rollover" }, Host.Played.ToArray());
		Host.SetMouseButton(0, true);
		Host.Step();
		Assert.Equal(new[] { "Pressed Button" }, receiver.received.ToArray());
		Assert.Equal("clic", Host.Played[1]);
		Host.Step();
		Assert.Single(receiver.received);
		Host.MousePosition = new Vector3(10, 10, 0);
		Host.Step();
		Assert.Equal(Vector3.one, button.transform.localScale);
		Assert.Same(reactor.mouseOut, button.renderer.material.mainTexture);
	}
}
