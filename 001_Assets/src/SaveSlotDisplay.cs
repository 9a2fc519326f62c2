/*
 * Builds the save-slot screen for three slots. Each slot starts in its empty look; if its save
 * file exists, it is switched to show a score, a head texture, lights, an end-game marker and its
 * PoubellesArray entry. Awake calls BackToDefault on all three slots before any LoadGame. Each
 * LoadGame fills the shared LevelArray, CollectiblesArray and EndGame fields, which are read right
 * afterwards for that slot. Somme reduces an array to the sum used in the score, and SetRenderer
 * toggles the renderers of an object's children.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class SaveSlotDisplay : MonoBehaviour
{
		/// <summary>
		/// Filled by LoadGame with 28 values; only indices 1 to 12 enter the score through Somme.
		/// </summary>
		private int[] LevelArray = new int[28];
		/// <summary>
		/// Starts at 7 per entry, but LoadGame overwrites all 28 entries, so these defaults matter
		/// only until a file is read.
		/// </summary>
		private int[] CollectiblesArray = new int[]{7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7};
		public GameObject[] DisplayNumberArray;
		public GameObject[] RendererArray1;
		public GameObject[] RendererArray2;
		public GameObject[] RendererArray3;
		public GameObject[] NewGameArray;
		public GameObject[] PoubellesArray;
		private float Value;
		/// <summary>
		/// Receives the four values stored between the collectible block and EndGame; they are read
		/// only to advance the reader.
		/// </summary>
		private int UseLess;
		/// <summary>
		/// A value of 1 turns on the Boules marker for the slot just loaded. LoadGame rewrites it
		/// for each file it reads.
		/// </summary>
		private int EndGame;
		public GameObject[] Tetes;
		public GameObject[] Boules;
		public GameObject[] Lights1;
		public GameObject[] Lights2;
		public GameObject[] Lights3;
		public Texture[] Textures;
		
		
		public virtual void Awake()
		{
			// Shows the "Plan Demo" renderer exactly when Gestion's VersionDemo is true; the
			// unboxing expects that property to hold a bool.
			Reference.Find("Plan Demo").renderer.enabled = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(((UnityScript.Lang.UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent("Gestion"), "VersionDemo"))));
			// Resetting all three slots first means a slot whose file is missing keeps the empty
			// look with no further code.
			BackToDefault("Slot01");
			BackToDefault("Slot02");
			BackToDefault("Slot03");
			if (LoadGame("Slot01"))
			{
				// Score out of 100: 70 for levels, 30 for collectibles. Somme returns a float, so
				// the divisions are not integer. Example: level entries 1 to 12 summing to 600
				// give 600/1200*70 = 35; collectible entries of 7 sum to 84, giving 30 - 84/84*30
				// = 0; Value is 35. Only a level sum of 1200 with a collectible sum of 0 gives
				// exactly 100.
				Value = (Somme(LevelArray)/(25*48)*70) + (30 - Somme(CollectiblesArray)/(3*28)*30);
				// Exact float comparison: the lights and the Textures[2] head appear only for a
				// score of exactly 100. Any other score uses Textures[1].
				if (Value == 100)
				{
					Lights1[0].light.enabled = true;
					Lights1[1].light.enabled = true;
					Tetes[0].renderer.material.mainTexture = Textures[2];
				}
				else
				{
					Tetes[0].renderer.material.mainTexture = Textures[1];
				}
				if (EndGame == 1)
				{
					SetRenderer(Boules[0], true);
				}
				NewGameArray[0].renderer.enabled = false;
				// Display is called by name on the first MonoBehaviour found on the digit object,
				// passing the score as its argument.
				UnityScript.Lang.UnityRuntimeServices.Invoke(DisplayNumberArray[0].GetComponent(typeof(MonoBehaviour)), "Display", new object[] {
					Value}, typeof(MonoBehaviour));
				for (int i = 0; i < RendererArray1.Length; i++)
				{
					RendererArray1[i].renderer.enabled = true;
				}
				PoubellesArray[0].renderer.enabled = true;
				// The collider center is set through the late-bound runtime. A saved slot puts it
				// at (0,0,0); an empty slot and BackToDefault put it at (666,666,666).
				Boo.Lang.Runtime.RuntimeServices.SetProperty(PoubellesArray[0].collider, "center", new Vector3(0, 0, 0));
			}
			else
			{
				PoubellesArray[0].renderer.enabled = false;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(PoubellesArray[0].collider, "center", new Vector3(666, 666, 666));
			}
			if (LoadGame("Slot02"))
			{
				// Same formula as slot 1, computed after LoadGame has refilled the shared arrays
				// with slot 2's data.
				Value = (Somme(LevelArray)/(25*48)*70) + (30 - Somme(CollectiblesArray)/(3*28)*30);
				if (Value == 100)
				{
					Lights2[0].light.enabled = true;
					Lights2[1].light.enabled = true;
					Tetes[1].renderer.material.mainTexture = Textures[2];
				}
				else
				{
					Tetes[1].renderer.material.mainTexture = Textures[1];
				}
				if (EndGame == 1)
				{
					SetRenderer(Boules[1], true);
				}
				NewGameArray[1].renderer.enabled = false;
				UnityScript.Lang.UnityRuntimeServices.Invoke(DisplayNumberArray[1].GetComponent(typeof(MonoBehaviour)), "Display", new object[] {
					Value}, typeof(MonoBehaviour));
				for (int i = 0; i < RendererArray2.Length; i++)
				{
					RendererArray2[i].renderer.enabled = true;
				}
				PoubellesArray[1].renderer.enabled = true;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(PoubellesArray[1].collider, "center", new Vector3(0, 0, 0));
			}
			else
			{
				PoubellesArray[1].renderer.enabled = false;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(PoubellesArray[1].collider, "center", new Vector3(666, 666, 666));
			}
			if (LoadGame("Slot03"))
			{
				// Same formula again, now from slot 3's data.
				Value = (Somme(LevelArray)/(25*48)*70) + (30 - Somme(CollectiblesArray)/(3*28)*30);
				if (Value == 100)
				{
					Lights3[0].light.enabled = true;
					Lights3[1].light.enabled = true;
					Tetes[2].renderer.material.mainTexture = Textures[2];
				}
				else
				{
					Tetes[2].renderer.material.mainTexture = Textures[1];
				}
				if (EndGame == 1)
				{
					SetRenderer(Boules[2], true);
				}
				NewGameArray[2].renderer.enabled = false;
				UnityScript.Lang.UnityRuntimeServices.Invoke(DisplayNumberArray[2].GetComponent(typeof(MonoBehaviour)), "Display", new object[] {
					Value}, typeof(MonoBehaviour));
				for (int i = 0; i < RendererArray3.Length; i++)
				{
					RendererArray3[i].renderer.enabled = true;
				}
				PoubellesArray[2].renderer.enabled = true;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(PoubellesArray[2].collider, "center", new Vector3(0, 0, 0));
			}
			else
			{
				PoubellesArray[2].renderer.enabled = false;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(PoubellesArray[2].collider, "center", new Vector3(666, 666, 666));
			}
		}
		
		/// <summary>
		/// Puts one slot back to its empty look. Name is compared by value with "Slot01", "Slot02"
		/// or "Slot03"; any other value changes nothing.
		/// </summary>
		public virtual void BackToDefault(object Name)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Name, "Slot01"))
			{
				SetRenderer(Boules[0], false);
				Lights1[0].light.enabled = false;
				Lights1[1].light.enabled = false;
				// Textures[0] is the head for an empty slot; Awake replaces it with Textures[1] or
				// Textures[2] when a save is found.
				Tetes[0].renderer.material.mainTexture = Textures[0];
				NewGameArray[0].renderer.enabled = true;
				for (int i = 0; i < RendererArray1.Length; i++)
				{
					RendererArray1[i].renderer.enabled = false;
				}
				PoubellesArray[0].renderer.enabled = false;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(PoubellesArray[0].collider, "center", new Vector3(666, 666, 666));
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Name, "Slot02"))
			{
				SetRenderer(Boules[1], false);
				Lights2[0].light.enabled = false;
				Lights2[1].light.enabled = false;
				Tetes[1].renderer.material.mainTexture = Textures[0];
				NewGameArray[1].renderer.enabled = true;
				for (int i = 0; i < RendererArray2.Length; i++)
				{
					RendererArray2[i].renderer.enabled = false;
				}
				PoubellesArray[1].renderer.enabled = false;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(PoubellesArray[1].collider, "center", new Vector3(666, 666, 666));
			}
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Name, "Slot03"))
			{
				SetRenderer(Boules[2], false);
				Lights3[0].light.enabled = false;
				Lights3[1].light.enabled = false;
				Tetes[2].renderer.material.mainTexture = Textures[0];
				NewGameArray[2].renderer.enabled = true;
				for (int i = 0; i < RendererArray3.Length; i++)
				{
					RendererArray3[i].renderer.enabled = false;
				}
				PoubellesArray[2].renderer.enabled = false;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(PoubellesArray[2].collider, "center", new Vector3(666, 666, 666));
			}
		}
		
		/// <summary>
		/// Enables or disables the renderers of Target's direct children, not Target's own. Etat
		/// must be a boxed bool, and each child is expected to carry a renderer.
		/// </summary>
		public virtual void SetRenderer(object Target, object Etat)
		{
			Transform child;
			IEnumerator iterator0 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityScript.Lang.UnityRuntimeServices.GetProperty(Target, "transform"));
			while (iterator0.MoveNext())
			{
				child = (Transform)(iterator0.Current);
				child.gameObject.renderer.enabled = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(Etat);
				UnityScript.Lang.UnityRuntimeServices.Update(iterator0, child);
			}
		}
		
		/// <summary>
		/// Adds TargetArray[1] through TargetArray[12] by late-bound indexing, skipping index 0 and
		/// everything past 12. For the 28-entry arrays here, 16 entries are ignored.
		/// </summary>
		public virtual float Somme(object TargetArray)
		{
			float Sum = 0;
			for (int i = 1; i < 13; i++)
			{
				Sum = Boo.Lang.Runtime.RuntimeServices.UnboxSingle((Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Sum, Boo.Lang.Runtime.RuntimeServices.GetSlice(TargetArray, string.Empty, new object[] {
					i}))));
			}
			return Sum;
		}
		
		public virtual bool LoadGame(object SaveName)
		{
			// The path is Application.dataPath, a backslash, the slot name and ".data"; for
			// example, "Slot02" gives dataPath\Slot02.data.
			object fichier = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.op_Addition(Application.dataPath, "\\"), SaveName), ".data");
			if (File.Exists((string)fichier))
			{
				// Expects 61 little-endian Int32 values (244 bytes): 28 levels, 28 collectibles,
				// four skipped values, then EndGame. A shorter file makes ReadInt32 throw
				// EndOfStreamException.
				FileStream file = new FileStream((string)fichier, FileMode.Open, FileAccess.Read);
				BinaryReader reader;
				reader = new BinaryReader(file);
				for (int i = 0; i < LevelArray.Length; i++)
				{
					LevelArray[i] = reader.ReadInt32();
				}
				for (int i = 0; i < CollectiblesArray.Length; i++)
				{
					CollectiblesArray[i] = reader.ReadInt32();
				}
				UseLess = reader.ReadInt32();
				UseLess = reader.ReadInt32();
				UseLess = reader.ReadInt32();
				UseLess = reader.ReadInt32();
				EndGame = reader.ReadInt32();
				reader.Close();
				file.Close();
				return true;
			}
			else
			{
				// With no file, the shared arrays and EndGame keep their previous values, so Awake
				// reads them only after this returns true.
				return false;
			}
		}
}
