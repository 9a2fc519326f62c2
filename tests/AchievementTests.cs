using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	[Fact]
	public void J1_BootLoadsTheWrapperTheAchievementsAndUncanny()
	{
		Play.NewSession();
		PersistentData.SetBool("ACH:FIRST_FRAGMENT", true);
		Play.Boot("Uncanny", Play.Achievement("FIRST_FRAGMENT", 1), Play.Achievement("SQUEEZE", 1));

		Assert.True(ExternalSDKManager.IsWrapperLoaded());
		Assert.Equal("Uncanny", Application.loadedLevelName);
		Assert.True(AchievementManager.GetAchievementByName("FIRST_FRAGMENT").earned);
		Assert.False(AchievementManager.GetAchievementByName("SQUEEZE").earned);
		Assert.Contains("ACHIEVEMENTS: 1/2 unlocked", Host.Logged);
	}

	[Fact]
	public void J2_GameEventsUnlockAchievementsThatSurviveARestart()
	{
		// each boot gets its own definitions, as a new run of the game does
		System.Func<Achievement[]> definitions = () => new[] { Play.Achievement("PERFECT:Level_01", 1), Play.Achievement("COMPLETE:Level_01", 1),
			Play.Achievement("MAXTQP:Level_01", 2), Play.Achievement("FRAGMENT1", 1), Play.Achievement("FRAGMENT2", 2), Play.Achievement("THREE_BEAM", 1) };
		string folder = Play.NewSession();
		Play.Boot("Level_01", definitions());
		GameObject events = GameObject.Find("OBNORIOAchievements");
		events.SendMessage("OnLevelStarted");
		events.SendMessage("OnNewTQP");
		events.SendMessage("OnNewTQP");
		events.SendMessage("OnThreeBeam");
		events.SendMessage("OnCountRare", 1);
		events.SendMessage("OnLevelCompleted");
		Host.Run(0.5f);

		Assert.True(AchievementManager.hasNewAchievement);
		Assert.True(PersistentData.GetBool("ACH:PERFECT:Level_01"));
		Assert.True(PersistentData.GetBool("ACH:MAXTQP:Level_01"));

		Play.NewSession(folder);
		Play.Boot("Level_01", definitions());
		string[] earned = Enumerable.Range(0, AchievementManager.countAchievements).Select(AchievementManager.GetAchievementByIndex).Where(a => a.earned).Select(a => a.name).ToArray();
		Assert.Equal(new[] { "PERFECT:Level_01", "COMPLETE:Level_01", "MAXTQP:Level_01", "FRAGMENT1", "THREE_BEAM" }, earned);
		Assert.False(AchievementManager.hasNewAchievement);
	}

	[Fact]
	public void LevelRulesRespawnTqpAndCollectibleCounts()
	{
		Play.NewSession();
		Play.Boot("Level_01", Play.Achievement("PERFECT:Level_01", 1), Play.Achievement("MAXTQP:Level_01", 1), Play.Achievement("ALL_COLLECTIBLES", 10));
		GameObject events = GameObject.Find("OBNORIOAchievements");
		events.SendMessage("OnLevelStarted");
		events.SendMessage("OnAvatarRespawn");
		events.SendMessage("OnNewTQP");
		events.SendMessage("OnNewTQP");
		events.SendMessage("OnCountCollectible", 9);
		events.SendMessage("OnLevelCompleted");
		Assert.False(AchievementManager.GetAchievementByName("PERFECT:Level_01").earned);
		Assert.False(AchievementManager.GetAchievementByName("MAXTQP:Level_01").earned);
		Assert.False(AchievementManager.GetAchievementByName("ALL_COLLECTIBLES").earned);
		events.SendMessage("OnCountCollectible", 10);
		Assert.True(AchievementManager.GetAchievementByName("ALL_COLLECTIBLES").earned);
		// PERFECT: of a level without one, and unknown names, are ignored
		AchievementManager.UnlockAchievement("PERFECT:Nowhere");
		Assert.Null(AchievementManager.GetAchievementByName("PERFECT:Nowhere"));
		Assert.Null(AchievementManager.GetAchievementByIndex(3));
		Assert.Equal(0, AchievementManager.GetAchievementTargetPoints("Nowhere"));
	}

	static AchievementNotification ToastPrefab()
	{
		return Host.Prefab(() =>
		{
			GameObject toast = new GameObject("Toast");
			AchievementNotification notification = toast.AddComponent<AchievementNotification>();
			notification.notifSize = new Vector2(200, 50);
			notification.delay = 0.1f;
			return toast;
		}).GetComponent<AchievementNotification>();
	}

	[Fact]
	public void J3_AnUnlockInTheLevelSlidesItsNotificationInAndOut()
	{
		Play.NewGame("Slot01");
		Host.Press(KeyCode.D);
		Play.Until(() => GameObject.Find("Notification Succes(Clone)") != null, 3f);
		Host.Release(KeyCode.D);
		GameObject toast = GameObject.Find("Notification Succes(Clone)");
		Assert.Same(AchievementManager.GetAchievementByName("FIRST_FRAGMENT").notification, toast.guiTexture.texture);
		Assert.True(AchievementNotification.IsAnyAchievementVisible());
		Host.Run(1.6f);
		Rect shown = toast.guiTexture.pixelInset;
		Assert.Equal(0f, shown.x);
		Assert.Equal(Screen.height - shown.height, shown.y, 3);
		Host.Run(2.2f);
		Assert.False(AchievementNotification.IsAnyAchievementVisible());
		Assert.True(toast == null);
	}

	[Fact]
	public void J4_TheMenuPagesShowLockedAndUnlockedIcons()
	{
		Play.NewSession();
		Achievement[] list = Enumerable.Range(0, 5).Select(i => Play.Achievement("A" + i, 1)).ToArray();
		Play.Boot("Level_01", list);
		AchievementManager.UnlockAchievement("A0");
		AchievementMenu menu = null;
		Play.Load("Menu", () =>
		{
			menu = new GameObject("Cube").AddComponent<AchievementMenu>();
			menu.slotsByPage = 2;
			for (int p = 0; p < 3; p++)
			{
				GameObject page = new GameObject("Page");
				page.transform.parent = menu.transform;
				for (int s = 0; s < 2; s++)
				{
					GameObject slot = new GameObject("Slot");
					slot.AddComponent<MeshRenderer>();
					slot.transform.parent = page.transform;
				}
			}
		});
		Host.Step();
		Transform[] pages = { menu.transform.GetChild(0), menu.transform.GetChild(1), menu.transform.GetChild(2) };
		Assert.Equal(list[0].iconUnlocked, pages[2].GetChild(0).renderer.material.mainTexture);
		Assert.Equal(list[1].iconLocked, pages[2].GetChild(1).renderer.material.mainTexture);
		Assert.Equal(list[4].iconLocked, pages[1].GetChild(0).renderer.material.mainTexture);
		Assert.False(pages[1].GetChild(1).renderer.enabled);
		Assert.Equal(2, menu.currentPage);

		Host.Run(1.1f);
		Assert.False(menu._isTweening);
		menu.NextPage();
		Assert.Equal(0, menu.currentPage);
		Host.Run(1.1f);
		Assert.False(menu._isTweening);
		Assert.Equal(0f, menu.transform.eulerAngles.x, 2);
	}

	[Fact]
	public void J5_TheTriggerVolumeUnlocksWhenPersoEntersOrOnlyNotifies()
	{
		Play.NewSession();
		AchievementManager manager = Play.Boot("Level_01", Play.Achievement("SECRET", 1), Play.Achievement("HINT", 1));
		manager.notificationPrefab = ToastPrefab();
		TriggerAchievement secret = null, hint = null;
		GameObject perso = null;
		Play.Load("Level_02", () =>
		{
			new GameObject("FadeCam").AddComponent<Camera>();
			secret = Play.Object("Secret", new Vector3(5, 0, 0)).AddComponent<TriggerAchievement>();
			secret.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			secret.achievementName = "SECRET";
			secret.notify = false;
			hint = Play.Object("Hint", new Vector3(10, 0, 0)).AddComponent<TriggerAchievement>();
			hint.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			hint.achievementName = "HINT";
			hint.unlock = false;
			perso = Play.Object("Perso", Vector3.zero);
			perso.AddComponent<BoxCollider>();
			perso.AddComponent<Rigidbody>().isKinematic = true;
		});
		Host.Run(0.1f);
		Assert.False(AchievementManager.GetAchievementByName("SECRET").earned);
		perso.transform.position = new Vector3(5, 0, 0);
		Host.Run(0.1f);
		Assert.True(AchievementManager.GetAchievementByName("SECRET").earned);
		Assert.True(secret == null);
		Assert.Null(GameObject.Find("Toast(Clone)"));
		perso.transform.position = new Vector3(10, 0, 0);
		Host.Run(0.1f);
		Assert.False(AchievementManager.GetAchievementByName("HINT").earned);
		Assert.NotNull(GameObject.Find("Toast(Clone)"));
	}
}
