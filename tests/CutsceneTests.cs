using UnityEngine;
using Xunit;

public class CutsceneTests
{
	Cutscene scene;
	GameObject perso, lamp;
	Camera wide, close;
	CutsceneGroup group;
	CutsceneKey start, end;
	CutsceneClip wave;
	CutsceneCut first, second;

	CutsceneTrack Track(CutsceneTrack.TrackType type)
	{
		group.CreateTrack(type);
		return group.Tracks[group.Tracks.Count - 1];
	}

	// A cutscene as the editor leaves it in a scene: Perso walks from 0 to (4,0,0) in 2 s and waves from 1 s to 3 s,
	// the wide camera films until 2 s and the close one until 4 s, the lamp goes off and dims at 3 s, "Boom" at 2.5 s.
	void Build(bool playOnStart)
	{
		Play.NewSession();
		Host.FrameTime = 0.03125f;
		Play.Load("Cinematic", () =>
		{
			perso = Play.Object("Perso", Vector3.zero);
			perso.AddComponent<Recorder>();
			perso.AddComponent<Animation>().clip = new AnimationClip("wave", 2f);
			wide = new GameObject("Wide").AddComponent<Camera>();
			close = new GameObject("Close").AddComponent<Camera>();
			lamp = new GameObject("Lamp");
			lamp.AddComponent<MeshRenderer>();
			lamp.AddComponent<Light>();
			scene = new GameObject("Cutscene").AddComponent<Cutscene>();
			scene.outPoint = 4f;
			scene.PlayOnStart = playOnStart;
			group = CutsceneGroup.Create(perso, scene);
			scene.Groups.Add(group);

			CutsceneTrack moves = Track(CutsceneTrack.TrackType.Movement);
			start = CutsceneKey.Create(0f, moves);
			moves.Keys.Add(start);
			end = CutsceneKey.Create(2f, moves);
			end.Position = new Vector3(4, 0, 0);
			end.Scale = new Vector3(2, 2, 2);
			moves.Keys.Add(end);

			CutsceneTrack clips = Track(CutsceneTrack.TrackType.Animation);
			wave = CutsceneClip.Create(1f, clips);
			wave.CrossfadeIn = true;
			clips.Clips.Add(wave);

			CutsceneTrack cuts = Track(CutsceneTrack.TrackType.Cut);
			first = CutsceneCut.Create(0f, cuts);
			first.editedCamera = wide;
			first.timeEnd = 2f;
			cuts.Cuts.Add(first);
			second = CutsceneCut.Create(2f, cuts);
			second.editedCamera = close;
			second.timeEnd = 4f;
			second.rect = new Rect(0, 0, 0.5f, 1);
			cuts.Cuts.Add(second);

			CutsceneTrack properties = Track(CutsceneTrack.TrackType.Property);
			CutsceneProperty off = CutsceneProperty.Create(3f, properties);
			off.component = lamp.renderer;
			off.propertyName = "enabled";
			off.propertyType = CutsceneProperty.PropertyType.Boolean;
			properties.Properties.Add(off);
			CutsceneProperty dim = CutsceneProperty.Create(3f, properties);
			dim.component = lamp.light;
			dim.propertyName = "intensity";
			dim.FloatValue = 0.25f;
			properties.Properties.Add(dim);

			CutsceneTrack events = Track(CutsceneTrack.TrackType.Event);
			CutsceneEvent boom = CutsceneEvent.Create(2.5f, events);
			boom.EventName = "Boom";
			events.Events.Add(boom);
		});
	}

