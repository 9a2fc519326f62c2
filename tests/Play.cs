// Test helpers: a new play session (as Unity's play mode starts: objects, time, input and the scripts' static
// fields anew, save data in a new folder) and scenes built the way the start program builds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static Dictionary<FieldInfo, object> initial;

	public static string NewSession(string dataFolder = null)
	{
		Host.Reset();
		Host.FrameTime = 0.02f;
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(AchievementManager).Assembly.GetTypes())
				if (!type.IsGenericTypeDefinition)
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral) initial[f] = f.GetValue(null) is Array ? ((Array)f.GetValue(null)).Clone() : f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> field in initial)
		{
			object value = field.Value;
			if (value is Array) value = ((Array)value).Clone();
			else if (value is ICollection) value = Activator.CreateInstance(value.GetType());
			if (field.Key.IsInitOnly) { if (value is IList) ((IList)field.Key.GetValue(null)).Clear(); }
			else field.Key.SetValue(null, value);
		}
		if (dataFolder == null)
		{
			dataFolder = Path.Combine(Path.GetTempPath(), "bralalia-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataFolder);
		}
		Host.DataPath = Path.Combine(dataFolder, "Data");
		return dataFolder;
	}

	/// <summary>Loads a scene whose objects the build creates, as LoadLevel does; their Start comes with the next frame.</summary>
	public static void Load(string scene, System.Action build)
	{
		Host.AddScene(scene, build);
		Application.LoadLevel(scene);
		Host.Step();
	}

	/// <summary>The game's build as the start program gives it, booted, then the scene asked for.</summary>
	public static void Game(string scene, string dataFolder = null, System.Action before = null)
	{
		NewSession(dataFolder);
		if (before != null) before();
		Scenes.AddAll();
		Application.LoadLevel("Boot");
		Until(() => Application.loadedLevelName == "Uncanny", 1f);
		if (scene == "Uncanny") return;
		Application.LoadLevel(scene);
		Host.Step();
	}

	/// <summary>The title screen and its manager, with the new game started in a slot and played into the first level.</summary>
	public static Gestion NewGame(string slot, string dataFolder = null)
	{
		Game("Start", dataFolder);
		GameObject.Find(slot).GetComponent<RolloverMainMenu>().MethodOnMouseDown();
		GameObject.Find(slot).GetComponent<RolloverMainMenu>().MethodOnMouseUp();
		Until(() => Application.loadedLevelName == "Level_01_Darsh" && World.FonduAuNoir.layer == 2, 20f);
		return World;
	}

	public static Gestion World { get { return GameObject.Find("WorldOperator").GetComponent<Gestion>(); } }

	/// <summary>Steps the loop until the condition holds; fails past the time given.</summary>
	public static void Until(Func<bool> condition, float seconds)
	{
		for (float t = 0f; !condition(); t += Host.FrameTime)
		{
			Assert.True(t < seconds, "still waiting after " + seconds + " s, in " + Application.loadedLevelName + "; logged: " + string.Join("\n", Host.Logged));
			Host.Step();
		}
	}

	/// <summary>The host's mouse comes to a point of the screen, presses and lets go, a frame each.</summary>
	public static void Click(Vector3 at)
	{
		Host.MousePosition = at + Vector3.one;
		Host.Step();
		Host.MousePosition = at;
		Host.Step();
		Host.SetMouseButton(0, true);
		Host.Step();
		Host.SetMouseButton(0, false);
		Host.Step();
	}

	/// <summary>A click on an object where the camera shows it.</summary>
	public static void Click(GameObject shown, Camera camera) { Click(camera.WorldToScreenPoint(shown.transform.position)); }
	public static void Click(string name, Camera camera) { Click(GameObject.Find(name), camera); }

	/// <summary>A click in the middle of a screen overlay as it is drawn.</summary>
	public static void Click(GameObject overlay)
	{
		Rect drawn = overlay.guiTexture.GetScreenRect();
		Click(new Vector3(drawn.x + drawn.width / 2, drawn.y + drawn.height / 2));
	}

	/// <summary>The save file of that name, as the game names it (a backslash after the data folder).</summary>
	public static string Save(string name) { return Application.dataPath + "\\" + name; }

	/// <summary>A save file of ints, written and read as the game's BinaryWriter/BinaryReader do.</summary>
	public static void WriteInts(string file, params int[] values)
	{
		using (BinaryWriter writer = new BinaryWriter(File.Create(Save(file))))
			foreach (int value in values) writer.Write(value);
	}

	public static int[] ReadInts(string file, int count)
	{
		using (BinaryReader reader = new BinaryReader(File.OpenRead(Save(file))))
		{
			int[] values = new int[count];
			for (int i = 0; i < count; i++) values[i] = reader.ReadInt32();
			return values;
		}
	}

	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	public static GameObject Object(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	public static T Private<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	/// <summary>The boot scene: the achievements wrapper, the standalone SDK under it, the manager with its list.</summary>
	public static AchievementManager Boot(string levelToLoad, params Achievement[] achievements)
	{
		AchievementManager manager = null;
		Host.AddScene("Boot", () =>
		{
			GameObject sdk = new GameObject("ExternalSDKManager");
			sdk.AddComponent<ExternalSDKManager>().LevelToLoad = levelToLoad;
			manager = sdk.AddComponent<AchievementManager>();
			manager.achievements.AddRange(achievements);
			GameObject standalone = new GameObject("StandaloneSDK");
			standalone.transform.parent = sdk.transform;
			standalone.AddComponent<StandaloneSDK>();
			new GameObject("OBNORIOAchievements").AddComponent<OBNORIOAchievements>();
		});
		Host.AddScene(levelToLoad, () => new GameObject("Main Camera").AddComponent<Camera>());
		Application.LoadLevel(0);
		Host.Step();
		Host.Run(0.5f);
		return manager;
	}

	public static Achievement Achievement(string name, int targetPoints)
	{
		return new Achievement { name = name, targetPoints = targetPoints, iconLocked = new Texture2D(8, 8) { name = name + " locked" }, iconUnlocked = new Texture2D(8, 8) { name = name + " unlocked" } };
	}
}

/// <summary>A script that notes the messages it receives.</summary>
public class Recorder : MonoBehaviour
{
	public List<string> received = new List<string>();
	void TriggerMouseEnter() { received.Add("Enter"); }
	void TriggerMouseOver() { received.Add("Over"); }
	void TriggerMouseExit() { received.Add("Exit"); }
	void Pressed(GameObject button) { received.Add("Pressed " + button.name); }
	void OnCutsceneStart() { received.Add("Start"); }
	void OnCutsceneEvent(object name) { received.Add("Event " + name); }
	void OnCutsceneStop() { received.Add("Stop"); }
	void OnPreRender() { received.Add("fog " + RenderSettings.fog + " " + RenderSettings.fogDensity); }
}
