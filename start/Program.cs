// The start program: the host's part that Unity's player does. It creates the objects each scene holds, with the
// Inspector values the scripts read, hands the scenes to the engine stand-in, runs its loop and prints what the
// game does. The save data goes in a folder of the system's temporary folder and stays there: the first run goes
// through the resolution scene and starts a new game in slot 1, the next ones continue it from the title's menu.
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
		Scenes.AddAll();

		Application.LoadLevel(0);
		Run(12f);
		if (Application.loadedLevelName == "Scene Resolution")
		{
			Run(4f);
			Click("BT APPLY", Camera.main);
			Run(4f);
		}
		Run(1f);
		Click("Slot01", Camera.main);
		Run(3f);
		if (Time.timeScale == 0)
			Click("3D- CONTINUE", GameObject.Find("RenderMenu").camera);
		Run(14f);
		Report();

		// In the level: run right over the seeds, the collectibles and the checkpoint, throw a seed up at the fertile
		// ceiling, run on into the spikes, then come back to life.
		Hold(KeyCode.D, 2f);
		Report();
		Run(1f);
		Host.SetMouseButton(0, true);
		Run(0.02f);
		Host.SetMouseButton(0, false);
		Run(1.5f);
		Report();
		Hold(KeyCode.D, 2f);
		Report();
		Run(5f);
		Report();
		Host.Press(KeyCode.D);
		Run(1.2f);
		Hold(KeyCode.Space, 1.5f);
		Host.Release(KeyCode.D);
		Report();
		Run(8f);
		Host.Echo("End menu: time scale " + Time.timeScale + ", next level button shown: " + GameObject.Find("3D- NEXT LVL").renderer.enabled);
		for (int i = 0; i < AchievementManager.countAchievements; i++)
			Console.WriteLine(AchievementManager.GetAchievementByIndex(i));
		foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Host.DataPath), "Data\\*"))
			Console.WriteLine("Saved: " + Path.GetFileName(file));
	}

	// What the player and the manager are at.
	static void Report()
	{
		GameObject perso = GameObject.Find("Perso");
		Gestion gestion = GameObject.Find("WorldOperator").GetComponent<Gestion>();
		if (perso != null)
			Host.Echo("Perso at " + perso.transform.position + (perso.GetComponent<PlayerController>().Dead ? ", dead" : "") + "; collectibles: "
				+ gestion.GetCollectibleCount() + ", checkpoint: " + gestion.CurrentIndex + ", beams: " + UnityEngine.Object.FindObjectsOfType(typeof(FireBeam)).Length);
	}

	static void Hold(KeyCode key, float seconds)
	{
		Host.Press(key);
		Run(seconds);
		Host.Release(key);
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

	// The mouse goes over an object as the camera sees it, presses and lets go.
	static void Click(string name, Camera camera)
	{
		Host.MousePosition = camera.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Host.Echo("Click on " + name);
		Host.Step();
		Host.SetMouseButton(0, true);
		Host.Step();
		Host.SetMouseButton(0, false);
		Host.Step();
	}
}