	[Fact]
	public void J21_APlayedCutsceneMovesAnimatesCutsPropertiesAndEvents()
	{
		Build(true);
		CutsceneGroup untargeted = CutsceneGroup.Create(null, scene);
		scene.Groups.Add(untargeted);
		untargeted.CreateTrack(CutsceneTrack.TrackType.Event);
		untargeted.Tracks[0].Events.Add(CutsceneEvent.Create(0.5f, untargeted.Tracks[0]));
		end.EulerAngles = new Vector3(0, 90, 0);
		Host.Step(32);
		Assert.Equal(1f, scene.time);
		Assert.Equal(new Vector3(2, 0, 0), perso.transform.position);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), perso.transform.localScale);
		Assert.True(perso.transform.rotation == Quaternion.Euler(0, 45, 0));
		Host.Step(16);
		AnimationState state = perso.animation["wave"];
		Assert.True(state.enabled);
		Assert.Equal(0.5f, state.time, 4);
		Assert.Equal(1f, state.weight);
		Assert.True(wide.enabled && !close.enabled);
		Assert.Equal(10f, wide.depth);
		Host.Step(32);
		Assert.Equal(new Vector3(4, 0, 0), perso.transform.position);
		Assert.True(close.enabled && !wide.enabled);
		Assert.Equal(new Rect(0, 0, 0.5f, 1), close.rect);
		Assert.Equal(new[] { "Start", "Event Boom" }, perso.GetComponent<Recorder>().received.ToArray());
		Assert.True(lamp.renderer.enabled);
		Host.Step(16);
		Assert.False(lamp.renderer.enabled);
		Assert.Equal(0.25f, lamp.light.intensity);
		Host.Step(40);
		Assert.False(scene.IsPlaying);
		Assert.False(state.enabled);
		Assert.Equal(new[] { "Start", "Event Boom", "Stop" }, perso.GetComponent<Recorder>().received.ToArray());
	}

	[Fact]
	public void J22_BuildingFindsNeighboursClampsTimesAndRemoves()
	{
		Build(false);
		Assert.Equal(3f, wave.timeEnd);
		Assert.Same(start, end.GetBefore());
		Assert.Same(end, start.GetAfter());
		Assert.Null(start.GetBefore());
		Assert.Same(first, second.GetBefore());
		Assert.Equal(2f, second.minTime);
		second.timeStart = 0.5f;
		Assert.Equal(2f, second.timeStart);
		first.timeEnd = 3f;
		Assert.Equal(2f, first.timeEnd);
		CutsceneEvent late = CutsceneEvent.Create(9f, group.Tracks[4]);
		Assert.Equal(4f, late.timePos);
		end.Selected = true;
		Assert.Same(end, scene.selectedKey);
		Assert.False(start.Selected);

		group.Tracks[0].Destroy();
		Assert.Equal(4, group.Tracks.Count);
		Assert.True(start == null && end == null);
		group.Destroy();
		Assert.Empty(scene.Groups);
		Assert.True(group == null && wave == null);
		Host.Step(5);
		Assert.False(scene.IsPlaying);
	}

	[Fact]
	public void BezierKeysFiltersAndItemsOutOfRange()
	{
		Assert.Equal(Vector3.zero, Geom.GetBezier(Vector3.zero, Vector3.up, new Vector3(1, 1, 0), Vector3.right, 0f));
		Assert.Equal(Vector3.right, Geom.GetBezier(Vector3.zero, Vector3.up, new Vector3(1, 1, 0), Vector3.right, 1f));
		Assert.Equal(new Vector3(0.5f, 0.75f, 0), Geom.GetBezier(Vector3.zero, Vector3.up, new Vector3(1, 1, 0), Vector3.right, 0.5f));

		Build(false);
		start.Interpolation = CutsceneKey.InterpolationType.None;
		Assert.Equal(Vector3.zero, group.GetPosAtTime(1f));
		start.Interpolation = CutsceneKey.InterpolationType.Bezier;
		end.Interpolation = CutsceneKey.InterpolationType.Bezier;
		start.Tangeant2 = new Vector3(0, 3, 0);
		end.Tangeant1 = new Vector3(4, 3, 0);
		Assert.Equal(new Vector3(2, 2.25f, 0), group.GetPosAtTime(1f));

		group.PlayAtTime(1f, new[] { CutsceneTrack.TrackType.Movement });
		Assert.Equal(Vector3.zero, perso.transform.position);
		Assert.True(perso.animation["wave"].enabled);
		Assert.Equal(0f, perso.animation["wave"].weight);
		group.PlayAtTime(3.5f, null);
		Assert.False(perso.animation["wave"].enabled);
		Assert.False(wide.enabled);
		Assert.Equal(0f, wide.depth);

		scene.PreserveRatio = true;
		scene.ForceRatio = Cutscene.AspectRatio.Ratio16_9;
		group.PlayAtTime(3.5f, null);
		Assert.Equal(new Rect(0, 0.125f, 1, 0.75f), close.rect);
	}
}
