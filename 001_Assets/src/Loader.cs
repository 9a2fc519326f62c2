/*
 * Drives the level transition screens. Update swaps the level-name card texture whenever
 * IndexLevel changes, and three coroutines run fade sequences: one to the menu, one to a respawn
 * and one to a level load. Each coroutine moves this object and its direct children to layer 16
 * before the first fade and back to layer 2 afterwards. Between fades, the coroutines call methods
 * by name on the Gestion component of TargetGestion, on the SpawnPoint and on the player's
 * PlayerController. They yield on FadeManager waits, so each step runs only after the preceding
 * fade finishes.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class Loader : MonoBehaviour
{
		public bool TriggerTheLoad;
		private bool Done = false;
		public bool TriggerTheSpawn;
		private bool Done2 = false;
		public bool TriggerTheLevelEnd;
		private bool Done3 = false;
		public GameObject TargetGestion;
		public GameObject TargetLevelName;
		public GameObject TargetFonduAuNoir;
		public GameObject TargetFondNoir;
		/// <summary>
		/// Level-name cards in the same order as the twelve level keys in Update, indexed 0 to 11.
		/// The array needs at least twelve entries or the later keys go out of range.
		/// </summary>
		public Texture[] TexturesLevelName;
		/// <summary>
		/// Level key matched against the cases in Update. LastIndex starts equal to it, so no card
		/// is chosen until a non-empty key is assigned.
		/// </summary>
		public string IndexLevel = string.Empty;
		/// <summary>
		/// Key that Update last handled, so the texture is reassigned once per change rather than
		/// every frame.
		/// </summary>
		private string LastIndex = string.Empty;
		public GameObject TargetAlpha;
		public GameObject LevelEnd;
		public GameObject BoutonLevelEnd;
		public GameObject ConteurCollectible;
		public GameObject CollectibleRare;
		
		public virtual void Update()
		{
			if (IndexLevel != LastIndex)
			{
				LastIndex = IndexLevel;
				// A key that matches no case leaves the previous texture in place. For example,
				// "Level_04_Tong" selects TexturesLevelName[3].
				switch (IndexLevel)
				{
					case "Level_01_Bralalia":
						TargetLevelName.guiTexture.texture = TexturesLevelName[0];
					break;
					
					case "Level_02_Bralalia":
						TargetLevelName.guiTexture.texture = TexturesLevelName[1];
					break;
					
					case "Level_03_Bralalia":
						TargetLevelName.guiTexture.texture = TexturesLevelName[2];
					break;
					
					case "Level_04_Tong":
						TargetLevelName.guiTexture.texture = TexturesLevelName[3];
					break;
					
					case "Level_05_Tong":
						TargetLevelName.guiTexture.texture = TexturesLevelName[4];
					break;
					
					case "Level_06_Welnoto":
						TargetLevelName.guiTexture.texture = TexturesLevelName[5];
					break;
					
					case "Level_07_Tong":
						TargetLevelName.guiTexture.texture = TexturesLevelName[6];
					break;
					
					case "Level_08_Welnoto":
						TargetLevelName.guiTexture.texture = TexturesLevelName[7];
					break;
					
					case "Level_09_Welnoto":
						TargetLevelName.guiTexture.texture = TexturesLevelName[8];
					break;
					
					case "Level_10_Tong":
						TargetLevelName.guiTexture.texture = TexturesLevelName[9];
					break;
					
					case "Level_11_Welnoto":
						TargetLevelName.guiTexture.texture = TexturesLevelName[10];
					break;
					
					case "Level_12_Welnoto":
						TargetLevelName.guiTexture.texture = TexturesLevelName[11];
					break;
				}
			}
		}
		
		/// <summary>
		/// Returns to the menu. It records the level result first, then opens the menu between the
		/// fade-in and the fade-out, and lets Gestion show its display last.
		/// </summary>
		public virtual IEnumerator FadeToMenu()
		{
			// Gestion methods are invoked by name through the UnityScript runtime, so renaming
			// them on Gestion is not caught by the compiler and only fails when this line runs.
			UnityScript.Lang.UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "UpdateLevelResult", new object[] {
				}, typeof(MonoBehaviour));
			// Enumerating a Transform yields only its direct children, so deeper descendants keep
			// their layer. The object itself is set just after the loop.
			IEnumerator iterator0 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (iterator0.MoveNext())
			{
				Transform child = (Transform)(iterator0.Current);
				child.gameObject.layer = 16;
				UnityScript.Lang.UnityRuntimeServices.Update(iterator0, child);
			}
			gameObject.layer = 16;
			// MENU_FADE comes from Gestion. The respawn path passes RESPAWN_FADE and the load path
			// a fixed 2.
			yield return FadeManager.WaitForFadeIn(TargetFonduAuNoir, Gestion.MENU_FADE);
			UnityScript.Lang.UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "OpenMenu", new object[] {
				}, typeof(MonoBehaviour));
			yield return FadeManager.WaitForFadeOut(TargetFonduAuNoir, Gestion.MENU_FADE);
			UnityScript.Lang.UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "TriggerTheDisplay", new object[] {
				}, typeof(MonoBehaviour));
			// Restores layer 2 on the children and on this object once the transition is over.
			IEnumerator iterator1 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (iterator1.MoveNext())
			{
				Transform child = (Transform)(iterator1.Current);
				child.gameObject.layer = 2;
				UnityScript.Lang.UnityRuntimeServices.Update(iterator1, child);
			}
			gameObject.layer = 2;
		}
		
		/// <summary>
		/// Respawns the player. It asks Gestion to load, places the player at the spawn point once
		/// loading is over, and hands control back only when no cutscene is running.
		/// </summary>
		public virtual IEnumerator FadeToRespawn()
		{
			IEnumerator iterator0 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (iterator0.MoveNext())
			{
				Transform child = (Transform)(iterator0.Current);
				child.gameObject.layer = 16;
				UnityScript.Lang.UnityRuntimeServices.Update(iterator0, child);
			}
			gameObject.layer = 16;
			yield return FadeManager.WaitForFadeIn(TargetFonduAuNoir, Gestion.RESPAWN_FADE);
			UnityScript.Lang.UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "TriggerTheLoad", new object[] {
				}, typeof(MonoBehaviour));
			// Waits frame by frame while Unity reports a level load in progress, so the SpawnPoint
			// lookup below runs after that load has finished.
			while (Application.isLoadingLevel)
			{
				yield return null;
			}
			GameObject TargetSpawn = Reference.Find("SpawnPoint");
			// A scene without a SpawnPoint skips the spawn call but still completes the fade and
			// the layer reset.
			if (TargetSpawn != null)
			{
				UnityScript.Lang.UnityRuntimeServices.Invoke(TargetSpawn.GetComponent("SpawnPoint"), "Spawn", new object[] {
					}, typeof(MonoBehaviour));
			}
			yield return FadeManager.WaitForFadeOut(TargetFonduAuNoir, Gestion.RESPAWN_FADE);
			IEnumerator iterator1 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (iterator1.MoveNext())
			{
				Transform child = (Transform)(iterator1.Current);
				child.gameObject.layer = 2;
				UnityScript.Lang.UnityRuntimeServices.Update(iterator1, child);
			}
			gameObject.layer = 2;
			// FadeCam is optional; its depth is changed only when it is found.
			if (Reference.Find("FadeCam"))
			{
				Reference.Find("FadeCam").camera.depth = -23;
			}
			// Cutscenne and Controlable are read and written by name. The player regains control
			// only when Cutscenne equals false, and "Perso" must be found here because its result
			// is used without a check.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(Reference.Find("Perso").GetComponent("PlayerController"), "Cutscenne"), false))
			{
				Boo.Lang.Runtime.RuntimeServices.SetProperty(Reference.Find("Perso").GetComponent("PlayerController"), "Controlable", true);
			}
			IEnumerator iterator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (iterator2.MoveNext())
			{
				Transform child = (Transform)(iterator2.Current);
				child.gameObject.layer = 2;
				UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child);
			}
			gameObject.layer = 2;
		}
		
		/// <summary>
		/// Loads a level. It shows the level-name card at half alpha after the first fade, then
		/// either ends a demo run or loads the next level and spawns the player.
		/// </summary>
		public virtual IEnumerator FadeToLoad()
		{
			IEnumerator iterator0 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (iterator0.MoveNext())
			{
				Transform child = (Transform)(iterator0.Current);
				child.gameObject.layer = 16;
				UnityScript.Lang.UnityRuntimeServices.Update(iterator0, child);
			}
			gameObject.layer = 16;
			yield return FadeManager.WaitForFadeIn(TargetFonduAuNoir, 2f);
			// Color is a struct, so the copy is edited and assigned back; setting .a directly on
			// the property would not compile.
			Color levelNameColor = TargetLevelName.gameObject.guiTexture.color;
			levelNameColor.a = 0.5f;
			TargetLevelName.gameObject.guiTexture.color = levelNameColor;
			Color backgroundColor = TargetFondNoir.gameObject.guiTexture.color;
			backgroundColor.a = 0.5f;
			TargetFondNoir.gameObject.guiTexture.color = backgroundColor;
			// Holds the half-visible card for one second before the branch.
			yield return new WaitForSeconds(1f);
			// Demo branch: VersionDemo must be true and Gestion's LevelName must equal
			// "Level_04_Tong". Any other combination takes the normal load path.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(TargetGestion.GetComponent("Gestion"), "VersionDemo"), true) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(TargetGestion.GetComponent("Gestion"), "LevelName"), "Level_04_Tong"))
			{
				// Loads the "Fin de Demo" scene directly instead of through Gestion's
				// TriggerTheLoad, and stores that name in Gestion's LevelName.
				Application.LoadLevel("Fin de Demo");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(TargetGestion.GetComponent("Gestion"), "LevelName", "Fin de Demo");
				levelNameColor = TargetLevelName.gameObject.guiTexture.color;
				levelNameColor.a = 0;
				TargetLevelName.gameObject.guiTexture.color = levelNameColor;
				backgroundColor = TargetFondNoir.gameObject.guiTexture.color;
				backgroundColor.a = 0;
				TargetFondNoir.gameObject.guiTexture.color = backgroundColor;
				yield return FadeManager.WaitForFadeOut(TargetFonduAuNoir, 2f);
				IEnumerator iterator1 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
				while (iterator1.MoveNext())
				{
					Transform child = (Transform)(iterator1.Current);
					child.gameObject.layer = 2;
					UnityScript.Lang.UnityRuntimeServices.Update(iterator1, child);
				}
				gameObject.layer = 2;
				if (Reference.Find("FadeCam"))
				{
					Reference.Find("FadeCam").camera.depth = -23;
				}
			}
			else
			{
				// Normal path: fade out, ask Gestion to load, then fade in again before spawning,
				// so this branch runs two fade-out steps around the load.
				yield return FadeManager.WaitForFadeOut(TargetFonduAuNoir, 2f);
				UnityScript.Lang.UnityRuntimeServices.Invoke(TargetGestion.GetComponent("Gestion"), "TriggerTheLoad", new object[] {
					}, typeof(MonoBehaviour));
				yield return FadeManager.WaitForFadeIn(TargetFonduAuNoir, 2f);
				if (Reference.Find("SpawnPoint"))
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(Reference.Find("SpawnPoint").GetComponent("SpawnPoint"), "Spawn", new object[] {
						}, typeof(MonoBehaviour));
				}
				// The name card and its backdrop go to alpha 0 before the final one-second hold
				// and fade-out.
				levelNameColor = TargetLevelName.gameObject.guiTexture.color;
				levelNameColor.a = 0;
				TargetLevelName.gameObject.guiTexture.color = levelNameColor;
				backgroundColor = TargetFondNoir.gameObject.guiTexture.color;
				backgroundColor.a = 0;
				TargetFondNoir.gameObject.guiTexture.color = backgroundColor;
				yield return new WaitForSeconds(1f);
				yield return FadeManager.WaitForFadeOut(TargetFonduAuNoir, 2f);
				IEnumerator iterator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
				while (iterator2.MoveNext())
				{
					Transform child = (Transform)(iterator2.Current);
					child.gameObject.layer = 2;
					UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child);
				}
				gameObject.layer = 2;
				if (Reference.Find("FadeCam"))
				{
					Reference.Find("FadeCam").camera.depth = -23;
				}
				// Same rule as in FadeToRespawn: control returns only when Cutscenne is false.
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(Reference.Find("Perso").GetComponent("PlayerController"), "Cutscenne"), false))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(Reference.Find("Perso").GetComponent("PlayerController"), "Controlable", true);
				}
			}
		}
}
