/*
 * Grows this object along its local up axis on each physics step. Growth stops when the object
 * reaches DistancePoutre, or when an upward raycast from its end hits a layer 8, 21 or 22
 * collider. As it lengthens it spawns extra objects, and a staged removal runs later. Awake calls
 * Main to set defaults, and Start reports to OBNORIOAchievements by inspecting the parent's
 * FireBeam. FixedUpdate drives everything else: one-time burning setup, the TimerCombustion
 * countdown to Delete, FadeOut stages 1 to 3 that fade and then destroy the containing parent
 * object, and finally ScaleUpdate for growth. Delete cascades through ChildArray and sets FadeOut
 * to 1, while SetIndexTQP swaps the FadeOutFertile and FadeInFertile coroutines.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Everywhere in this class, current length means localScale.y times the size.y of the attached
/// collider, read dynamically. It is compared against DistancePoutre to decide whether the object
/// is still growing, fully grown or due for deletion.
/// </summary>
[Serializable]
public class FireBeam : MonoBehaviour
{
    /// <summary>
    /// Amount added to localScale.y on each growth step; the position also moves by half of it
    /// along local up. The constructor sets it to 0.1.
    /// </summary>
    public float SpeedPoutre;

    /// <summary>
    /// Target length. ScaleUpdate grows until the current length reaches it, and a blocking raycast
    /// hit lowers it to the current length, which is how growth is stopped. The burning setup and
    /// both fade coroutines treat a current length of at least DistancePoutre as fully grown.
    /// </summary>
    public float DistancePoutre;

    public bool Go;

    /// <summary>
    /// Counts growth steps and is incremented only while growing. It is a float but only ever holds
    /// whole numbers, and is used with % 10 and % 20 to pace FeedbackMousseu2 spawns and pick their
    /// base angle.
    /// </summary>
    private float Done;

    private float CurrentDistance;

    /// <summary>
    /// Optional object whose transform x is advanced by the x component of each growth step, so it
    /// is pushed sideways along with the growing end.
    /// </summary>
    public object ObjetAPoucer;

    /// <summary>
    /// Sum of the world x components of every growth step.
    /// </summary>
    public float DistanceLimiteX;

    /// <summary>
    /// Object moved forward by the full SpeedPoutre step along local up while growing, and ignored
    /// by the blocking raycasts. FixedUpdate and the growth step treat a value equal to this object
    /// as no linked object, while the raycast checks test it against null.
    /// </summary>
    public GameObject LinkedFrontPoutre;

    /// <summary>
    /// Object whose default clip Main plays and freezes at speed 0. ScaleUpdate then drives it by
    /// setting its time to current length divided by DistancePoutre, so the clip tracks growth
    /// progress from 0 to 1.
    /// </summary>
    public GameObject LeGraph;

    /// <summary>
    /// Child entries, created empty in Main. Removed entries are set to null rather than taken out,
    /// so indexes stay stable, and the code that counts or walks the entries skips null slots.
    /// </summary>
    public object ChildArray;

    /// <summary>
    /// Delete walks ChildArray to cascade deletion only when this is true.
    /// </summary>
    public bool HaveChild;

    /// <summary>
    /// Main defaults this to this object, which Start and Delete read as having no parent.
    /// </summary>
    public object Parent;

    /// <summary>
    /// Set at the start of Delete. A child being deleted checks this flag on its parent, so it does
    /// not call UpdateChildCount on a parent that is already being deleted.
    /// </summary>
    private bool CurrentlyDeleted;

    /// <summary>
    /// When true, Delete returns without doing anything. Timer-driven, length-driven and cascading
    /// deletions then all leave this object in place.
    /// </summary>
    public bool Metal;

    /// <summary>
    /// The two Mousseu prefabs are spawned during growth, and decorations appear only when both are
    /// set. The TQP prefabs are spawned at the combustion, disappearance and ash moments.
    /// FeedbackFeuTQP is an existing object whose ParticleEmitter is switched and whose transform
    /// is moved.
    /// </summary>
    public GameObject FeedbackMousseu1;

    public GameObject FeedbackMousseu2;

    public GameObject FeedbackHerbeu;

    public GameObject FeedbackDisparitionTQP;

    public GameObject FeedbackCombustionTQP;

    public GameObject FeedbackCendreTQP;

    public GameObject FeedbackFeuTQP;

    private object Flammes;

    /// <summary>
    /// Main defaults this to this object. When it is a different object, fade stage 3 reports it to
    /// TriggerDispatcher.EndTQPTrigger and then destroys it.
    /// </summary>
    public GameObject Trigger;

    /// <summary>
    /// When true, Main tags this object "Pente60".
    /// </summary>
    public bool Pente60;

    /// <summary>
    /// Last FeedbackDisparitionTQP instance spawned by fade stage 1.
    /// </summary>
    private object Instance;

    /// <summary>
    /// Scratch target for Delete. It ends up holding the last child carrying a FireBeam found in a
    /// scan, and keeps its value between scans and between calls.
    /// </summary>
    public object TargeDelet;

    /// <summary>
    /// Removal stage. 0 is normal, 1 (set by Delete) runs one-time setup, 2 fades a little each
    /// step, and 3 cleans up and destroys the parent object. Growth in ScaleUpdate runs only at 0.
    /// </summary>
    public int FadeOut;

    /// <summary>
    /// Shared out parameter for the three raycasts in ScaleUpdate; each cast overwrites it.
    /// </summary>
    private RaycastHit hit;

    /// <summary>
    /// Most recent decoration spawned in ScaleUpdate, held only while its transform and colour are
    /// adjusted.
    /// </summary>
    private GameObject CurentMousse;

    private UnityScript.Lang.Array ArrayAngleMousse;

    /// <summary>
    /// Angle in degrees around local up used for the latest FeedbackMousseu2 spawn.
    /// </summary>
    private float AngleValueRandom;

    /// <summary>
    /// Siblings named prefab-fertile-tqp-gros(Clone), prefab-fertile-tqp-petit(Clone) or
    /// prefab-herbe-tqp(Clone). The list is rebuilt from scratch in the burning setup and in fade
    /// stage 1, before its entries are tinted, scaled or destroyed.
    /// </summary>
    private UnityScript.Lang.Array ArrayTargetTextureMousse1;

    /// <summary>
    /// Children of the fire siblings that carry a ParticleEmitter; their particle sizes shrink as
    /// TimerCombustion rises.
    /// </summary>
    private UnityScript.Lang.Array ArrayEmitterFeu;

    /// <summary>
    /// Child named FBX_TQP_bois_00, _30, _60 or _90 of a PFB_TQP-bois sibling, whose material is
    /// tinted and faded. TargetTextureExtr holds the matching _pointe child. If several children
    /// match, the last one scanned wins.
    /// </summary>
    private object TargetTexture;

    private object TargetTextureExtr;

    /// <summary>
    /// Counts fade stage 2 steps in units of 4. At 12, the third step, the collected siblings are
    /// destroyed; at 80, the twentieth step, the object moves to stage 3.
    /// </summary>
    private int IndexAlpha;

    /// <summary>
    /// Turns on the burning paths in FixedUpdate: combustion setup, the timer, tinting and the ash
    /// spawn at removal. Nothing in this class sets it.
    /// </summary>
    public bool Burning;

    /// <summary>
    /// Next whole-number length threshold for spawning a FeedbackMousseu1 pair. It starts at 1 and
    /// rises by one each time the length passes it plus 0.4.
    /// </summary>
    private int PalierPustule;

    private object TriggerToUpdate;

    /// <summary>
    /// Main sets this to this object to mark that burning setup has not run yet. The setup replaces
    /// it with the combustion instance, so the setup runs only once; stage 3 overwrites it again
    /// with the ash instance.
    /// </summary>
    private object Smoke;

    /// <summary>
    /// Burn progress counted in physics steps. Tints use 1 - TimerCombustion / 500, and Delete
    /// fires on the step the value equals 200.
    /// </summary>
    private float TimerCombustion;

    private Transform child;

    private Transform child2;

    private UnityScript.Lang.Array ArrayFeu;

    /// <summary>
    /// Clips picked at random by RandomAudio in fade stage 1 and played on AudioSourceTQP.
    /// </summary>
    public AudioClip[] SoundTQPKill;

    public AudioSource AudioSourceTQP;

    /// <summary>
    /// Last value passed to SetIndexTQP. At 8, newly spawned decorations start fully transparent
    /// and FadeOutFertile runs; any other value runs FadeInFertile.
    /// </summary>
    private int CurrentIndexTQP;

    /// <summary>
    /// Sets field defaults. Unity serialization can replace public values such as SpeedPoutre and
    /// DistancePoutre with inspector values after construction.
    /// </summary>
    public FireBeam()
    {
        this.SpeedPoutre = 0.1f;
        this.DistancePoutre = 1;
        this.ArrayAngleMousse = new UnityScript.Lang.Array();
        this.AngleValueRandom = 1;
        this.ArrayTargetTextureMousse1 = new UnityScript.Lang.Array();
        this.ArrayEmitterFeu = new UnityScript.Lang.Array();
        this.PalierPustule = 1;
        this.ArrayFeu = new UnityScript.Lang.Array();
    }

    /// <summary>
    /// Main runs first, so ChildArray, Parent and Trigger hold their defaults before any Start
    /// reads them, including a child beam's Start reading this object's ChildArray. Each new
    /// instance also sends OnNewTQP to the achievements object.
    /// </summary>
    public virtual void Awake()
    {
        this.Main();
        OBNORIOAchievements.instance.SendMessage("OnNewTQP");
    }

    /// <summary>
    /// Sends OnThreeBeam when either of two conditions holds: the parent's own Parent is a real,
    /// different object, or the parent's ChildArray holds two or more non-null entries. Both checks
    /// are skipped when Parent is null or is this object, and both can fire in the same Start.
    /// </summary>
    public virtual void Start()
    {
        if (!RuntimeServices.EqualityOperator(this.Parent, null) && !RuntimeServices.EqualityOperator(this.Parent, this.gameObject))
        {
            // Reads the parent's FireBeam.Parent through dynamic calls. A value that is neither
            // null nor the parent itself means the parent has a parent of its own.
            object grandParent = UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(this.Parent, "GetComponent", new object[]{"FireBeam"}), "Parent");
            if (!RuntimeServices.EqualityOperator(grandParent, null) && !RuntimeServices.EqualityOperator(grandParent, this.Parent))
            {
                OBNORIOAchievements.instance.SendMessage("OnThreeBeam");
            }
        }
        if (!RuntimeServices.EqualityOperator(this.Parent, null) && !RuntimeServices.EqualityOperator(this.Parent, this.gameObject))
        {
            object parentChildren = UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(this.Parent, "GetComponent", new object[]{"FireBeam"}), "ChildArray");
            // Counts only non-null slots, because UpdateChildCount leaves removed entries as null.
            // For example, entries [a, null, b] give 2, which meets the threshold.
            int childCount = 0;
            int index = 0;
            for (; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", index, UnityRuntimeServices.GetProperty(parentChildren, "length"))); index++)
            {
                if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(parentChildren, string.Empty, new object[]{index}), null))
                {
                    childCount++;
                }
            }
            if (childCount >= 2)
            {
                OBNORIOAchievements.instance.SendMessage("OnThreeBeam");
            }
        }
    }

    /// <summary>
    /// Sets every ChildArray slot equal to Removed to null, so duplicates are all cleared and the
    /// array keeps its length. The bound "&lt;= length - 1" covers indexes 0 to length - 1, and an
    /// empty array runs no iterations.
    /// </summary>
    public virtual void UpdateChildCount(object Removed)
    {
        int index = 0;
        for (; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", index, RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(this.ChildArray, "length"), 1))); index++)
        {
            if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this, "ChildArray", new object[]{index}), Removed))
            {
                RuntimeServices.SetSlice(this, "ChildArray", new object[]{index, null});
            }
        }
    }

    /// <summary>
    /// Starts removal. It cascades to children, detaches from the parent and the player controller,
    /// stops the LeGraph animation and sets FadeOut to 1, so FixedUpdate carries out the fade and
    /// destruction over the following steps. Metal objects skip all of this.
    /// </summary>
    public virtual void Delete()
    {
        if (!this.Metal)
        {
            // Set before the children are touched, so a child's Delete sees this parent as being
            // deleted and does not call back into UpdateChildCount here.
            this.CurrentlyDeleted = true;
            if (this.HaveChild)
            {
                int index = 0;
                for (; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", index, RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(this.ChildArray, "length"), 1))); index++)
                {
                    if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this, "ChildArray", new object[]{index}), null))
                    {
                        // Each non-null ChildArray entry is scanned through its transform's
                        // children. The last child holding a FireBeam becomes TargeDelet and has
                        // Delete called on it, which repeats the cascade further down.
                        IEnumerator childEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "ChildArray", new object[]{index}), "transform"));
                        while (childEnumerator.MoveNext())
                        {
                            object childTransform = childEnumerator.Current;
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(childTransform, "gameObject"), "GetComponent", new object[]{"FireBeam"})))
                            {
                                this.TargeDelet = UnityRuntimeServices.GetProperty(childTransform, "gameObject");
                                UnityRuntimeServices.Update(childEnumerator, childTransform);
                            }
                        }
                        UnityRuntimeServices.Invoke(RuntimeServices.Invoke(this.TargeDelet, "GetComponent", new object[]{"FireBeam"}), "Delete", new object[0], typeof(MonoBehaviour));
                    }
                }
            }
            // With a real parent, this finds the FireBeam among the parent's children. That
            // FireBeam then removes this object's container, this.transform.parent.gameObject,
            // from its ChildArray.
            if (!RuntimeServices.EqualityOperator(this.Parent, this.gameObject))
            {
                IEnumerator parentEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(this.Parent, "transform"));
                while (parentEnumerator.MoveNext())
                {
                    object parentChild = parentEnumerator.Current;
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(parentChild, "gameObject"), "GetComponent", new object[]{"FireBeam"})))
                    {
                        this.TargeDelet = UnityRuntimeServices.GetProperty(parentChild, "gameObject");
                        UnityRuntimeServices.Update(parentEnumerator, parentChild);
                    }
                }
                // Skips the update when that parent's own Delete is already running, which is the
                // case when this call came from the parent's cascade.
                if (!RuntimeServices.EqualityOperator(this.TargeDelet, null) && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(this.TargeDelet, "GetComponent", new object[]{"FireBeam"}), "CurrentlyDeleted"), false))
                {
                    UnityRuntimeServices.Invoke(RuntimeServices.Invoke(this.TargeDelet, "GetComponent", new object[]{"FireBeam"}), "UpdateChildCount", new object[]{this.transform.parent.gameObject}, typeof(MonoBehaviour));
                }
            }
            // The player controller is told that the same container was removed, whether or not
            // this object had a parent.
            UnityRuntimeServices.Invoke(Reference.Find("Perso").GetComponent("PlayerController"), "UpdateChildCount", new object[]{this.transform.parent.gameObject}, typeof(MonoBehaviour));
            this.LeGraph.animation.Stop();
            // FixedUpdate picks this up on its next call and runs fade stage 1.
            this.FadeOut = 1;
        }
    }

    /// <summary>
    /// Raises TimerCombustion to TimerFeu only when TimerFeu is larger, so callers can push burning
    /// forward but never wind it back. For example, with the timer at 120, passing 150 sets it to
    /// 150 while passing 90 leaves it at 120.
    /// </summary>
    public virtual void MiseAJourTimer(object TimerFeu)
    {
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", TimerFeu, this.TimerCombustion)))
        {
            this.TimerCombustion = RuntimeServices.UnboxSingle(TimerFeu);
        }
    }

    /// <summary>
    /// Runs in a fixed order on each physics step: burning setup, burn timer, burn tinting, fade
    /// stages 1, 2 and 3, then ScaleUpdate. Each stage block sets the next stage, and the following
    /// block checks it in the same call. So stage 1 and the first stage 2 step happen together, and
    /// stage 3 runs in the same call that brings IndexAlpha to 80.
    /// </summary>
    public virtual void FixedUpdate()
    {
        // Burning setup waits until the object is fully grown. While Smoke still equals this
        // object the setup has not run, and assigning the combustion instance below prevents it
        // from running again.
        if (RuntimeServices.EqualityOperator(this.Smoke, this.gameObject) && this.Burning)
        {
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", this.DistancePoutre, RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")))))
            {
                // Both collections are rebuilt from the parent's current children by exact object
                // name, so a sibling with any other name is not collected.
                this.ArrayTargetTextureMousse1 = new UnityScript.Lang.Array();
                this.ArrayEmitterFeu = new UnityScript.Lang.Array();
                IEnumerator siblingEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(this.transform.parent, "transform"));
                while (siblingEnumerator.MoveNext())
                {
                    object sibling = siblingEnumerator.Current;
                    if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "prefab-fertile-tqp-gros(Clone)") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "prefab-fertile-tqp-petit(Clone)") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "prefab-herbe-tqp(Clone)"))
                    {
                        this.ArrayTargetTextureMousse1.Push(UnityRuntimeServices.GetProperty(sibling, "gameObject"));
                        UnityRuntimeServices.Update(siblingEnumerator, sibling);
                    }
                    // Wooden siblings are scanned one level deeper for the body part and the
                    // _pointe part that are later tinted and faded.
                    if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "PFB_TQP-bois-00") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "PFB_TQP-bois-90") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "PFB_TQP-bois-30") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "PFB_TQP-bois-60"))
                    {
                        IEnumerator partEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(sibling, "transform"));
                        UnityRuntimeServices.Update(siblingEnumerator, sibling);
                        while (partEnumerator.MoveNext())
                        {
                            object part = partEnumerator.Current;
                            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_90") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_00") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_30") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_60"))
                            {
                                this.TargetTexture = UnityRuntimeServices.GetProperty(part, "gameObject");
                                UnityRuntimeServices.Update(partEnumerator, part);
                            }
                            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_90_pointe") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_00_pointe") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_30_pointe") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_60_pointe"))
                            {
                                this.TargetTextureExtr = UnityRuntimeServices.GetProperty(part, "gameObject");
                                UnityRuntimeServices.Update(partEnumerator, part);
                            }
                        }
                    }
                    // Each child of a fire sibling that has a ParticleEmitter is added to
                    // ArrayEmitterFeu.
                    if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "Prefab Feu") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "Prefab Feu Vertical Gauche") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "Prefab Feu Vertical Droite"))
                    {
                        IEnumerator emitterEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(sibling, "transform"));
                        UnityRuntimeServices.Update(siblingEnumerator, sibling);
                        while (emitterEnumerator.MoveNext())
                        {
                            object emitter = emitterEnumerator.Current;
                            // Returns non-null when a ParticleEmitter is attached, which counts as
                            // true here.
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(emitter, "gameObject"), "GetComponent", new object[]{typeof(ParticleEmitter)})))
                            {
                                this.ArrayEmitterFeu.Push(UnityRuntimeServices.GetProperty(emitter, "gameObject"));
                                UnityRuntimeServices.Update(emitterEnumerator, emitter);
                            }
                        }
                    }
                }
                ((ParticleEmitter)this.FeedbackFeuTQP.GetComponent(typeof(ParticleEmitter))).emit = true;
                // After FeedbackFeuTQP's emitter is switched on, the combustion effect is spawned
                // at the bottom end: position minus local up times half the length. For example, a
                // length of 4 places it 2 units below the centre along local up. It takes
                // TargetTexture's rotation and, in the lines below, TargetTexture's localScale and
                // the container as its parent.
                this.Smoke = (GameObject)UnityEngine.Object.Instantiate(this.FeedbackCombustionTQP, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0) * this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2)), (Quaternion)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "transform"), "rotation"));
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.Smoke, "transform"), "parent", this.transform.parent.transform);
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.Smoke, "transform"), "localScale", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "transform"), "localScale"));
                // FeedbackFeuTQP is stretched to this object's y scale and moved to its x and y
                // while keeping its own z. Each axis goes through a copied Vector3 because
                // transform properties return copies.
                Vector3 fireScale = this.FeedbackFeuTQP.transform.localScale;
                fireScale.y = this.transform.localScale.y;
                this.FeedbackFeuTQP.transform.localScale = fireScale;
                Vector3 firePosition = this.FeedbackFeuTQP.transform.position;
                firePosition.x = this.transform.position.x;
                this.FeedbackFeuTQP.transform.position = firePosition;
                firePosition = this.FeedbackFeuTQP.transform.position;
                firePosition.y = this.transform.position.y;
                this.FeedbackFeuTQP.transform.position = firePosition;
            }
        }
        if (this.Burning)
        {
            // Delete fires on the step the timer equals exactly 200. Setting the timer to 666
            // afterwards moves it past 200, and the else branch keeps counting up from there, so
            // this check does not call Delete again.
            if (this.TimerCombustion == 200)
            {
                this.Delete();
                this.TimerCombustion = 666;
            }
            else
            {
                this.TimerCombustion += 1;
            }
        }
        if (this.Burning)
        {
            // Tinting applies only once fully grown, with each colour channel at 1 -
            // TimerCombustion / 500. At 100 steps the colours are 0.8 grey and the emitter sizes
            // are max 6.4 and min 2.4; at 200 steps the factor is 0.6.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", this.DistancePoutre, RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")))))
            {
                // The body and the _pointe part both keep the alpha read from TargetTexture's
                // colour, while the collected siblings are forced to alpha 1.
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "renderer"), "material"), "color", new Color(1 - this.TimerCombustion / 500, 1 - this.TimerCombustion / 500, 1 - this.TimerCombustion / 500, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "renderer"), "material"), "color"), "a"))));
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTextureExtr, "renderer"), "material"), "color", new Color(1 - this.TimerCombustion / 500, 1 - this.TimerCombustion / 500, 1 - this.TimerCombustion / 500, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "renderer"), "material"), "color"), "a"))));
                int mossIndex = 0;
                for (; mossIndex < this.ArrayTargetTextureMousse1.length; mossIndex++)
                {
                    RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.ArrayTargetTextureMousse1[mossIndex], "renderer"), "material"), "color", new Color(1 - this.TimerCombustion / 500, 1 - this.TimerCombustion / 500, 1 - this.TimerCombustion / 500, 1));
                }
                int emitterIndex = 0;
                for (; emitterIndex < this.ArrayEmitterFeu.length; emitterIndex++)
                {
                    RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.ArrayEmitterFeu[emitterIndex], "gameObject"), "GetComponent", new object[]{typeof(ParticleEmitter)}), "maxSize", 8 * (1 - this.TimerCombustion / 500));
                    RuntimeServices.SetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(this.ArrayEmitterFeu[emitterIndex], "gameObject"), "GetComponent", new object[]{typeof(ParticleEmitter)}), "minSize", 3 * (1 - this.TimerCombustion / 500));
                }
            }
        }
        // Fade stage 1, entered from Delete. It collects the named siblings and parts again and
        // sends each sibling Scale with -2. For a removal that is not burning, it also switches
        // materials to Transparent/Diffuse and spawns FeedbackDisparitionTQP at the bottom end.
        if (this.FadeOut == 1)
        {
            // Collected again here because the burning setup may never have run, for example when
            // removal happens without burning.
            this.ArrayTargetTextureMousse1 = new UnityScript.Lang.Array();
            IEnumerator siblingEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(this.transform.parent, "transform"));
            while (siblingEnumerator.MoveNext())
            {
                object sibling = siblingEnumerator.Current;
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "prefab-fertile-tqp-gros(Clone)") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "prefab-fertile-tqp-petit(Clone)") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "prefab-herbe-tqp(Clone)"))
                {
                    this.ArrayTargetTextureMousse1.Push(UnityRuntimeServices.GetProperty(sibling, "gameObject"));
                    UnityRuntimeServices.Update(siblingEnumerator, sibling);
                }
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "PFB_TQP-bois-00") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "PFB_TQP-bois-90") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "PFB_TQP-bois-30") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "PFB_TQP-bois-60"))
                {
                    IEnumerator partEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(sibling, "transform"));
                    UnityRuntimeServices.Update(siblingEnumerator, sibling);
                    while (partEnumerator.MoveNext())
                    {
                        object part = partEnumerator.Current;
                        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_90") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_00") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_30") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_60"))
                        {
                            this.TargetTexture = UnityRuntimeServices.GetProperty(part, "gameObject");
                            UnityRuntimeServices.Update(partEnumerator, part);
                        }
                        if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_90_pointe") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_00_pointe") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_30_pointe") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(part, "gameObject"), "name"), "FBX_TQP_bois_60_pointe"))
                        {
                            this.TargetTextureExtr = UnityRuntimeServices.GetProperty(part, "gameObject");
                            UnityRuntimeServices.Update(partEnumerator, part);
                        }
                    }
                }
            }
            int mossIndex = 0;
            for (; mossIndex < this.ArrayTargetTextureMousse1.length; mossIndex++)
            {
                UnityRuntimeServices.Invoke(this.ArrayTargetTextureMousse1[mossIndex], "SendMessage", new object[]{"Scale", -2}, typeof(MonoBehaviour));
                if (!this.Burning)
                {
                    RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.ArrayTargetTextureMousse1[mossIndex], "renderer"), "material"), "shader", Shader.Find("Transparent/Diffuse"));
                }
            }
            if (!this.Burning)
            {
                // The Transparent/Diffuse shader uses the material's alpha, so the stage 2 fade
                // becomes visible.
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "renderer"), "material"), "shader", Shader.Find("Transparent/Diffuse"));
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTextureExtr, "renderer"), "material"), "shader", Shader.Find("Transparent/Diffuse"));
                // The disappearance effect copies TargetTexture's rotation and scale and is
                // parented to the container, so stage 3 destroys it together with the container.
                this.Instance = (GameObject)UnityEngine.Object.Instantiate(this.FeedbackDisparitionTQP, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0) * this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2)), (Quaternion)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "transform"), "rotation"));
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.Instance, "transform"), "localScale", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "transform"), "localScale"));
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.Instance, "transform"), "position", RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0) * this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2)));
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.Instance, "transform"), "parent", this.transform.parent.transform);
            }
            // Plays one random kill sound per removal; it is skipped when AudioSourceTQP is
            // already playing.
            this.RandomAudio(this.SoundTQPKill, this.AudioSourceTQP);
            // Stage 2 begins in this same call.
            this.FadeOut = 2;
        }
        // Each step lowers the alpha of the body and _pointe materials by 0.04 and adds 4 to
        // IndexAlpha. Starting from alpha 1, the collected siblings are destroyed after the third
        // step (IndexAlpha 12, alpha 0.88), and stage 3 begins after the twentieth (IndexAlpha 80,
        // alpha 0.2). IndexAlpha steps by 4 from 0, so both exact comparisons are reached.
        if (this.FadeOut == 2)
        {
            object textureMaterial = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "renderer"), "material");
            Color textureColor = (Color)UnityRuntimeServices.GetProperty(textureMaterial, "color");
            textureColor.a -= 0.04f;
            RuntimeServices.SetProperty(textureMaterial, "color", textureColor);
            object textureExtrMaterial = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTextureExtr, "renderer"), "material");
            Color textureExtrColor = (Color)UnityRuntimeServices.GetProperty(textureExtrMaterial, "color");
            textureExtrColor.a -= 0.04f;
            RuntimeServices.SetProperty(textureExtrMaterial, "color", textureExtrColor);
            this.IndexAlpha += 4;
            if (this.IndexAlpha == 12)
            {
                int mossIndex = 0;
                for (; mossIndex < this.ArrayTargetTextureMousse1.length; mossIndex++)
                {
                    UnityEngine.Object.Destroy((UnityEngine.Object)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(this.ArrayTargetTextureMousse1[mossIndex], "gameObject"), typeof(UnityEngine.Object)));
                }
            }
            if (this.IndexAlpha == 80)
            {
                this.FadeOut = 3;
            }
        }
        // Final stage. It spawns ash when burning, releases the trigger, ends every fire sibling,
        // frees the player from LinkedFrontPoutre and destroys the container, which takes this
        // object with it.
        if (this.FadeOut == 3)
        {
            if (this.Burning)
            {
                // Ash spawns at the bottom end with TargetTexture's rotation and scale. Unlike the
                // combustion effect it is not parented to the container, so destroying the
                // container leaves it in place.
                this.Smoke = (GameObject)UnityEngine.Object.Instantiate(this.FeedbackCendreTQP, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0) * this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2)), (Quaternion)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "transform"), "rotation"));
                RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(this.Smoke, "transform"), "localScale", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.TargetTexture, "transform"), "localScale"));
            }
            if (this.Trigger != this.gameObject)
            {
                // A Trigger equal to this object is the Main default and means none was assigned.
                // Otherwise the dispatcher is notified before the trigger object is destroyed.
                UnityRuntimeServices.Invoke(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "EndTQPTrigger", new object[]{this.Trigger.gameObject}, typeof(MonoBehaviour));
                UnityEngine.Object.Destroy(this.Trigger.gameObject);
            }
            if (!RuntimeServices.EqualityOperator(this.TriggerToUpdate, null))
            {
                UnityRuntimeServices.Invoke(RuntimeServices.Invoke(this.TriggerToUpdate, "GetComponent", new object[]{"ActionTrigger"}), "AplyExitAction", new object[0], typeof(MonoBehaviour));
            }
            IEnumerator siblingEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(this.transform.parent, "transform"));
            while (siblingEnumerator.MoveNext())
            {
                object sibling = siblingEnumerator.Current;
                // Each FireSpreader child of a fire sibling is reported to
                // TriggerDispatcher.EndFeu. If that child's PersoToUpdate is true, the player's
                // EnFeu counter is first reduced by one. The fire sibling itself is destroyed
                // after its children are handled.
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "Prefab Feu") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "Prefab Feu Vertical Gauche") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(sibling, "gameObject"), "name"), "Prefab Feu Vertical Droite"))
                {
                    IEnumerator fireEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(sibling, "transform"));
                    UnityRuntimeServices.Update(siblingEnumerator, sibling);
                    while (fireEnumerator.MoveNext())
                    {
                        object firePart = fireEnumerator.Current;
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(firePart, "gameObject"), "GetComponent", new object[]{"FireSpreader"})))
                        {
                            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.Invoke(UnityRuntimeServices.GetProperty(firePart, "gameObject"), "GetComponent", new object[]{"FireSpreader"}), "PersoToUpdate"), true))
                            {
                                RuntimeServices.SetProperty(Reference.Find("Perso").GetComponent("PlayerController"), "EnFeu", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(Reference.Find("Perso").GetComponent("PlayerController"), "EnFeu"), 1));
                            }
                            UnityRuntimeServices.Invoke(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "EndFeu", new object[]{UnityRuntimeServices.GetProperty(firePart, "gameObject")}, typeof(MonoBehaviour));
                            UnityRuntimeServices.Update(fireEnumerator, firePart);
                        }
                    }
                    UnityEngine.Object.Destroy((UnityEngine.Object)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(sibling, "gameObject"), typeof(UnityEngine.Object)));
                    UnityRuntimeServices.Update(siblingEnumerator, sibling);
                }
            }
            // Unparents the player when it is attached to the linked object, so the player is no
            // longer a child of it.
            if (this.LinkedFrontPoutre != this.gameObject && Reference.Find("Perso").transform.parent == this.LinkedFrontPoutre.gameObject.transform)
            {
                Reference.Find("Perso").transform.parent = null;
            }
            // Destroying the container also destroys this object and its remaining children; Unity
            // performs the destruction after the current update loop.
            UnityEngine.Object.Destroy(this.transform.parent.gameObject);
        }
        // Runs at every stage. Its raycasts run whenever the object is shorter than
        // DistancePoutre, but growth itself also requires FadeOut 0.
        this.ScaleUpdate();
    }

    /// <summary>
    /// While shorter than DistancePoutre, casts three 0.1-unit rays along local up: one from the
    /// centre of the top end and one from a quarter of the width to each side. A hit on layer 8, 21
    /// or 22 that is neither this object nor LinkedFrontPoutre freezes LeGraph and sets
    /// DistancePoutre to the current length. Then, at FadeOut 0, the object either grows one step
    /// or, if it is no longer short of its target and shorter than 1.5, deletes itself.
    /// </summary>
    public virtual void ScaleUpdate()
    {
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.DistancePoutre, RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")))))
        {
            // The ray starts at position plus local up times half the length. For example, a
            // centre at y 0 with scale.y 2, size.y 1 and no rotation gives an origin at y 1.
            if (Physics.Raycast((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0), RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2))), this.transform.TransformDirection(0, 1, 0), out this.hit, 0.1f))
            {
                if (this.hit.collider.gameObject.layer == 8 || this.hit.collider.gameObject.layer == 21 || this.hit.collider.gameObject.layer == 22)
                {
                    if (this.hit.collider.gameObject != this.gameObject)
                    {
                        if (this.LinkedFrontPoutre != null)
                        {
                            if (this.hit.collider.gameObject != this.LinkedFrontPoutre.gameObject)
                            {
                                if (this.LeGraph != null)
                                {
                                    // Setting the speed to 0 keeps LeGraph on its current frame
                                    // once growth stops.
                                    this.LeGraph.animation[this.LeGraph.animation.clip.name].speed = 0;
                                }
                                // Setting the target to the current length is what stops growth;
                                // the length check below then falls through to the non-growing
                                // branch.
                                this.DistancePoutre = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")));
                            }
                        }
                        else
                        {
                            if (this.LeGraph != null)
                            {
                                this.LeGraph.animation[this.LeGraph.animation.clip.name].speed = 0;
                            }
                            this.DistancePoutre = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")));
                        }
                    }
                }
            }
            // Side ray whose origin is shifted along local right by half the width times 0.5, that
            // is a quarter of localScale.x * size.x. For example, a width of 0.8 gives a shift of
            // 0.2.
            if (Physics.Raycast((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(1, 0, 0), RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.x, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "x")), 2)), 0.5f)), RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0), RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2))), this.transform.TransformDirection(0, 1, 0), out this.hit, 0.1f))
            {
                if (this.hit.collider.gameObject.layer == 8 || this.hit.collider.gameObject.layer == 21 || this.hit.collider.gameObject.layer == 22)
                {
                    if (this.hit.collider.gameObject != this.gameObject)
                    {
                        if (this.LinkedFrontPoutre != null)
                        {
                            if (this.hit.collider.gameObject != this.LinkedFrontPoutre.gameObject)
                            {
                                if (this.LeGraph != null)
                                {
                                    this.LeGraph.animation[this.LeGraph.animation.clip.name].speed = 0;
                                }
                                this.DistancePoutre = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")));
                            }
                        }
                        else
                        {
                            if (this.LeGraph != null)
                            {
                                this.LeGraph.animation[this.LeGraph.animation.clip.name].speed = 0;
                            }
                            this.DistancePoutre = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")));
                        }
                    }
                }
            }
            // Same check from the opposite side, with the origin shifted along local left.
            if (Physics.Raycast((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(-1, 0, 0), RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.x, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "x")), 2)), 0.5f)), RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0), RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2))), this.transform.TransformDirection(0, 1, 0), out this.hit, 0.1f))
            {
                if (this.hit.collider.gameObject.layer == 8 || this.hit.collider.gameObject.layer == 21 || this.hit.collider.gameObject.layer == 22)
                {
                    if (this.hit.collider.gameObject != this.gameObject)
                    {
                        if (this.LinkedFrontPoutre != null)
                        {
                            if (this.hit.collider.gameObject != this.LinkedFrontPoutre.gameObject)
                            {
                                if (this.LeGraph != null)
                                {
                                    this.LeGraph.animation[this.LeGraph.animation.clip.name].speed = 0;
                                }
                                this.DistancePoutre = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")));
                            }
                        }
                        else
                        {
                            if (this.LeGraph != null)
                            {
                                this.LeGraph.animation[this.LeGraph.animation.clip.name].speed = 0;
                            }
                            this.DistancePoutre = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")));
                        }
                    }
                }
            }
        }
        // Growth branch, which runs only at FadeOut 0, so objects that are fading stop growing.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.DistancePoutre, RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")))) && this.FadeOut == 0)
        {
            if (this.FeedbackMousseu1 != null && this.FeedbackMousseu2 != null)
            {
                // On every tenth growth step (Done 0, 10, 20, ...) a FeedbackMousseu2 may spawn at
                // the top end. This needs the length to be over 0.5 and at least 0.5 short of the
                // target, and it happens about 80% of the time because random values above 0.8
                // skip it.
                if (this.Done % 10 == 0)
                {
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), this.DistancePoutre - 0.5f)))
                    {
                        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 0.5f)) && !(UnityEngine.Random.value > 0.8f))
                        {
                            this.CurentMousse = (GameObject)UnityEngine.Object.Instantiate(this.FeedbackMousseu2, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0) * this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2)), this.transform.rotation);
                            this.CurentMousse.transform.parent = this.transform.parent.transform;
                            // Turned 90 degrees about its own forward axis, then swung around this
                            // object's local up axis by AngleValueRandom.
                            this.CurentMousse.transform.RotateAround(this.CurentMousse.transform.position, this.CurentMousse.transform.TransformDirection(0, 0, 1), 90);
                            // Here Done % 20 is always 0 or 10, so the base angle is 0 or 180
                            // degrees plus a random offset between -30 and 30. For example, Done
                            // 30 gives 180 plus the offset.
                            this.AngleValueRandom = (UnityEngine.Random.value * 2 - 1) * 30 + 18 * (this.Done % 20);
                            this.CurentMousse.transform.RotateAround(this.transform.position, this.transform.TransformDirection(0, 1, 0), this.AngleValueRandom);
                            // At CurrentIndexTQP 8 each new instance starts with alpha 0, the same
                            // state FadeOutFertile leaves the other decorations in.
                            if (this.CurrentIndexTQP == 8)
                            {
                                Color mossColor = this.CurentMousse.renderer.material.color;
                                mossColor.a = 0;
                                this.CurentMousse.renderer.material.color = mossColor;
                            }
                        }
                    }
                }
                // Each time the length passes PalierPustule + 0.4, a pair of FeedbackMousseu1
                // instances is placed 0.4 below the top end and swung 90 and 270 degrees around
                // local up, onto opposite sides. For example, with PalierPustule 1, a length of
                // 1.45 spawns a pair and raises the threshold to 2.4. At most one pair spawns per
                // step.
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), this.PalierPustule + 0.4f)))
                {
                    this.PalierPustule++;
                    this.CurentMousse = (GameObject)UnityEngine.Object.Instantiate(this.FeedbackMousseu1, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0), RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2), 0.4f))), this.transform.rotation);
                    this.CurentMousse.transform.parent = this.transform.parent.transform;
                    this.CurentMousse.transform.RotateAround(this.CurentMousse.transform.position, this.CurentMousse.transform.TransformDirection(0, 0, 1), 90);
                    this.CurentMousse.transform.RotateAround(this.transform.position, this.transform.TransformDirection(0, 1, 0), 90);
                    if (this.CurrentIndexTQP == 8)
                    {
                        Color mossColor = this.CurentMousse.renderer.material.color;
                        mossColor.a = 0;
                        this.CurentMousse.renderer.material.color = mossColor;
                    }
                    this.CurentMousse = (GameObject)UnityEngine.Object.Instantiate(this.FeedbackMousseu1, (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", this.transform.position, RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.TransformDirection(0, 1, 0), RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 2), 0.4f))), this.transform.rotation);
                    this.CurentMousse.transform.parent = this.transform.parent.transform;
                    this.CurentMousse.transform.RotateAround(this.CurentMousse.transform.position, this.CurentMousse.transform.TransformDirection(0, 0, 1), 90);
                    this.CurentMousse.transform.RotateAround(this.transform.position, this.transform.TransformDirection(0, 1, 0), 270);
                    if (this.CurrentIndexTQP == 8)
                    {
                        Color mossColor = this.CurentMousse.renderer.material.color;
                        mossColor.a = 0;
                        this.CurentMousse.renderer.material.color = mossColor;
                    }
                }
            }
            // Counted only while growing, so the spawn pacing above follows growth steps rather
            // than elapsed time.
            this.Done += 1;
            if (!RuntimeServices.EqualityOperator(this.ObjetAPoucer, null))
            {
                object pushedTransform = UnityRuntimeServices.GetProperty(this.ObjetAPoucer, "transform");
                Vector3 pushedPosition = (Vector3)UnityRuntimeServices.GetProperty(pushedTransform, "position");
                // Only the x component of the growth step is applied to the pushed object.
                pushedPosition.x += this.transform.TransformDirection(0, this.SpeedPoutre, 0).x;
                RuntimeServices.SetProperty(pushedTransform, "position", pushedPosition);
            }
            // Moving the centre by half the scale step keeps the bottom end fixed when size.y is
            // 1. For example, with SpeedPoutre 0.1 and scale.y 2, the scale becomes 2.1 and the
            // centre moves 0.05, so the bottom stays put and the top advances 0.1.
            this.transform.position = this.transform.position + this.transform.TransformDirection(0, this.SpeedPoutre / 2, 0);
            Vector3 beamScale = this.transform.localScale;
            beamScale.y = this.transform.localScale.y + this.SpeedPoutre;
            this.transform.localScale = beamScale;
            this.DistanceLimiteX += this.transform.TransformDirection(0, this.SpeedPoutre, 0).x;
            // Sets LeGraph's clip time to length / DistancePoutre; for example, a length of 1.5
            // out of 3 sets the time to 0.5.
            this.LeGraph.animation[this.LeGraph.animation.clip.name].time = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), this.DistancePoutre));
            if (this.LinkedFrontPoutre != this.gameObject)
            {
                // The linked object moves by the full step, which matches the top end's advance
                // when size.y is 1.
                this.LinkedFrontPoutre.transform.position = this.LinkedFrontPoutre.transform.position + this.transform.TransformDirection(0, this.SpeedPoutre, 0);
            }
        }
        else
        {
            // When not growing and not fading, an object whose length is below 1.5 deletes itself,
            // whether growth was stopped by a raycast hit or DistancePoutre itself is below 1.5.
            if (this.FadeOut == 0)
            {
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")), 1.5f)))
                {
                    this.Delete();
                }
            }
        }
    }

    /// <summary>
    /// Picks the index RoundToInt(value * (Length - 1)). With 3 clips, values below 0.25 pick 0,
    /// values from 0.25 to 0.75 pick 1 and values above 0.75 pick 2, so the two end clips come up
    /// half as often as the middle one.
    /// </summary>
    public virtual void RandomAudio(AudioClip[] AudioArray, AudioSource TargetAudioSource)
    {
        this.PlayAudio(Mathf.RoundToInt(UnityEngine.Random.value * (AudioArray.Length - 1)), AudioArray, TargetAudioSource);
    }

    /// <summary>
    /// Plays the clip only when the source is idle, so overlapping requests are dropped rather than
    /// layered.
    /// </summary>
    public virtual void PlayAudio(int IndexAudio, AudioClip[] TargetArray, AudioSource TargetAudioSource)
    {
        if (!TargetAudioSource.isPlaying)
        {
            TargetAudioSource.PlayOneShot(TargetArray[IndexAudio]);
        }
    }

    /// <summary>
    /// Coroutine started by SetIndexTQP. It yields each frame until the object is fully grown, then
    /// collects siblings with the same three prefab names used for ArrayTargetTextureMousse1. It
    /// lowers every sibling's alpha by 0.01 per frame until the first one's alpha is no longer
    /// above 0, which takes about 100 frames from alpha 1, and then sets them all to exactly 0.
    /// With no matching siblings it ends right after the wait.
    /// </summary>
    public virtual IEnumerator FadeOutFertile()
    {
        UnityScript.Lang.Array woodTargets = new UnityScript.Lang.Array();
        while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.DistancePoutre, RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")))))
        {
            yield return null;
        }
        IEnumerator childEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(this.transform.parent, "transform"));
        while (childEnumerator.MoveNext())
        {
            object currentChild = childEnumerator.Current;
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(currentChild, "gameObject"), "name"), "prefab-fertile-tqp-gros(Clone)") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(currentChild, "gameObject"), "name"), "prefab-fertile-tqp-petit(Clone)") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(currentChild, "gameObject"), "name"), "prefab-herbe-tqp(Clone)"))
            {
                woodTargets.Push(UnityRuntimeServices.GetProperty(currentChild, "gameObject"));
                UnityRuntimeServices.Update(childEnumerator, currentChild);
            }
        }
        if (woodTargets.length <= 0)
        {
            yield break;
        }
        // Only element 0 is tested, so the other siblings stop on the same frame whatever their
        // own alpha; the loop below then sets them all to exactly 0.
        while (((Color)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(woodTargets[0], "renderer"), "material"), "color")).a > 0)
        {
            int index = 0;
            for (; index < woodTargets.length; index++)
            {
                object targetMaterial = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(woodTargets[index], "renderer"), "material");
                Color targetColor = (Color)UnityRuntimeServices.GetProperty(targetMaterial, "color");
                targetColor.a -= 0.01f;
                RuntimeServices.SetProperty(targetMaterial, "color", targetColor);
            }
            yield return null;
        }
        int elementIndex = 0;
        for (; elementIndex < woodTargets.length; elementIndex++)
        {
            object elementMaterial = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(woodTargets[elementIndex], "renderer"), "material");
            Color elementColor = (Color)UnityRuntimeServices.GetProperty(elementMaterial, "color");
            elementColor.a = 0;
            RuntimeServices.SetProperty(elementMaterial, "color", elementColor);
        }
    }

    /// <summary>
    /// Mirror of FadeOutFertile: raises alpha by 0.01 per frame until the first collected sibling
    /// reaches 1, then sets every collected sibling to exactly 1.
    /// </summary>
    public virtual IEnumerator FadeInFertile()
    {
        UnityScript.Lang.Array woodTargets = new UnityScript.Lang.Array();
        while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.DistancePoutre, RuntimeServices.InvokeBinaryOperator("op_Multiply", this.transform.localScale.y, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(this.collider, "size"), "y")))))
        {
            yield return null;
        }
        IEnumerator childEnumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.GetProperty(this.transform.parent, "transform"));
        while (childEnumerator.MoveNext())
        {
            object currentChild = childEnumerator.Current;
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(currentChild, "gameObject"), "name"), "prefab-fertile-tqp-gros(Clone)") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(currentChild, "gameObject"), "name"), "prefab-fertile-tqp-petit(Clone)") || RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(currentChild, "gameObject"), "name"), "prefab-herbe-tqp(Clone)"))
            {
                woodTargets.Push(UnityRuntimeServices.GetProperty(currentChild, "gameObject"));
                UnityRuntimeServices.Update(childEnumerator, currentChild);
            }
        }
        if (woodTargets.length <= 0)
        {
            yield break;
        }
        while (((Color)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(woodTargets[0], "renderer"), "material"), "color")).a < 1)
        {
            int index = 0;
            for (; index < woodTargets.length; index++)
            {
                object targetMaterial = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(woodTargets[index], "renderer"), "material");
                Color targetColor = (Color)UnityRuntimeServices.GetProperty(targetMaterial, "color");
                targetColor.a += 0.01f;
                RuntimeServices.SetProperty(targetMaterial, "color", targetColor);
            }
            yield return null;
        }
        int elementIndex = 0;
        for (; elementIndex < woodTargets.length; elementIndex++)
        {
            object elementMaterial = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(woodTargets[elementIndex], "renderer"), "material");
            Color elementColor = (Color)UnityRuntimeServices.GetProperty(elementMaterial, "color");
            elementColor.a = 1;
            RuntimeServices.SetProperty(elementMaterial, "color", elementColor);
        }
    }

    /// <summary>
    /// Acts only when the index changes. Switching to 8 stops FadeInFertile and starts
    /// FadeOutFertile, and any other value does the reverse. The coroutines are started by name so
    /// that StopCoroutine with the same name can cancel the one started earlier.
    /// </summary>
    public virtual void SetIndexTQP(object IndexTQP)
    {
        if (!RuntimeServices.EqualityOperator(this.CurrentIndexTQP, IndexTQP))
        {
            this.CurrentIndexTQP = RuntimeServices.UnboxInt32(IndexTQP);
            if (this.CurrentIndexTQP == 8)
            {
                this.StopCoroutine("FadeInFertile");
                this.StartCoroutine("FadeOutFertile");
            }
            else
            {
                this.StopCoroutine("FadeOutFertile");
                this.StartCoroutine("FadeInFertile");
            }
        }
    }

    /// <summary>
    /// Called from Awake. It resets ChildArray to an empty list, defaults Parent and Trigger to
    /// this object, applies the Pente60 tag, and plays LeGraph's clip frozen at time 0 so
    /// ScaleUpdate can set its time directly.
    /// </summary>
    public virtual void Main()
    {
        this.ChildArray = new UnityScript.Lang.Array();
        if (RuntimeServices.EqualityOperator(this.Parent, null))
        {
            this.Parent = this.gameObject;
        }
        if (this.Trigger == null)
        {
            this.Trigger = this.gameObject;
        }
        if (this.Pente60)
        {
            this.gameObject.tag = "Pente60";
        }
        if (this.LeGraph != null)
        {
            this.LeGraph.animation.Play(this.LeGraph.animation.clip.name);
            this.LeGraph.animation[this.LeGraph.animation.clip.name].time = 0;
            this.LeGraph.animation[this.LeGraph.animation.clip.name].speed = 0;
        }
        // A kinematic Rigidbody without gravity is not moved by the physics simulation, so only
        // the transform changes made here move the object.
        this.gameObject.AddComponent("Rigidbody");
        this.rigidbody.useGravity = false;
        this.rigidbody.isKinematic = true;
        // Marks the one-time burning setup in FixedUpdate as not yet done.
        this.Smoke = this.gameObject;
        // The fire effect starts without emitting; the burning setup switches its emitter on.
        if (this.FeedbackFeuTQP != null)
        {
            ((ParticleEmitter)this.FeedbackFeuTQP.GetComponent(typeof(ParticleEmitter))).emit = false;
        }
    }
}
