// The start program: the host's part that Unity's player does. It creates the objects each scene holds, with the
// Inspector values the scripts read, hands the scenes to the engine stand-in, runs its loop and prints what the
// game does. The save data goes in a folder of the system's temporary folder.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Echo = line => Console.WriteLine("[" + Time.time.ToString("0.00") + "] " + line);
		Host.DataPath = Path.Combine(Path.GetTempPath(), "Bralalia", "Data");
		Directory.CreateDirectory(Host.DataPath);
		Host.AddScene("Boot", Boot);
		Host.AddScene("Uncanny", Uncanny);

		Application.LoadLevel(0);
		Run(1f);
		for (int i = 0; i < AchievementManager.countAchievements; i++)
			Console.WriteLine(AchievementManager.GetAchievementByIndex(i));
	}

	// Steps the loop, telling each level that gets loaded.
	static void Run(float seconds)
	{
		string level = Application.loadedLevelName;
		for (float t = 0f; t < seconds; t += Host.FrameTime)
		{
			Host.Step();
			if (Application.loadedLevelName != level)
			{
				level = Application.loadedLevelName;
				Host.Echo("Level loaded: " + level);
			}
		}
	}

	static Achievement Achievement(string name, int targetPoints)
	{
		return new Achievement { name = name, targetPoints = targetPoints, iconLocked = new Texture2D(64, 64), iconUnlocked = new Texture2D(64, 64), notification = new Texture2D(256, 64) };
	}

	// The boot scene: the achievements wrapper with the standalone SDK under it, the achievements, the game events.
	static void Boot()
	{
		GameObject sdk = new GameObject("ExternalSDKManager");
		sdk.AddComponent<ExternalSDKManager>().LevelToLoad = "Uncanny";
		AchievementManager manager = sdk.AddComponent<AchievementManager>();
		manager.achievements.AddRange(new[] { Achievement("FIRST_FRAGMENT", 1), Achievement("FRAGMENT1", 1), Achievement("THREE_BEAM", 1),
			Achievement("SQUEEZE", 1), Achievement("ALL_COLLECTIBLES", 30), Achievement("PERFECT:Level_01_Darsh", 1) });
		GameObject standalone = new GameObject("StandaloneSDK");
		standalone.transform.parent = sdk.transform;
		standalone.AddComponent<StandaloneSDK>();
		new GameObject("OBNORIOAchievements").AddComponent<OBNORIOAchievements>();
	}

	static void Uncanny()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}
}
