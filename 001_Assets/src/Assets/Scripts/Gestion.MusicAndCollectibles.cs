/*
 * Plays per-level music and tracks which collectibles the player has picked up. Music tracks in
 * MusiqueArray are matched by clip name: GestionMusique picks the unlocked track for the loaded
 * level, and SwitchMusique fades out the previous track and restarts the new one through FadeOut
 * and RewindAndStart. Several of these music calls do nothing while GoRepop or WillGoRepop is set.
 * Collectibles register through AddCollectible into a common list or a rare list, and Trieur then
 * orders each list by position. Each object's picked state (0 picked, 1 not) sits at the same
 * index in LevelCollectiblesEtat or LevelCollectiblesEtatRare. Those states are saved to and
 * loaded from per-save, per-level binary files, and UpdateLevelResult folds them into the
 * LevelArray best counts and a three-bit rare mask in CollectiblesArray.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class Gestion : MonoBehaviour
{
	  /// <summary>
	  /// Coroutine that lowers TargetFadeOut's volume by DeltaVolume every 0.01 s until it reaches
	  /// zero or below. The volume is read and written late-bound, so any object with a numeric
	  /// volume property works. For example, volume 1 with a step of 0.05 takes 20 steps.
	  /// </summary>
	  public virtual IEnumerator ParalelFadeOut(object TargetFadeOut, object DeltaVolume)
	  {
	    // A step of zero would never lower the volume and the loop would never end, so it is
	    // replaced by 0.01.
	    if (RuntimeServices.EqualityOperator(DeltaVolume, 0))
	    {
	      DeltaVolume = 0.01f;
	    }
	    while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(TargetFadeOut, "volume"), 0)))
	    {
	      RuntimeServices.SetProperty(TargetFadeOut, "volume", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(TargetFadeOut, "volume"), DeltaVolume));
	      yield return new WaitForSeconds(0.01f);
	    }
	    yield break;
	  }
	  /// <summary>
	  /// Starts each matching track that is not already playing, but at volume 0, so it stays
	  /// silent until something fades it in.
	  /// </summary>
	  public virtual void PlayAudio(object TargetAudioName)
	  {
	    for (int a = 0; a < this.MusiqueArray.Length; a = a + 1)
	    {
	      if (this.MusiqueArray[a].Piste.clip != null && RuntimeServices.EqualityOperator(this.MusiqueArray[a].Piste.clip.name, TargetAudioName) && !this.MusiqueArray[a].Piste.isPlaying)
	      {
	        this.MusiqueArray[a].Piste.Play();
	        this.MusiqueArray[a].Piste.volume = ((float)(0));
	      }
	    }
	  }
	  /// <summary>
	  /// Stop followed by Play restarts the clip from its beginning. The SetActive and FadeIn
	  /// messages then go to components on the track itself, and DontRequireReceiver means nothing
	  /// fails if none of them handles those messages.
	  /// </summary>
	  public virtual void RewindAndStart(object TargetAudioName)
	  {
	    if (!GoRepop && !WillGoRepop)
	    {
	      for (int a = 0; a < this.MusiqueArray.Length; a = a + 1)
	      {
	        if (this.MusiqueArray[a].Piste.clip != null && RuntimeServices.EqualityOperator(this.MusiqueArray[a].Piste.clip.name, TargetAudioName))
	        {
	          this.MusiqueArray[a].Piste.audio.Stop();
	          this.MusiqueArray[a].Piste.audio.Play();
	          this.MusiqueArray[a].Piste.SendMessage("SetActive", true, SendMessageOptions.DontRequireReceiver);
	          this.MusiqueArray[a].Piste.SendMessage("FadeIn", 0.01f, SendMessageOptions.DontRequireReceiver);
	        }
	      }
	    }
	  }
	  /// <summary>
	  /// Marks each track with this clip name as active and asks its own components to fade in by
	  /// DeltaVolume. The whole call is skipped while a respawn is pending.
	  /// </summary>
	  public virtual void FadeIn(object TargetAudioName, object DeltaVolume)
	  {
	    if (!GoRepop && !WillGoRepop)
	    {
	      for (int a = 0; a < this.MusiqueArray.Length; a = a + 1)
	      {
	        if (this.MusiqueArray[a].Piste.clip != null && RuntimeServices.EqualityOperator(this.MusiqueArray[a].Piste.clip.name, TargetAudioName))
	        {
	          this.MusiqueArray[a].Piste.SendMessage("SetActive", true, SendMessageOptions.DontRequireReceiver);
	          this.MusiqueArray[a].Piste.SendMessage("FadeIn", DeltaVolume, SendMessageOptions.DontRequireReceiver);
	        }
	      }
	    }
	  }
	  /// <summary>
	  /// Mirror of FadeIn: it marks the track inactive before asking it to fade out by DeltaVolume.
	  /// </summary>
	  public virtual void FadeOut(object TargetAudioName, object DeltaVolume)
	  {
	    if (!GoRepop && !WillGoRepop)
	    {
	      for (int a = 0; a < this.MusiqueArray.Length; a = a + 1)
	      {
	        if (this.MusiqueArray[a].Piste.clip != null && RuntimeServices.EqualityOperator(this.MusiqueArray[a].Piste.clip.name, TargetAudioName))
	        {
	          this.MusiqueArray[a].Piste.SendMessage("SetActive", false, SendMessageOptions.DontRequireReceiver);
	          this.MusiqueArray[a].Piste.SendMessage("FadeOut", DeltaVolume, SendMessageOptions.DontRequireReceiver);
	        }
	      }
	    }
	  }
	  /// <summary>
	  /// Sends a FadeOut at DEATH_MUSIC_FADE to the Piste of every entry in ToBeFadedArray. The
	  /// entries are untyped, so Piste and SendMessage are reached late-bound.
	  /// </summary>
	  public virtual void FadeOutOnDeath()
	  {
	    for (int a = 0; a < this.ToBeFadedArray.length; a = a + 1)
	    {
	      UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.ToBeFadedArray[a], "Piste"), "SendMessage", new object[] { "FadeOut", Gestion.DEATH_MUSIC_FADE }, typeof(MonoBehaviour));
	    }
	  }
	  /// <summary>
	  /// Reverses FadeOutOnDeath by fading the same tracks back in at RESPAWN_FADE.
	  /// </summary>
	  public virtual IEnumerator EffectOnDeathFadeOut()
	  {
	    // Waits one frame before the fade-in messages go out.
	    yield return null;
	    for (int a = 0; a < this.ToBeFadedArray.length; a = a + 1)
	    {
	      UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.ToBeFadedArray[a], "Piste"), "SendMessage", new object[] { "FadeIn", Gestion.RESPAWN_FADE }, typeof(MonoBehaviour));
	    }
	  }
	  /// <summary>
	  /// Keeps the music in step with the loaded level and returns early when a respawn is pending
	  /// or the current track already belongs to this level.
	  /// </summary>
	  public virtual void GestionMusique()
	  {
	    // The && binds tighter than ||, so the bound check guards the index. An index equal to
	    // MusiqueArray.Length means no track is chosen and falls through to the search.
	    if (GoRepop || WillGoRepop || this.CurrentMusiqueIndex < this.MusiqueArray.Length && this.MusiqueArray[this.CurrentMusiqueIndex].Level == Application.loadedLevel)
	    {
	      return;
	    }
	    for (int a = 0; a < this.MusiqueArray.Length; a = a + 1)
	    {
	      // The first unlocked track that has a clip for this level wins, and the search stops
	      // there.
	      if (this.MusiqueArray[a].Level == Application.loadedLevel && !this.MusiqueArray[a].Locked && this.MusiqueArray[a].Piste.clip != null)
	      {
	        this.SwitchMusique(this.MusiqueArray[a].Piste.clip.name);
	        return;
	      }
	    }
	  }
	  /// <summary>
	  /// Switches to the track with this clip name: it records the old index, fades the old track
	  /// out at DEATH_MUSIC_FADE and restarts the new one.
	  /// </summary>
	  public virtual void SwitchMusique(object TargetAudioName)
	  {
	    for (int a = 0; a < this.MusiqueArray.Length; a = a + 1)
	    {
	      // Skipping the current index means asking for the track already in use changes nothing.
	      if (a != this.CurrentMusiqueIndex && this.MusiqueArray[a].Piste.clip != null && RuntimeServices.EqualityOperator(this.MusiqueArray[a].Piste.clip.name, TargetAudioName))
	      {
	        this.PreviousMusiqueIndex = this.CurrentMusiqueIndex;
	        this.CurrentMusiqueIndex = a;
	        // The previous index may be out of range when no track was chosen yet, so the fade-out
	        // only happens for a valid index.
	        if (this.PreviousMusiqueIndex < this.MusiqueArray.Length)
	        {
	          this.FadeOut(this.MusiqueArray[this.PreviousMusiqueIndex].Piste.clip.name, Gestion.DEATH_MUSIC_FADE);
	        }
	        // CurrentMusiqueIndex has already changed even when FadeOut and RewindAndStart are
	        // skipped because GoRepop or WillGoRepop is set.
	        this.RewindAndStart(TargetAudioName);
	      }
	    }
	  }
	  /// <summary>
	  /// Stops every track at once, with no fade.
	  /// </summary>
	  public virtual void StopAll()
	  {
	    for (int a = 0; a < this.MusiqueArray.Length; a = a + 1)
	    {
	      this.MusiqueArray[a].Piste.Stop();
	    }
	  }
	  /// <summary>
	  /// Routes the object by the Rare flag on its Collectible component. UpdateCollectible and
	  /// UpdateRare later put both lists into position order.
	  /// </summary>
	  public virtual void AddCollectible(object Target)
	  {
	    if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(Target, "GetComponent", new object[] { "Collectible" }), "Rare"), false))
	    {
	      this.LevelCollectiblesArray.Push(Target);
	    }
	    else
	    {
	      this.LevelCollectiblesArrayRare.Push(Target);
	    }
	  }
	  /// <summary>
	  /// Handles one pickup. A common one is marked 0 and plays a pickup sound with a random pitch.
	  /// A rare one marked Void only plays its effect and sound. Any other rare one is marked 0,
	  /// notifies the achievements object and plays the rare effect and sound.
	  /// </summary>
	  public virtual void PickupCollectible(object Target)
	  {
	    object ColCollectedProp = RuntimeServices.Invoke(Target, "GetComponent", new object[] { "Collectible" });
	    if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(ColCollectedProp, "Rare"), false))
	    {
	      for (int a = 0; a < this.LevelCollectiblesArray.length; a = a + 1)
	      {
	        // Index a of the common list pairs with LevelCollectiblesEtat[a], so the list and the
	        // state array must share the same order.
	        if (!RuntimeServices.EqualityOperator(this.LevelCollectiblesArray[a], null) && RuntimeServices.EqualityOperator(this.LevelCollectiblesArray[a], Target))
	        {
	          this.LevelCollectiblesEtat[a] = 0;
	          // The count is taken after the mark, so this fires when the pickup moves the count
	          // from 99 to 100.
	          if (this.GetCollectibleCount() == 100)
	          {
	            UnityRuntimeServices.Invoke(this.PointeurSurPerso.GetComponent("PlayerController"), "EmitCollectible", new object[0], typeof(MonoBehaviour));
	            if (Reference.Find("AudioSource Collectible 100")) { Reference.Find("AudioSource Collectible 100").audio.Play(); }
	          }
	          // Source 01 is used while it is idle, and source 02 otherwise, so two quick pickups
	          // can sound together.
	          this.ProxyAudioSource = Reference.Find("AudioSource Collectible 01");
	          if (this.ProxyAudioSource)
	          {
	            if (!this.ProxyAudioSource.audio.isPlaying)
	            {
	              // Random.value lies in 0 to 1, so the product rounds to an integer from 0 to 4.
	              // That maps to a pitch from 0.92 to 1.00 in steps of 0.02; for example, 0.6
	              // gives 2.4, which rounds to 2 and gives pitch 0.96.
	              int Random1 = Mathf.RoundToInt(UnityEngine.Random.value * 4);
	              if (Random1 == 0)
	              {
	                this.ProxyAudioSource.audio.pitch = 0.92f;
	              }
	              else
	              {
	                if (Random1 == 1)
	                {
	                  this.ProxyAudioSource.audio.pitch = 0.94f;
	                }
	                else
	                {
	                  if (Random1 == 2)
	                  {
	                    this.ProxyAudioSource.audio.pitch = 0.96f;
	                  }
	                  else
	                  {
	                    if (Random1 == 3)
	                    {
	                      this.ProxyAudioSource.audio.pitch = 0.98f;
	                    }
	                    else
	                    {
	                      if (Random1 == 4)
	                      {
	                        this.ProxyAudioSource.audio.pitch = 1.00f;
	                      }
	                    }
	                  }
	                }
	              }
	              this.ProxyAudioSource.audio.Play();
	            }
	            else
	            {
	              this.ProxyAudioSource = Reference.Find("AudioSource Collectible 02");
	              // Same pitch choice as above, applied to the second pickup source.
	              int Random2 = Mathf.RoundToInt(UnityEngine.Random.value * 4);
	              if (Random2 == 0)
	              {
	                this.ProxyAudioSource.audio.pitch = 0.92f;
	              }
	              else
	              {
	                if (Random2 == 1)
	                {
	                  this.ProxyAudioSource.audio.pitch = 0.94f;
	                }
	                else
	                {
	                  if (Random2 == 2)
	                  {
	                    this.ProxyAudioSource.audio.pitch = 0.96f;
	                  }
	                  else
	                  {
	                    if (Random2 == 3)
	                    {
	                      this.ProxyAudioSource.audio.pitch = 0.98f;
	                    }
	                    else
	                    {
	                      if (Random2 == 4)
	                      {
	                        this.ProxyAudioSource.audio.pitch = 1.00f;
	                      }
	                    }
	                  }
	                }
	              }
	              this.ProxyAudioSource.audio.Play();
	            }
	          }
	          // Only the first matching entry is marked.
	          break;
	        }
	      }
	    }
	    else
	    {
	      // A Void rare is never looked up in the rare list, so no pick state is recorded for it.
	      if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(ColCollectedProp, "Void"), true))
	      {
	        UnityRuntimeServices.Invoke(this.PointeurSurPerso.GetComponent("PlayerController"), "RareEmitCollectible", new object[0], typeof(MonoBehaviour));
	        if (Reference.Find("AudioSource Collectible Rare")) { Reference.Find("AudioSource Collectible Rare").audio.Play(); }
	      }
	      else
	      {
	        for (int a = 0; a < this.LevelCollectiblesArrayRare.length; a = a + 1)
	        {
	          // The rare list is indexed the same way as the three slots of
	          // LevelCollectiblesEtatRare.
	          if (!RuntimeServices.EqualityOperator(this.LevelCollectiblesArrayRare[a], null) && RuntimeServices.EqualityOperator(this.LevelCollectiblesArrayRare[a], Target))
	          {
	            OBNORIOAchievements.instance.SendMessage("OnPickupRare");
	            this.LevelCollectiblesEtatRare[a] = 0;
	            UnityRuntimeServices.Invoke(this.PointeurSurPerso.GetComponent("PlayerController"), "RareEmitCollectible", new object[0], typeof(MonoBehaviour));
	            if (Reference.Find("AudioSource Collectible Rare")) { Reference.Find("AudioSource Collectible Rare").audio.Play(); }
	            break;
	          }
	        }
	      }
	    }
	  }
	  /// <summary>
	  /// Counts picked commons, meaning the entries equal to 0. Unused slots hold 1 after
	  /// ResetCollectible, so they never count.
	  /// </summary>
	  public virtual int GetCollectibleCount()
	  {
	    int a = 0;
	    for (int i = 0; i < this.LevelCollectiblesEtat.length; i = i + 1)
	    {
	      if (RuntimeServices.EqualityOperator(this.LevelCollectiblesEtat[i], 0))
	      {
	        a = a + 1;
	      }
	    }
	    return a;
	  }
	  public virtual void UpdateLevelResult()
	  {
	    // Results for level 18 are stored in slot 12; every other level uses its own index.
	    if (Application.loadedLevel != 18)
	    {
	      this.ProxiLevelIndex = Application.loadedLevel;
	    }
	    else
	    {
	      this.ProxiLevelIndex = 12;
	    }
	    // The previous best is kept in OldCount before LevelArray may be overwritten below.
	    this.OldCount = this.LevelArray[this.ProxiLevelIndex];
	    this.NombreCollectible = this.GetCollectibleCount();
	    this.NewHighScore = false;
	    this.AllTheRare = false;
	    // The best count only rises, and only when this run collected strictly more.
	    if (this.LevelArray[this.ProxiLevelIndex] < (int)this.NombreCollectible)
	    {
	      this.LevelArray[this.ProxiLevelIndex] = this.GetCollectibleCount();
	      this.NewHighScore = true;
	    }
	    // a holds the stored rare bits for this level, where 1 means not yet collected in any
	    // saved run.
	    int[] a = this.ReturnBinaryArray(this.CollectiblesArray[this.ProxiLevelIndex]);
	    // AllTheRare is set when the stored bits were not all 0 and all three rare states of this
	    // run are 0, that is, this run finished a set that was incomplete before.
	    if (!RuntimeServices.op_Equality(a, new int[3]) && RuntimeServices.op_Equality(this.LevelCollectiblesEtatRare, new int[3]))
	    {
	      this.AllTheRare = true;
	    }
	    // Each bit is lowered to the current state, so a rare stays collected once it has been
	    // collected in any run. EtatFocusFresque is set to 1 when a bit drops.
	    if (a[0] > this.LevelCollectiblesEtatRare[0])
	    {
	      a[0] = this.LevelCollectiblesEtatRare[0];
	      this.EtatFocusFresque = 1;
	    }
	    if (a[1] > this.LevelCollectiblesEtatRare[1])
	    {
	      a[1] = this.LevelCollectiblesEtatRare[1];
	      this.EtatFocusFresque = 1;
	    }
	    if (a[2] > this.LevelCollectiblesEtatRare[2])
	    {
	      a[2] = this.LevelCollectiblesEtatRare[2];
	      this.EtatFocusFresque = 1;
	    }
	    // Packs the bits back into one number; for example, {0,1,1} gives 0 + 2 + 4 = 6.
	    this.CollectiblesArray[this.ProxiLevelIndex] = a[0] + a[1] * 2 + a[2] * 4;
	  }
	  /// <summary>
	  /// Splits the low three bits of Value into an array. For example, 6 gives 6 mod 2 = 0, 3 mod
	  /// 2 = 1 and 1 mod 2 = 1, so {0,1,1}.
	  /// </summary>
	  public virtual int[] ReturnBinaryArray(object Value)
	  {
	    int[] ResultArray = new int[3];
	    if (!RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Modulus", Value, 2), 0))
	    {
	      ResultArray[0] = 1;
	    }
	    else
	    {
	      ResultArray[0] = 0;
	    }
	    if (Mathf.Floor(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", Value, 2))) % 2 != 0)
	    {
	      ResultArray[1] = 1;
	    }
	    else
	    {
	      ResultArray[1] = 0;
	    }
	    if (Mathf.Floor(Mathf.Floor(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", Value, 2))) / 2) % 2 != 0)
	    {
	      ResultArray[2] = 1;
	    }
	    else
	    {
	      ResultArray[2] = 0;
	    }
	    return ResultArray;
	  }
	  /// <summary>
	  /// Starts a level with empty object lists, 200 common slots and 3 rare slots, all set to 1
	  /// (not picked).
	  /// </summary>
	  public virtual void ResetCollectible()
	  {
	    this.LevelCollectiblesArray = new Array();
	    // The fixed 200 slots set the most commons tracked by index and the size of each common
	    // save file.
	    this.LevelCollectiblesEtat = new Array(200);
	    this.LevelCollectiblesArrayRare = new Array();
	    this.LevelCollectiblesEtatRare = new int[] { 1, 1, 1 };
	    for (int i = 0; i < this.LevelCollectiblesEtat.length; i = i + 1)
	    {
	      this.LevelCollectiblesEtat[i] = 1;
	    }
	  }
	  /// <summary>
	  /// The path is built from the data folder, the save name, the loaded level and MidLevel, so
	  /// each save, level and MidLevel value gets its own file. All 200 states are written as
	  /// Int32, which makes 800 bytes.
	  /// </summary>
	  public virtual void SaveCommuns()
	  {
	    string ProxiPath = Application.dataPath + "\\EtatCollectible" + this.CurrentSaveName + "_" + Application.loadedLevel + "_Communs_" + this.MidLevel + ".data";
	    FileStream ProxiFile = null;
	    // The file is created if missing and opened otherwise; writing from the start replaces its
	    // contents because every write has the same length.
	    if (!File.Exists(ProxiPath))
	    {
	      ProxiFile = new FileStream(ProxiPath, FileMode.CreateNew);
	    }
	    else
	    {
	      ProxiFile = new FileStream(ProxiPath, FileMode.Open);
	    }
	    BinaryWriter ProxiWriter = new BinaryWriter(ProxiFile);
	    for (int i = 0; i < this.LevelCollectiblesEtat.length; i = i + 1)
	    {
	      ProxiWriter.Write((int)this.LevelCollectiblesEtat[i]);
	    }
	    ProxiWriter.Close();
	    ProxiFile.Close();
	  }
	  /// <summary>
	  /// Same scheme as SaveCommuns, but for the three rare states, which makes 12 bytes.
	  /// </summary>
	  public virtual void SaveRares()
	  {
	    string ProxiPath = Application.dataPath + "\\EtatCollectible" + this.CurrentSaveName + "_" + Application.loadedLevel + "_Rares_" + this.MidLevel + ".data";
	    FileStream ProxiFile = null;
	    if (!File.Exists(ProxiPath))
	    {
	      ProxiFile = new FileStream(ProxiPath, FileMode.CreateNew);
	    }
	    else
	    {
	      ProxiFile = new FileStream(ProxiPath, FileMode.Open);
	    }
	    BinaryWriter ProxiWriter = new BinaryWriter(ProxiFile);
	    for (int i = 0; i < this.LevelCollectiblesEtatRare.Length; i = i + 1)
	    {
	      ProxiWriter.Write(this.LevelCollectiblesEtatRare[i]);
	    }
	    ProxiWriter.Close();
	    ProxiFile.Close();
	  }
	  /// <summary>
	  /// Commons and rares go to two separate files.
	  /// </summary>
	  public virtual void SaveCollectible()
	  {
	    this.SaveCommuns();
	    this.SaveRares();
	  }
	  /// <summary>
	  /// Shows the saved progress for NextLevel: the picked common count, the best count from
	  /// LevelArray and the rare states. If either file is missing it returns and leaves the
	  /// displays untouched.
	  /// </summary>
	  public virtual void ExeptionDisplayStart()
	  {
	    // The name ends in a fixed "_Communs_Mid" suffix, so this reads the file that SaveCommuns
	    // wrote for that level when MidLevel produced "Mid".
	    string ProxiPath = Application.dataPath + "\\EtatCollectible" + this.CurrentSaveName + "_" + this.NextLevel + "_Communs_Mid.data";
	    FileStream ProxiFile = null;
	    if (File.Exists(ProxiPath))
	    {
	      ProxiFile = new FileStream(ProxiPath, FileMode.Open, FileAccess.Read);
	    }
	    else
	    {
	      return;
	    }
	    BinaryReader ProxiReader = new BinaryReader(ProxiFile);
	    Array Proxi1 = new Array();
	    // Reads as many Int32 values as LevelCollectiblesEtat has slots, which matches the 200
	    // written per file.
	    for (int i = 0; i < this.LevelCollectiblesEtat.length; i = i + 1)
	    {
	      Proxi1.Push(ProxiReader.ReadInt32());
	    }
	    ProxiReader.Close();
	    ProxiFile.Close();
	    ProxiPath = Application.dataPath + "\\EtatCollectible" + this.CurrentSaveName + "_" + this.NextLevel + "_Rares_Mid.data";
	    if (File.Exists(ProxiPath))
	    {
	      ProxiFile = new FileStream(ProxiPath, FileMode.Open, FileAccess.Read);
	    }
	    else
	    {
	      return;
	    }
	    ProxiReader = new BinaryReader(ProxiFile);
	    Array Proxi2 = new Array();
	    for (int i = 0; i < this.LevelCollectiblesEtatRare.Length; i++)
	    {
	      Proxi2.Push(ProxiReader.ReadInt32());
	    }
	    ProxiReader.Close();
	    ProxiFile.Close();
	    // AntiSomme turns the raw states into the number of picked commons.
	    UnityRuntimeServices.Invoke(this.DisplayNumberMain.GetComponent("NumberDisplay"), "Display", new object[] { this.AntiSomme(Proxi1) }, typeof(MonoBehaviour));
	    UnityRuntimeServices.Invoke(this.DisplayNumberBest.GetComponent("NumberDisplay"), "Display", new object[] { this.LevelArray[this.NextLevel] }, typeof(MonoBehaviour));
	    UnityRuntimeServices.Invoke(this.DisplayCollectibleMain.GetComponent("CollectibleDisplay"), "Display", new object[] { Proxi2 }, typeof(MonoBehaviour));
	  }
	  /// <summary>
	  /// Counts the elements of any indexable array that equal 0, late-bound, and returns the count
	  /// as a float. For example, {1,0,0,1} gives 2.
	  /// </summary>
	  public virtual float AntiSomme(object TargetArray)
	  {
	    float _Result = 0;
	    for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(TargetArray, "length"))); i = i + 1)
	    {
	      if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(TargetArray, string.Empty, new object[] { i }), 0))
	      {
	        _Result = _Result + 1;
	      }
	    }
	    return _Result;
	  }
	  /// <summary>
	  /// Overwrites the common states from this level's file. If there is no file the states stay
	  /// as they are, for example all 1 after ResetCollectible.
	  /// </summary>
	  public virtual void LoadCommuns()
	  {
	    string ProxiPath = Application.dataPath + "\\EtatCollectible" + this.CurrentSaveName + "_" + Application.loadedLevel + "_Communs_" + this.MidLevel + ".data";
	    FileStream ProxiFile = null;
	    if (File.Exists(ProxiPath))
	    {
	      ProxiFile = new FileStream(ProxiPath, FileMode.Open, FileAccess.Read);
	    }
	    else
	    {
	      return;
	    }
	    BinaryReader ProxiReader = new BinaryReader(ProxiFile);
	    for (int i = 0; i < this.LevelCollectiblesEtat.length; i = i + 1)
	    {
	      this.LevelCollectiblesEtat[i] = ProxiReader.ReadInt32();
	    }
	    ProxiReader.Close();
	    ProxiFile.Close();
	  }
	  /// <summary>
	  /// Same as LoadCommuns for the three rare states.
	  /// </summary>
	  public virtual void LoadRares()
	  {
	    string ProxiPath = Application.dataPath + "\\EtatCollectible" + this.CurrentSaveName + "_" + Application.loadedLevel + "_Rares_" + this.MidLevel + ".data";
	    FileStream ProxiFile = null;
	    if (File.Exists(ProxiPath))
	    {
	      ProxiFile = new FileStream(ProxiPath, FileMode.Open, FileAccess.Read);
	    }
	    else
	    {
	      return;
	    }
	    BinaryReader ProxiReader = new BinaryReader(ProxiFile);
	    for (int i = 0; i < this.LevelCollectiblesEtatRare.Length; i = i + 1)
	    {
	      this.LevelCollectiblesEtatRare[i] = ProxiReader.ReadInt32();
	    }
	    ProxiReader.Close();
	    ProxiFile.Close();
	  }
	  /// <summary>
	  /// The two files are independent, so the load order does not change the result.
	  /// </summary>
	  public virtual void LoadCollectible()
	  {
	    this.LoadRares();
	    this.LoadCommuns();
	  }
	  /// <summary>
	  /// Starts the rare states from the stored mask, so rares collected in earlier runs are
	  /// already 0. With "Repop" the saved file overrides them. Each rare then gets the fresque
	  /// material, and collected ones are replaced by a PrefabRareAlpha copy.
	  /// </summary>
	  public virtual void UpdateRare(object Parameter)
	  {
	    this.LevelCollectiblesEtatRare = this.ReturnBinaryArray(this.CollectiblesArray[Application.loadedLevel]);
	    this.LevelCollectiblesArrayRare = this.Trieur(this.LevelCollectiblesArrayRare);
	    if (RuntimeServices.EqualityOperator(Parameter, "Repop"))
	    {
	      this.LoadRares();
	    }
	    // Index a pairs sorted rare a with state slot a.
	    for (int a = 0; a < this.LevelCollectiblesArrayRare.length; a = a + 1)
	    {
	      if (!RuntimeServices.EqualityOperator(this.LevelCollectiblesArrayRare[a], null))
	      {
	        Transform rareTransform = (Transform)UnityRuntimeServices.GetProperty(this.LevelCollectiblesArrayRare[a], "transform");
	        foreach (Transform i in rareTransform)
	        {
	          if (i.gameObject.name == "3D-CollectibleRare-Plan")
	          {
	            Renderer render = i.renderer;
	            // DisplayFresqueArray is indexed from level 1, so level n uses entry n - 1. Entry
	            // 1 of that component's MaterialArray is read late-bound.
	            Component fresque = this.DisplayFresqueArray[Application.loadedLevel - 1].GetComponent(typeof(MonoBehaviour));
	            render.material = (Material)RuntimeServices.GetSlice(fresque, "MaterialArray", new object[] { 1 });
	          }
	        }
	      }
	      if (this.LevelCollectiblesEtatRare[a] == 0 && !RuntimeServices.EqualityOperator(this.LevelCollectiblesArrayRare[a], null))
	      {
	        Vector3 rarePosition = (Vector3)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.LevelCollectiblesArrayRare[a], "transform"), "position");
	        // A collected rare is replaced by the prefab copy placed at its position.
	        this.CloneRare = (GameObject)Object.Instantiate(this.PrefabRareAlpha, rarePosition, this.PrefabRareAlpha.transform.rotation);
	        GameObject rareObject = (GameObject)UnityRuntimeServices.GetProperty(this.LevelCollectiblesArrayRare[a], "gameObject");
	        // The copy takes the original's parent and local rotation so it sits in the same place
	        // in the hierarchy. Without a parent it keeps the prefab's rotation.
	        if (rareObject.transform.parent != null)
	        {
	          Transform Truc = rareObject.transform.parent;
	          ((GameObject)this.CloneRare).transform.parent = Truc;
	          Quaternion Truc2 = rareObject.transform.localRotation;
	          ((GameObject)this.CloneRare).transform.localRotation = Truc2;
	        }
	        Object.Destroy(rareObject);
	      }
	    }
	  }
	  /// <summary>
	  /// Sorts the commons, loads their saved states and removes the ones already picked.
	  /// </summary>
	  public virtual void UpdateCollectible()
	  {
	    // The sort must come before the states are applied so that index a matches the same object
	    // each time the level loads, whatever order the objects registered in.
	    this.LevelCollectiblesArray = this.Trieur(this.LevelCollectiblesArray);
	    this.LoadCommuns();
	    for (int a = 0; a < this.LevelCollectiblesArray.length; a = a + 1)
	    {
	      if (RuntimeServices.EqualityOperator(this.LevelCollectiblesEtat[a], 0) && !RuntimeServices.EqualityOperator(this.LevelCollectiblesArray[a], null))
	      {
	        GameObject collectibleObject = (GameObject)UnityRuntimeServices.GetProperty(this.LevelCollectiblesArray[a], "gameObject");
	        Object.Destroy(collectibleObject);
	      }
	    }
	  }
	  /// <summary>
	  /// Coerces the input to a UnityScript Array if needed and sorts it in place by exchange:
	  /// ascending by x, then by y when x is equal. For example, x positions 3, 1, 2 become 1, 2,
	  /// 3. Each pair is compared once, so the cost grows with the square of the count.
	  /// </summary>
	  public virtual Array Trieur(object ToBeSorted)
	  {
	    object _Temp = null;
	    object proxi = ToBeSorted;
	    if (!(ToBeSorted is Array))
	    {
	      proxi = RuntimeServices.Coerce(proxi, typeof(Array));
	    }
	    Array ProxiArray = (Array)proxi;
	    for (int a = 0; a < ProxiArray.length - 1; a = a + 1)
	    {
	      for (int i = a + 1; i < ProxiArray.length; i = i + 1)
	      {
	        if (((Transform)UnityRuntimeServices.GetProperty(ProxiArray[a], "transform")).position.x > ((Transform)UnityRuntimeServices.GetProperty(ProxiArray[i], "transform")).position.x)
	        {
	          _Temp = ProxiArray[a];
	          ProxiArray[a] = ProxiArray[i];
	          ProxiArray[i] = _Temp;
	        }
	        // This check runs after the x swap above, so ties on x end up ordered by y.
	        if (((Transform)UnityRuntimeServices.GetProperty(ProxiArray[a], "transform")).position.x == ((Transform)UnityRuntimeServices.GetProperty(ProxiArray[i], "transform")).position.x && ((Transform)UnityRuntimeServices.GetProperty(ProxiArray[a], "transform")).position.y > ((Transform)UnityRuntimeServices.GetProperty(ProxiArray[i], "transform")).position.y)
	        {
	          _Temp = ProxiArray[a];
	          ProxiArray[a] = ProxiArray[i];
	          ProxiArray[i] = _Temp;
	        }
	      }
	    }
	    return ProxiArray;
	  }
}
