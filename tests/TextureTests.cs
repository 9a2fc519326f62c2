using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TextureTests
{
	static Texture2D Named(string name) { return new Texture2D(4, 4) { name = name }; }

	// An animator on a rendered object, playing its textures once at 8 a second.
	static TextureAnimator Animator(string name, List<Texture2D> textures)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<MeshRenderer>();
		TextureAnimator animator = go.AddComponent<TextureAnimator>();
		animator.Textures = textures;
		animator.framerate = 8;
		animator.playOnce = true;
		return animator;
	}

	[Fact]
	public void J15_TheAnimatorPlaysItsTexturesInOrderOnceAndSortsThemByNumber()
	{
		Play.NewSession();
		TextureAnimator animator = Animator("Flame", new List<Texture2D> { Named("flame10"), Named("flame2"), Named("flame1") });
		GameObject go = animator.gameObject;
		go.SendMessage("TrierTextures");
		Assert.Equal(new[] { "flame1", "flame2", "flame10" }, animator.Textures.ConvertAll(t => t.name).ToArray());

		Host.FrameTime = 0.03125f;
		go.SendMessage("Play");
		Assert.Equal("flame1", go.renderer.material.mainTexture.name);
		Host.Run(0.125f);
		Assert.Equal("flame2", go.renderer.material.mainTexture.name);
		Host.Run(0.125f);
		Assert.Equal("flame10", go.renderer.material.mainTexture.name);
		Host.Run(0.5f);
		Assert.Equal("flame10", go.renderer.material.mainTexture.name);
		Assert.False(Play.Private<bool>(animator, "_isPlaying"));

		animator.Sens = TextureAnimator.AnimationSens.Backward;
		animator.playOnce = false;
		go.SendMessage("Play");
		Assert.Equal("flame1", go.renderer.material.mainTexture.name);
		Host.Run(0.125f);
		Assert.Equal("flame10", go.renderer.material.mainTexture.name);

		// Backward and once: from the last texture to the first.
		TextureAnimator reverse = Animator("Smoke", animator.Textures);
		GameObject smoke = reverse.gameObject;
		reverse.Sens = TextureAnimator.AnimationSens.Backward;
		smoke.SendMessage("Play");
		Assert.Equal("flame10", smoke.renderer.material.mainTexture.name);
		Host.Run(0.125f);
		Assert.Equal("flame2", smoke.renderer.material.mainTexture.name);
		Host.Run(0.625f);
		Assert.Equal("flame1", smoke.renderer.material.mainTexture.name);
		Assert.False(Play.Private<bool>(reverse, "_isPlaying"));
	}

	[Fact]
	public void J16_TheChangerSetsTextureOffsetAndScaleAndResetsThemForRenderTextures()
	{
		Play.NewSession();
		GameObject screen = new GameObject("Screen");
		screen.AddComponent<MeshRenderer>();
		TextureChanger changer = screen.AddComponent<TextureChanger>();
		changer.SetTexture(Named("poster"));
		changer.SetOffset(new Vector2(0.5f, 0f));
		changer.SetScale(new Vector2(2f, 2f));
		Material material = screen.renderer.material;
		Assert.Equal("poster", material.mainTexture.name);
		Assert.Equal(new Vector2(0.5f, 0f), material.GetTextureOffset("_MainTex"));

		RenderTexture live = new RenderTexture(64, 64, 16);
		changer.SetTexture(live);
		Assert.Same(live, material.mainTexture);
		Assert.Equal(Vector2.zero, material.GetTextureOffset("_MainTex"));
		Assert.Equal(Vector2.one, material.GetTextureScale("_MainTex"));
	}

	[Fact]
	public void J17_EachLevelGetsItsColourRampOnTheNamedCameras()
	{
		Play.NewSession();
		Texture2D tong = Named("ramp tong"), welnoto = Named("ramp welnoto");
		Host.AddScene("Boot", () =>
		{
			AutoColorCorrection auto = new GameObject("Colors").AddComponent<AutoColorCorrection>();
			auto.ColorShader = Shader.Find("Hidden/Grayscale");
			auto.camerasName = new[] { "Main Camera", "" };
			auto.colorCorrections = new[] { new AutoColorCorrectionItem { LevelName = "Level_04_Tong", Ramp = tong }, new AutoColorCorrectionItem { LevelName = "Level_08_Welnoto", Ramp = welnoto } };
		});
		Host.AddScene("Level_04_Tong", () => new GameObject("Main Camera").AddComponent<Camera>());
		Host.AddScene("Level_08_Welnoto", () => new GameObject("Main Camera").AddComponent<Camera>());
		Application.LoadLevel(0);
		Host.Step();
		Application.LoadLevel("Level_04_Tong");
		Host.Step(2);
		Assert.Same(tong, GameObject.Find("Main Camera").GetComponent<ColorCorrectionEffect>().textureRamp);
		Application.LoadLevel("Level_08_Welnoto");
		Host.Step(2);
		ColorCorrectionEffect effect = GameObject.Find("Main Camera").GetComponent<ColorCorrectionEffect>();
		Assert.Same(welnoto, effect.textureRamp);
		Assert.Equal("Hidden/Grayscale", effect.shader.name);
	}

	[Fact]
	public void J18_TheScalerFollowsItsCurveForwardAndBack()
	{
		Play.NewSession();
		TQPScaler scaler = new GameObject("TQP").AddComponent<TQPScaler>();
		scaler.scaleOnAwake = false;
		scaler.scaleTo = new Vector3(2, 2, 2);
		scaler.curve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		scaler.Scale(1);
		Host.Run(0.5f);
		Assert.InRange(scaler.transform.localScale.x, 0.9f, 1.1f);
		Host.Run(0.6f);
		Assert.Equal(new Vector3(2, 2, 2), scaler.transform.localScale);
		scaler.Scale(-2);
		Host.Run(0.6f);
		Assert.Equal(Vector3.zero, scaler.transform.localScale);
	}

	[Fact]
	public void J19_AnimationsPlayWhilePersoIsInsideTheTrigger()
	{
		Play.NewSession();
		Animation fan = null;
		GameObject perso = null;
		Play.Load("Level_03", () =>
		{
			fan = new GameObject("Fan").AddComponent<Animation>();
			fan.clip = new AnimationClip("spin", 5f);
			AnimationTrigger trigger = new GameObject("Zone").AddComponent<AnimationTrigger>();
			trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			trigger.gameObject.GetComponent<BoxCollider>().size = new Vector3(4, 4, 4);
			trigger.AddTarget(fan);
			perso = Play.Object("Perso", new Vector3(10, 0, 0));
			perso.AddComponent<BoxCollider>();
			perso.AddComponent<Rigidbody>().isKinematic = true;
		});
		Assert.False(fan.isPlaying);
		Assert.False(fan.playAutomatically);
		perso.transform.position = Vector3.zero;
		Host.Run(0.5f);
		Assert.True(fan.IsPlaying("spin"));
		Assert.InRange(fan["spin"].time, 0.4f, 0.52f);
		perso.transform.position = new Vector3(10, 0, 0);
		Host.Run(0.1f);
		Assert.False(fan.isPlaying);
	}

	[Fact]
	public void J20_CirclesAndBoundingRectangles()
	{
		Play.NewSession();
		Circle2 circle = new Circle2 { radius = 2, Center = new Vector2(10, 10) };
		Assert.True(circle.Contains(new Vector2(11, 11)));
		Assert.False(circle.Contains(new Vector2(12, 12)));
		Rect rect = circle.ToRect();
		Assert.Equal(new Rect(8, 8, 4, 4), rect);
		Assert.Equal(768 - 12, circle.ToRenderRect().y);

		Transform box = Play.Object("Box", new Vector3(1, 0, 0)).transform;
		Rectangle world = Rectangle.CreateBoundingRectangle(box, new Bounds(new Vector3(1, 0, 0), new Vector3(2, 2, 2)), true);
		Assert.Equal(new Vector3(2, 1, 1), world.p1);
		Assert.Equal(new Vector3(0, -1, -1), world.p7);
		Assert.Equal(new Vector3(2, 1, -1), world.p2);
		box.localScale = new Vector3(2, 1, 1);
		Rectangle local = Rectangle.CreateBoundingRectangle(box, new Bounds(Vector3.zero, new Vector3(2, 2, 2)), false);
		Assert.Equal(new Vector3(3, 1, 1), local.p1);
		Assert.Equal(new Vector3(-1, -1, -1), local.p7);
	}
}
