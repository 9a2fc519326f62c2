/*
 * Drives a thrown projectile that moves in the z = 0 plane and, on impact, may spawn a TQP piece
 * on the surface it hit. Each physics step it pins z, destroys itself when it leaves the screen
 * margin or stops moving, and moves in one of two ways: a one-shot rigidbody impulse, or manual
 * per-step offsets driven by wind or the "Round" direction. OnCollisionEnter plays a surface
 * sound, parents the projectile to moving platforms below it, and then does one of two things:
 * deletes FireBeam objects while Killing is set, or picks a TQP prefab from the surface
 * orientation (directly, or through TestSpawn's corner tests) and calls Spawn. Spawn snaps the
 * placement along the surface, instantiates the prefab and stores its FireBeam child in
 * ModeUpdate. While ModeUpdate is set, FixedUpdate suspends the self-destruction checks and waits
 * for that FireBeam before notifying the PlayerController and destroying the projectile.
 */
using UnityEngine;

[System.Serializable]
public class Projectil : MonoBehaviour {
   /// <summary>
   /// 0.2f also marks "jump not computed yet": the manual-motion branches in FixedUpdate replace it
   /// with a value derived from VecteurDirection the first time they run.
   /// </summary>
   private float JumpValue  = 0.2f;
    /// <summary>
    /// Only the value "Round" is tested, in the manual-motion branch of FixedUpdate.
    /// </summary>
    public string  Direction = string.Empty;
    private float  Vitesse = 0.2f;
    private float  Power = 1;
    /// <summary>
    /// Launch vector. With PhysicBehaviour it is spent once as a velocity change scaled by 16 and
    /// then zeroed. Without it, its x and y set the per-step offsets of the manual motion.
    /// </summary>
    public Vector3 VecteurDirection  = Vector3.zero;
    private GameObject  Poutre ;
    /// <summary>
    /// The twelve TQP prefab fields are chosen by surface orientation in OnCollisionEnter and
    /// TestSpawn, and the chosen one is passed to Spawn as Prefab.
    /// </summary>
    public GameObject  TQPVU ;
	public GameObject  TQPVD ;
	public GameObject  TQPHG ;
	public GameObject TQPHD  ;
	public GameObject TQP30DL  ;
	public GameObject TQP30DR  ;
	public GameObject TQP30UL  ;
	public GameObject TQP30UR  ;
	public GameObject TQP60DL  ;
	public GameObject TQP60DR  ;
	public GameObject TQP60UL  ;
	public GameObject TQP60UR  ;
	private Vector3  FirstCorner = Vector3.zero;
	private Vector3  SecondCorner = Vector3.zero;
    /// <summary>
    /// Slope between Corner3 and Corner1 in the sloped branch of TestSpawn; it is set to 0 when the
    /// two corners share an x within 0.001.
    /// </summary>
    private float CoefDir ;
    /// <summary>
    /// Stays null until Spawn finds the FireBeam child of the spawned piece. While it is non-null,
    /// FixedUpdate skips the off-screen and stalled checks and instead waits on that FireBeam's
    /// DistancePoutre.
    /// </summary>
    private dynamic ModeUpdate ;
    /// <summary>
    /// Holds the PosCornerArray read from the hit object's PlatformCollisionHandler; TestSpawn
    /// reads indices 0 to 3 as Vector3.
    /// </summary>
    private UnityScript.Lang.Array CornerArrayProxy = new UnityScript.Lang.Array();

    /// <summary>
    /// When true, collisions delete FireBeam objects instead of spawning, and FixedUpdate forces
    /// the layer to 15 on every step.
    /// </summary>
    public bool Killing  = false;
    public GameObject  Graph ;
    public GameObject  FeedbackPouce ;
    public GameObject  FeedbackVoid ;
    public GameObject  FeedbackKill ;
    public GameObject LinkedParticules ;
    private Vector3  WindPower = Vector3.zero;
    /// <summary>
    /// Blend weight for the wind motion: it starts at 0 and grows by 0.1 per wind step, shifting
    /// each step's offset from the jump term toward the wind term.
    /// </summary>
    private float  Fader ;
    /// <summary>
    /// Makes sure MiseAJourTQP is sent only once, even if the completion condition in FixedUpdate
    /// holds on several steps before the object is gone.
    /// </summary>
    private bool  MisAJour = false;
    public bool PhysicBehaviour  = true;
    /// <summary>
    /// If set, its ActionTrigger exit action runs in Destruction.
    /// </summary>
    private dynamic TriggerToUpdate ;
    private float  DistanceCamMax;
    private object PointeurSurCamera ;
    private object PointeurSurCamA ;
    /// <summary>
    /// Added to every feedback spawn position; it is zero here, so feedbacks appear exactly at the
    /// computed points.
    /// </summary>
    private Vector3 DecalageFeedback = new Vector3(0,0,0);
    /// <summary>
    /// Screen-space position. It is refreshed only while Graph is visible and a main camera exists;
    /// otherwise the last value is kept.
    /// </summary>
    private Vector3  RelativePos = Vector3.zero;
    /// <summary>
    /// Step counter for the stall check. It runs 0 to 75 and resets, so the check fires once every
    /// 76 FixedUpdate calls.
    /// </summary>
    private int  TimerPos ;
    /// <summary>
    /// Seeded in Main and resampled at each stall check, so the first check measures movement since
    /// Awake.
    /// </summary>
    private Vector3  LastPosition = Vector3.zero;
    /// <summary>
    /// Set in Spawn from the hit FireBeam (or forced true by a nonzero FadeOut). While true, Spawn
    /// creates nothing.
    /// </summary>
    private bool  Metal ;
    private GameObject  Feedback ;
    private GameObject  SpawnFeu ;
    public GameObject PrefabFeu ;
    private dynamic SpawnPos ;
    private object DepartSpawn ;
    /// <summary>
    /// Half-unit shift that Spawn applies on even-length surfaces and takes back after rounding, so
    /// the piece lands on a half-integer offset.
    /// </summary>
    private Vector3 MemPos  = Vector3.zero;
    /// <summary>
    /// Half of the hit surface's rounded length, pointing along its long axis. Its magnitude bounds
    /// how far from Decalage a piece may be placed.
    /// </summary>
    private dynamic Limite ;
    /// <summary>
    /// Anchor point on the hit surface that spawn offsets are measured from.
    /// </summary>
    private dynamic Decalage ;
    /// <summary>
    /// Part of the projectile's offset from the surface that lies across the surface axis. It gives
    /// the side the raycast probes toward.
    /// </summary>
    private dynamic VecteurNormal ;
    /// <summary>
    /// If any child of the hit FireBeam's LeGraph uses one of these four textures, Spawn marks the
    /// surface Unfertile and spawns nothing.
    /// </summary>
    public Texture UnfertileTexture1 ;
    public Texture UnfertileTexture2 ;
    public Texture UnfertileTexture3 ;
    public Texture UnfertileTexture4 ;
    private bool  Unfertile ;
    private Transform  child ;
    private Transform  child2 ;
    /// <summary>
    /// Hit object's up vector, rounded to one decimal, used to match the twelve fixed orientations
    /// on layer 12.
    /// </summary>
    private Vector3 OtherRelativeUP = Vector3.zero;
    /// <summary>
    /// True only while OnCollisionEnter runs; the off-screen checks in FixedUpdate skip while it is
    /// set.
    /// </summary>
    private bool CollisonResolution = false;
    /// <summary>
    /// Hit sound pools; CheckSurfaceAndPlaySound picks one pool from the surface tag.
    /// </summary>
    public AudioClip[] RandomArrayHitBois ;
    public AudioClip[] RandomArrayHitMetal ;
    public AudioClip[] RandomArrayHitTerre ;
    public AudioClip[] RandomArrayHitPlanche ;
    /// <summary>
    /// Clips played on the spawned FireBeam's AudioSourceTQP when a piece is created.
    /// </summary>
    public AudioClip[] SoundTQPPousse ;
    public AudioSource AudioSourceHit ;
	
	//RaycastHit test moventaion poutre////////
	
	private RaycastHit hit ;


    /// <summary>
    /// The order of steps matters: flatten z, self-destruct if off-screen, move, freeze if hidden,
    /// check for spawn completion, check for stalling. Object.Destroy is deferred to the end of the
    /// frame, so the checks after a Destruction call still run in the same step.
    /// </summary>
    public void  FixedUpdate (){
	        // This runs on every step, so it undoes any layer change made by a collision while
	        // Killing is set.
	        if (this.Killing  == true ){	
	            this.gameObject.layer  = 15    ;
	        }
	        // Pins the projectile to the z = 0 plane on every step so physics and manual motion
	        // stay 2D.
	        int  PosZ =  0 ;
	        Vector3 PosTemp  = this.transform.position  ;
	        PosTemp.z  = PosZ  ;
	        this.transform.position  = PosTemp  ;
	        
	        // Reset on every step, so Power / 100 is always 0.8 below. Example: VecteurDirection.y
	        // = 1 gives JumpValue = 0.5 + 0.5 * 0.8 = 0.9.
	        this.Power  = 80  ;
	        
	        // A visible Graph means the projectile is still in flight. Spawn and the collision
	        // code hide it on impact, which sends control to the freezing branch below.
	        if (this.Graph .renderer .enabled  == true ){
	            if (UnityEngine.Camera .main != null){
	                this.RelativePos  = UnityEngine.Camera .main .WorldToScreenPoint (this.transform .position ) ;
	            }
	            // Destroys the projectile when it is more than 10% of the screen size past any
	            // edge. Example: with a width of 1000, it goes below x = -100 or above x = 1100.
	            // These checks are skipped while a spawned piece is pending or a collision is
	            // being handled.
	            if (this.RelativePos .x  < (0 - UnityEngine.Screen .width ) * 0.1f && this.ModeUpdate  ==  null  && !this.CollisonResolution  ){
	                this.Feedback  = (GameObject ) UnityEngine.Object.Instantiate (this.FeedbackVoid , this.transform .position  + this.DecalageFeedback , Quaternion.identity ) ;
	                this.Destruction (  ) ;
	            }
	            else if (this.RelativePos .y  < (0 - UnityEngine.Screen .height ) * 0.1f && this.ModeUpdate  ==  null  && !this.CollisonResolution  ){
	                this.Feedback  = (GameObject ) UnityEngine.Object.Instantiate (this.FeedbackVoid , this.transform .position  + this.DecalageFeedback , Quaternion.identity ) ;
	                this.Destruction (  ) ;
	            }
	            else if (this.RelativePos .x  > UnityEngine.Screen .width  * 1.1f && this.ModeUpdate  ==  null  && !this.CollisonResolution  ){
	                this.Feedback  = UnityEngine.Object .Instantiate (this.FeedbackVoid , this.transform .position  + this.DecalageFeedback , Quaternion.identity ) as GameObject  ;
	                this.Destruction (  ) ;
	            }
	            else if (this.RelativePos .y  > UnityEngine.Screen .height  * 1.1f && this.ModeUpdate  ==  null  && !this.CollisonResolution  ){
	                this.Feedback  = UnityEngine.Object .Instantiate (this.FeedbackVoid , this.transform .position  + this.DecalageFeedback , Quaternion.identity ) as GameObject  ;
	                this.Destruction (  ) ;
	            }
	            // Physics mode hands motion to the rigidbody once; manual mode below moves the
	            // transform directly on every step.
	            if (this.PhysicBehaviour  == true ){
	                if (this.VecteurDirection  != Vector3.zero ){
	                    this.rigidbody .useGravity  = true  ;
	                    this.rigidbody .isKinematic  = false  ;
	                    // VelocityChange ignores mass. Zeroing VecteurDirection right after makes
	                    // the impulse a one-time launch.
	                    this.rigidbody .AddForce (this.VecteurDirection  * 16, ForceMode.VelocityChange ) ;
	                    
	                    this.VecteurDirection  = Vector3.zero  ;
	                }
	            }       
	            else {
	                // Manual wind motion: y moves by WindPower.y / 10 weighted by Fader / 10, plus
	                // JumpValue / 3 weighted by (10 - Fader) / 10. x moves by WindPower.x / 10
	                // plus 0.225 * VecteurDirection.x under the same weights. Example: Fader 0,
	                // VecteurDirection (2,1,0), JumpValue 0.9 gives a step of x += 0.45, y += 0.3.
	                if (this.WindPower  != Vector3.zero ){
	                    if (this.JumpValue  == 0.2f){
	                        this.JumpValue  = this.VecteurDirection .y  / 2 + VecteurDirection .y  / 2 * (this.Power  / 100)    ;
	                        
	                    }
	                    Vector3 PosWind  = this.transform .position  ;
	                    PosWind .y  = this.transform .position .y + (this.WindPower .y  / 10 * (this.Fader  / 10) + this.JumpValue  / 3 * ((10 - this.Fader ) / 10) )      ;
	                    this.transform .position  = PosWind  ;
	                    PosWind  = this.transform .position  ;
	                    PosWind .x  = this.transform .position .x + (this.WindPower .x  / 10 * (this.Fader  / 10) + (this.VecteurDirection .x  / 4 / 2 + this.VecteurDirection .x  / 4 / 2 * (this.Power  / 100)) * ((10 - this.Fader ) / 10) )    ;
	                    this.transform .position  = PosWind  ;
	                    // Moves the blend toward pure wind by 0.1 per step.
	                    if (this.Fader  != 10){
	                        this.Fader  += 0.1f  ;
	                    }   
	                }
	                else if (this.Direction  == "Round" ){
	                    if (this.JumpValue  == 0.2f){
	                        this.JumpValue  = this.VecteurDirection .y  / 2 + VecteurDirection .y  / 2 * (this.Power  / 100)    ;
	                    }
	                    Vector3 PosRound  = this.transform .position  ;
	                    PosRound .y  = this.transform .position .y + this.JumpValue  / 3     ;
	                    this.transform .position  = PosRound  ;
	                    PosRound  = this.transform .position  ;
	                    PosRound .x  = this.transform .position .x + (this.VecteurDirection .x  / 4 / 2 + this.VecteurDirection .x  / 4 / 2 * (this.Power  / 100))    ;
	                    this.transform .position  = PosRound  ;
	                }
	            }
	        }
	        else{
	            // A hidden projectile stops moving: it becomes kinematic, loses gravity, turns
	            // into a trigger, stops its particles and disables its child light. The
	            // isKinematic test makes this happen only once.
	            if (!this.rigidbody .isKinematic ){
	                this.rigidbody .isKinematic  = true  ;
	                this.rigidbody .useGravity  = false  ;
	                this.collider .isTrigger  = true  ;
	                if (this.LinkedParticules  != null ){
	                    ((ParticleEmitter ) this.LinkedParticules .GetComponent ( typeof( ParticleEmitter ) ) ).emit  = false  ;
	                }
	                ((Behaviour ) ((Light ) this.gameObject .GetComponentInChildren ( typeof( Light ) ) ) ).enabled  = false  ;
	            }
	        }
	        
	        // Completion check for a spawned piece: its FireBeam's DistancePoutre must be no more
	        // than the FireBeam's collider height times its local y scale. When this holds, the
	        // player is notified once, the FireBeam's ObjetAPoucer link is cleared, and the
	        // projectile is destroyed.
	        if (this.ModeUpdate  !=  null  && this.ModeUpdate .GetComponent ( "FireBeam" ) != null && this.ModeUpdate .GetComponent ( "FireBeam" ).DistancePoutre  <= this.ModeUpdate .transform .localScale .y  * this.ModeUpdate .collider .size .y ){
	            if (!this.MisAJour ){
	                this.MisAJour  = true  ;
	                ((dynamic) Reference.Find ( "Perso" ).GetComponent ( "PlayerController" )).MiseAJourTQP(this.ModeUpdate );
	            }
	            this.ModeUpdate .GetComponent ( "FireBeam" ).ObjetAPoucer  = null  ;
	            this.Destruction (  ) ;
	        }
	        
	        // Stall check every 76 steps. If the projectile moved less than 0.05 since the last
	        // sample and nothing was spawned, it is destroyed, with a void feedback only if it is
	        // still visible.
	        if (this.TimerPos  == 75){
	            this.TimerPos  = 0  ;
	            
	            if ((this.LastPosition  - this.transform .position ) .magnitude  < 0.05f && this.ModeUpdate  ==  null  ){
	                
                    if (this.Graph .renderer .enabled  == true ){
                        this.Feedback  = (GameObject ) UnityEngine.Object.Instantiate (this.FeedbackVoid , this.transform .position  + this.DecalageFeedback , Quaternion.identity ) ;
                    }
	                
	                this.Destruction (  ) ;
	            }
	            this.LastPosition  = this.transform .position  ;
	        }
	        else {
	            this.TimerPos  ++   ;
	        }
	        // Hidden with nothing spawned means the impact produced no piece, for example a layer
	        // 12 hit where Spawn refused a metal surface or the raycast was blocked. The
	        // projectile is then removed at once.
	        if (this.ModeUpdate  ==  null  && !this.Graph .renderer .enabled ){
	            this.Destruction (  ) ;
	        }

	}

    /// <summary>
    /// Runs the linked trigger's exit action, then detaches the particles before destroying this
    /// object.
    /// </summary>
    public void  Destruction (){
        if (this.TriggerToUpdate  !=  null  ){
            this.TriggerToUpdate .GetComponent ( "ActionTrigger" ).AplyExitAction();
        }
        // Unparenting keeps the particle object alive after this object is destroyed; it only
        // stops emitting, so particles already emitted can finish.
        if (this.LinkedParticules  != null ){
            this.LinkedParticules .transform .parent  = null  ;
            ((ParticleEmitter ) this.LinkedParticules .GetComponent ( typeof( ParticleEmitter ) ) ).emit  = false  ;
        }
        UnityEngine.Object .Destroy ((UnityEngine.Object) this.gameObject  ) ;
    }

    /// <summary>
    /// Snaps Value to the nearest multiple of Pas. Examples with Pas 2: 7.4 gives 8, 6.6 gives 6,
    /// and 7 stays 7 because a remainder of exactly Pas / 2 matches neither branch. The arguments
    /// are dynamic, so two ints use integer division for Pas / 2.
    /// </summary>
    [Boo.Lang.DuckTyped()]
    public dynamic AproxPos (dynamic Value, dynamic Pas){
        if (Value %  Pas  < Pas / 2){
            Value -= Value %  Pas    ;
        }
        else if (Value %  Pas  > Pas / 2){
            Value += (Pas - Value %  Pas)    ;
        }
        return Value    ;
    }

    /// <summary>
    /// other is either a Collision or a GameObject (TestSpawn forwards
    /// PlatformCollisionHandler.ReportObjetAPoucer); both are accessed through .collider and
    /// .transform. It places a piece only when the hit surface is neither Metal nor Unfertile.
    /// </summary>
    public void  Spawn (dynamic Prefab,dynamic other){
        this.Unfertile  = false  ;
        // The FireBeam is looked for first on the hit collider's own object, then on the object of
        // the first MonoBehaviour found in its hierarchy. If neither has one, the surface counts
        // as non-metal.
        if (other .collider .gameObject .GetComponent ( "FireBeam" ) != null ){
            this.Metal  = other .collider .gameObject .GetComponent ( "FireBeam" ).Metal  ;
            // A nonzero FadeOut on the hit FireBeam is treated like metal, so nothing is spawned
            // on it.
            if (other .collider .gameObject .GetComponent ( "FireBeam" ).FadeOut  != 0 ){
                this.Metal  = true  ;
			}
            // Every LeGraph child is checked, so one unfertile texture anywhere blocks spawning.
            foreach (var child in other .collider .gameObject .GetComponent ( "FireBeam" ).LeGraph .transform ){
                if (child .gameObject .renderer .material .mainTexture  == this.UnfertileTexture4 ){
                    this.Unfertile  = true  ;
                }
                else if (child .gameObject .renderer .material .mainTexture  == this.UnfertileTexture3 ){
                    this.Unfertile  = true  ;
                }
                else if (child .gameObject .renderer .material .mainTexture  == this.UnfertileTexture2 ){
                    this.Unfertile  = true  ;
                }
                else if (child .gameObject .renderer .material .mainTexture  == this.UnfertileTexture1 ){
                    this.Unfertile  = true  ;
                }
            }
        }
        else if (other .collider .gameObject .GetComponentInChildren ( typeof( MonoBehaviour ) ).gameObject .GetComponent ( "FireBeam" ) != null ){
            this.Metal  = other .collider .gameObject .GetComponentInChildren ( typeof( MonoBehaviour ) ).gameObject .GetComponent ( "FireBeam" ).Metal  ;
            foreach (var child in other .collider .gameObject .GetComponentInChildren ( typeof( MonoBehaviour ) ).gameObject .GetComponent ( "FireBeam" ).LeGraph .transform ){
                if (child .gameObject .renderer .material .mainTexture  == this.UnfertileTexture4 ){
                    this.Unfertile  = true  ;
                }
                else if (child .gameObject .renderer .material .mainTexture  == this.UnfertileTexture3 ){
                    this.Unfertile  = true  ;
                }
                else if (child .gameObject .renderer .material .mainTexture  == this.UnfertileTexture2 ){
                    this.Unfertile  = true  ;
                }
                else if (child .gameObject .renderer .material .mainTexture  == this.UnfertileTexture1 ){
                    this.Unfertile  = true  ;
                }
            }
        }
        else {
            // A surface without a FireBeam is not metal, and Unfertile stays false, so spawning
            // continues.
            this.Metal  = false  ;
        }
        
        // From here on the projectile is hidden and moved to layer 2 (Unity's built-in Ignore
        // Raycast layer), which makes FixedUpdate freeze it on the next step.
        if (!this.Metal ){
            if (!this.Unfertile ){
                this.Graph .renderer .enabled  = false  ;
                this.gameObject .layer  = 2  ;
                
                // A FireBeam surface is measured along its local y axis, with 0.5 removed before
                // rounding, and its anchor is raised 0.25 along that axis. Other surfaces use
                // local x and their own position. Example: size.y 1 at lossyScale.y 4.5 gives
                // RoundToInt(4) = 4, so Limite is the up axis times 2.
                if (other .gameObject .GetComponent ( "FireBeam" ) != null ){
                    // TransformDirection ignores scale, so the axis stays unit length. If the
                    // rounded length is 0, Limite falls back to that unit axis.
                    if (Mathf .RoundToInt ((other .collider .size .y  * other .transform .lossyScale .y  - 0.5f)) != 0 ){
                        this.Limite  = other .transform .TransformDirection (0, 1, 0) * Mathf .RoundToInt ((other .collider .size .y  * other .transform .lossyScale .y  - 0.5f)) / 2    ;
                    }
                    else {
                        this.Limite  = other .transform .TransformDirection (0, 1, 0)    ;
                    }
                    this.Decalage  = other .transform .position  + 0.25f * other .transform .TransformDirection (0, 1, 0)    ;
                }
                else {
                    // Example: size.x 1 at lossyScale.x 3 gives Limite = right axis * 1.5, a
                    // surface three units long.
                    if (Mathf .RoundToInt ((other .collider .size .x  * other .transform .lossyScale .x  )) != 0 ){
                        this.Limite  = (other .transform .TransformDirection (1, 0, 0) * Mathf .RoundToInt ((other .collider .size .x  * other .transform .lossyScale .x    )) / 2)    ;
                    }
                    else {
                        this.Limite  = other .transform .TransformDirection (1, 0, 0)    ;
                    }
                    this.Decalage  = other .transform .position     ;
                }
                
                
                // Signed offset from the projectile to the anchor, measured along the surface axis
                // only.
                this.SpawnPos  = Vector3.Project (this.Decalage  - this.transform .position  ,this.Limite  )    ;
                
                // A zero projection is nudged 0.01 along Limite so the Normalize calls below have
                // a direction.
                if (this.SpawnPos  == Vector3.zero ){
                    this.SpawnPos  = Vector3.Normalize (this.Limite ) * 0.01f   ;
                }
                // True when the full surface length (twice Limite) is an even number. Example:
                // Limite magnitude 2 gives 4 % 2 = 0. Even surfaces get a half-unit shift here,
                // which is taken back after rounding so the piece lands between integer marks.
                if (((this.Limite  * 2) .magnitude  % 2 <= 0.0001f)){
                    if (this.SpawnPos .magnitude  % 1 < 0.5f){
                        this.SpawnPos  -= Vector3.Normalize (this.SpawnPos  ) / 2   ;
                        MemPos  = -Vector3.Normalize (this.SpawnPos ) / 2     ;
                        
                    }
                    else if (this.SpawnPos .magnitude  % 1 > 0.5f){
                        this.SpawnPos  += Vector3.Normalize (this.SpawnPos  ) / 2  ;
                        MemPos  = Vector3.Normalize (this.SpawnPos ) / 2    ;
                    }
                }
                
                // Rescales SpawnPos to its rounded whole-unit length. Trace for length 3 (Limite
                // 1.5): offset 1.3 becomes 1. Trace for length 4 (Limite 2): 1.3 minus 0.5 is 0.8,
                // which rounds to 1, and 1 plus the stored 0.5 gives 1.5.
                if (Mathf .RoundToInt (this.SpawnPos .magnitude ) != 0 ){
                    this.SpawnPos  /= (this.SpawnPos .magnitude  / Mathf .RoundToInt (this.SpawnPos .magnitude ))  ;
                }
                else if (((this.Limite  * 2) .magnitude  % 2 <= 0.0001f)){
                    this.SpawnPos  = -Vector3.Normalize (this.SpawnPos )    ;
                }
                else {
                    this.SpawnPos  = Vector3.zero ;
                }
                
                // Clamps near the ends: if the snapped offset plus 0.25 reaches the half-length,
                // it is set to half a unit inside the end. Example: Limite 1.5 with an offset
                // rounded to 2 gives 2.25 ≥ 1.5, so the offset becomes 1.0.
                if (this.SpawnPos .magnitude  + 0.25f >= this.Limite .magnitude  ){
                    this.SpawnPos  = Vector3.Normalize (this.SpawnPos ) * this.Limite .magnitude  -Vector3.Normalize (this.SpawnPos )/2       ;
                }
                else if (((this.Limite  * 2) .magnitude  % 2 <= 0.0001f)){
                    this.SpawnPos  -= MemPos    ;
                }
                
                // SpawnPos points from the projectile toward the anchor, so subtracting it from
                // the anchor gives the snapped point on the surface axis on the projectile's side.
                this.SpawnPos  = this.Decalage  - this.SpawnPos    ;
                
                // The thumb feedback is placed and turned to the surface axis even if the raycast
                // below blocks the spawn.
                this.Feedback  = UnityEngine.Object .Instantiate (this.FeedbackPouce , this.SpawnPos  + this.DecalageFeedback , Quaternion.identity ) as GameObject  ;
                // 57.295776 converts radians to degrees. Example: Limite (0,2,0) gives atan2(0,-2)
                // + π/2 = 1.5π, which is 270°.
                float angle = 57.295776f * (Mathf.Atan2(this.Limite.x, - this.Limite.y) + (Mathf.PI/2));
                Vector3 FeedbackAngles  = this.Feedback.transform.eulerAngles ;
                FeedbackAngles.z = angle;
                this.Feedback.transform.eulerAngles  = FeedbackAngles ;
                
                RaycastHit test  ;
                
                // The raycast starts 0.1 behind the spawn point and probes 0.2 along
                // VecteurNormal, against layer 8 only (mask 1 << 8). Any layer 8 collider there
                // cancels the spawn.
                if (other.gameObject .GetComponent ( "FireBeam" ) != null ){
                    this.VecteurNormal  = Vector3.Project (this.transform .position  - other.transform.position , other.transform.TransformDirection (1, 0, 0))    ;
                    if(!Physics.Raycast((this.SpawnPos-(Vector3.Normalize(this.VecteurNormal)*0.1f)), this.VecteurNormal, out test, 0.2f, 1<<8)){
        				//+0.1 pour être sur d'être du bon côté
                        this.Poutre  = (GameObject ) UnityEngine.Object.Instantiate (Prefab , this.SpawnPos , Prefab.transform.rotation ) ;
                    }
                }
                else {
                    this.VecteurNormal  = Vector3.Project (this.transform .position  - other.transform.position , other.transform.TransformDirection (0, 1, 0))    ;
                    if(!Physics.Raycast((this.SpawnPos-(Vector3.Normalize(this.VecteurNormal)*0.1f)), this.VecteurNormal, out test, 0.2f, 1<<8)){
                        this.Poutre  = (GameObject ) UnityEngine.Object.Instantiate (Prefab , this.SpawnPos , Prefab.transform.rotation ) ;
                    }
                }
                
                if (this.Poutre  != null ){
                    // The last child of the spawned piece that carries a FireBeam becomes
                    // ModeUpdate. This arms the completion check in FixedUpdate and suspends its
                    // self-destruction checks.
                    foreach (Transform child in this.Poutre .transform ){
                        if (child .gameObject .GetComponent ( "FireBeam" ) ){
                            this.ModeUpdate  = child .gameObject  ;
                        }
                    }
                    // Reads ModeUpdate directly, so the spawned prefab is expected to have a
                    // FireBeam child.
                    this.RandomAudio(this.SoundTQPPousse, this.ModeUpdate.GetComponent ( "FireBeam" ).AudioSourceTQP);
                    // When the hit collider is a FireBeam, the new piece is linked into its
                    // hierarchy: the hit FireBeam gets HaveChild and the piece in its ChildArray,
                    // and the new FireBeam's Parent is set to the hit object.
                    if (other.collider.gameObject.GetComponent ( "FireBeam" ) != null ){
                        if (other.collider.gameObject.GetComponent ( "FireBeam" ).HaveChild == false ){
                            other.collider.gameObject.GetComponent ( "FireBeam" ).HaveChild  = true  ;
                        }
                        other.collider.gameObject.GetComponent ( "FireBeam" ).ChildArray .Push (this.Poutre   ) ;
                        this.ModeUpdate.gameObject.GetComponent ( "FireBeam" ).Parent  = other.gameObject  ;
                        // The new piece is placed 0.02 along z from the hit collider's parent so
                        // the two do not share a depth.
                        float temp  = (other.collider .gameObject .transform .parent .transform .position .z  + 0.02f)    ;
                        Vector3 PoutrePos  = this.Poutre .transform .position  ;
                        PoutrePos .z  = temp  ;
                        this.Poutre .transform .position  = PoutrePos  ;
                    }
                    
                    ((dynamic) Reference.Find ( "Perso" ).GetComponent ( "PlayerController" )).AddTQP(this.Poutre );
                    
                }
            }
        }
    }

    /// <summary>
    /// True only for the two moving-platform tags; every other tag, null included, gives false.
    /// </summary>
    public bool  TestPlateformeMobile (dynamic TargetTag){
        if (TargetTag  == "Plateforme Mobile Bois" || TargetTag  == "Plateforme Mobile Metal"   ){
            return true ;
        }
        
        return false ;
    }
    
    
    
	/// <summary>
	/// Leaving any contact drops platform parenting, so the projectile stops following a platform
	/// once it is no longer touching it.
	/// </summary>
	public void  OnCollisionExit (){
        if (this.transform .parent  != null ){
            this.transform .parent  = null  ;
        }
	}

	/// <summary>
	/// The sound plays first, then platform parenting is decided. After that the collision either
	/// deletes (Killing) or spawns (layer 13 projectile), and a layer 12 hit then hides the
	/// projectile. CollisonResolution brackets all of this.
	/// </summary>
	public void  OnCollisionEnter (Collision other){
        this.CollisonResolution  = true  ;
        this.CheckSurfaceAndPlaySound(this.RandomArrayHitBois, this.RandomArrayHitTerre, this.RandomArrayHitPlanche, this.RandomArrayHitMetal, this.AudioSourceHit, (object) other);
        // The hit collider's transform is at or below the projectile, which is treated as standing
        // on it; a hit from above unparents.
        if (other.collider .transform .position .y  <= this.transform .position .y ){
            
            // The projectile is parented only to moving-platform tags without a
            // PlatformCollisionHandler, skipping the object named "Collider ascenceur" and a
            // platform it already follows.
            if (this.TestPlateformeMobile (other.collider .gameObject .tag ) && other.collider .gameObject .GetComponent ( "PlatformCollisionHandler" ) == null  && this.transform .parent  != other.collider .transform  && other.gameObject .name  != "Collider ascenceur"){
                this.transform .parent  = other.collider .transform  ;
            }
        }
        else {
            if (this.transform .parent  != null ){
                this.transform .parent  = null  ;
            }
        }
        
        
        // Killing mode ignores the two named colliders "PlanPourCliquer" and "Curseur". The
        // projectile is hidden only when the deleted FireBeam is non-metal, but Delete and the
        // kill feedback happen for both.
        if (this.Killing  == true ){
            
            if (other.collider .gameObject .name  != "PlanPourCliquer" && other.collider .gameObject .name  != "Curseur"){
                
                if (other.collider .gameObject .GetComponent ( "FireBeam" ) ){
                    if (((dynamic) other.collider .gameObject .GetComponent ( "FireBeam" )).Metal  == false ){
                        this.Graph .renderer .enabled  = false  ;
                        this.gameObject .layer  = 2  ;
                    }
                    
                    ((dynamic) other.collider .gameObject .GetComponent ( "FireBeam" )).Delete (  ) ;
                    this.Feedback  = (GameObject ) UnityEngine.Object.Instantiate (this.FeedbackKill , this.transform .position  + this.DecalageFeedback , Quaternion.identity ) ;
                }
                // A PlatformCollisionHandler is handled only when ReportObjetAPoucer is a
                // different object; the FireBeam on that object is the one deleted.
                if (other.collider .gameObject .GetComponent ( "PlatformCollisionHandler" ) != null && ((dynamic) other.collider .gameObject .GetComponent ( "PlatformCollisionHandler" )).ReportObjetAPoucer != other.collider.gameObject){
                    if (((dynamic) other.collider .gameObject .GetComponent ( "PlatformCollisionHandler" )).ReportObjetAPoucer .GetComponent ( "FireBeam" ).Metal  == false ){
                        this.Graph .renderer .enabled  = false  ;
                        this.gameObject .layer  = 2  ;
                    }
                    
                    ((dynamic) other.collider .gameObject .GetComponent ( "PlatformCollisionHandler" )).ReportObjetAPoucer .GetComponent ( "FireBeam" ).Delete (  ) ;
                    this.Feedback  = (GameObject ) UnityEngine.Object.Instantiate (this.FeedbackKill , this.transform .position  + this.DecalageFeedback , Quaternion.identity ) ;
                }
            }
        }
        else{
            
            // Only a layer 13 projectile spawns. A FireBeam hit goes through TestSpawn's corner
            // tests instead of the direct orientation match.
            if (other.collider.gameObject .GetComponent ( "FireBeam" )  && this.gameObject .layer == 13   ){
                this.TestSpawn(other, false);
            }
            
            else if (other.collider.gameObject.layer == 12 && this.gameObject.layer == 13){
                // Layer 12 surfaces are matched by up vector. Rounding to one decimal absorbs
                // small tilts, and Unity's Vector3 == is approximate as well.
                this.OtherRelativeUP  = other.transform.up    ;
                
                // z is dropped so only the in-plane tilt counts. Example: a 30° tilt has up (-0.5,
                // 0.866), which rounds to (-0.5, 0.9).
                this.OtherRelativeUP  = new Vector3(Mathf.Round(this.OtherRelativeUP.x * 10)/10, Mathf.Round(this.OtherRelativeUP.y * 10)/10, 0)   ;
                
                if (this.OtherRelativeUP  == new Vector3(0, 1, 0)){
                    this.Spawn ( this.TQPVU, other)  ;
                }
                
                else if (this.OtherRelativeUP  == new Vector3(0, -1, 0)){
                    this.Spawn ( this.TQPVD, other)  ;
                }
                
                else if (this.OtherRelativeUP  == new Vector3(1, 0, 0)){
                    this.Spawn ( this.TQPHD, other)  ;
                }
                
                else if (this.OtherRelativeUP  == new Vector3(-1, 0, 0)){
                    this.Spawn ( this.TQPHG, other)  ;
                }
                
                //30°//
                
                else if (this.OtherRelativeUP  == new Vector3(-0.5f, 0.9f, 0)){
                    // Continuing that example, (-0.5, 0.9) picks TQP60DL. An up vector that
                    // matches none of the twelve cases spawns nothing, and the layer 12 rule below
                    // still hides the projectile.
                    this.Spawn ( this.TQP60DL, other)  ;
                }
                
                else if (this.OtherRelativeUP  == new Vector3(0.5f, 0.9f, 0)){
                    this.Spawn ( this.TQP60DR, other)  ;
                }
                else if (this.OtherRelativeUP  == new Vector3(-0.5f, -0.9f, 0)){
                    this.Spawn ( this.TQP60UL, other)  ;
                }
                else if (this.OtherRelativeUP  == new Vector3(0.5f, -0.9f, 0)){
                    this.Spawn ( this.TQP60UR, other)  ;
                }
                
                //60°//
                else if (this.OtherRelativeUP  == new Vector3(-0.9f, 0.5f, 0)){
                    this.Spawn ( this.TQP30DL, other)  ;
                }
                else if (this.OtherRelativeUP  == new Vector3(0.9f, 0.5f, 0)){
                    this.Spawn ( this.TQP30DR, other)  ;
                }
                else if (this.OtherRelativeUP  == new Vector3(-0.9f, -0.5f, 0)){
                    this.Spawn ( this.TQP30UL, other)  ;
                }
                else if (this.OtherRelativeUP  == new Vector3(0.9f, -0.5f, 0)){
                    this.Spawn ( this.TQP30UR, other)  ;
                }
                
            }
            
            else if (other.collider .gameObject .GetComponent ( "PlatformCollisionHandler" ) && this.gameObject .layer == 13  ){
                // The reported object is used only when it differs from the hit collider's object
                // and its FireBeam is not metal; it is then passed to TestSpawn in place of the
                // collision.
                if (((dynamic) other.collider .gameObject .GetComponent ( "PlatformCollisionHandler" )).ReportObjetAPoucer != other.collider.gameObject  && ((dynamic) other.collider .gameObject .GetComponent ( "PlatformCollisionHandler" )).ReportObjetAPoucer .GetComponent ( "FireBeam" ).Metal  == false ){
                    
                    this.TestSpawn(((dynamic) other.collider .gameObject .GetComponent ( "PlatformCollisionHandler" )).ReportObjetAPoucer, true);
                }
                
            }
        }
        
        
        // Any layer 12 hit hides the projectile when not Killing, whether or not a piece was
        // spawned. If nothing was, FixedUpdate destroys it on the next step.
        if (other.collider .gameObject .layer  == 12 && this.Killing  == false ){
            this.Graph .renderer .enabled  = false  ;
            this.gameObject .layer  = 2  ;
        }
        
        // Cleared on the way out so the off-screen checks resume on the next FixedUpdate.
        this.CollisonResolution  = false ;
    }

    /// <summary>
    /// other must have a collider carrying a PlatformCollisionHandler. The handler recomputes its
    /// corners relative to this projectile, and the corner layout decides which TQP prefab Spawn
    /// gets.
    /// </summary>
    public void  TestSpawn (dynamic other,dynamic ExeptionTQP){
        
        // The refresh has to happen before the corner array is read, because the corners are
        // computed against this projectile.
        other .collider .gameObject .GetComponent ( "PlatformCollisionHandler" ).UpdateCornerPosition (this.gameObject );
        this.CornerArrayProxy  = other .collider .gameObject .GetComponent ( "PlatformCollisionHandler" ).PosCornerArray   ;
        
        // Bridage 2 décimales
        Vector3 Corner3  = (Vector3) this.CornerArrayProxy [3 ]   ;
        // Corner heights are floored to two decimals so near-level corners compare equal. Example:
        // 1.2345 and 1.2399 both become 1.23; flooring means 1.2299 becomes 1.22.
        Corner3 .y  = (Mathf .Floor ((Corner3 .y  * 100) ) / 100)    ;
        this.CornerArrayProxy [3 ]  = Corner3   ;
        Vector3 Corner2  = (Vector3) this.CornerArrayProxy [2 ]   ;
        Corner2 .y  = (Mathf .Floor ((Corner2 .y  * 100) ) / 100)    ;
        this.CornerArrayProxy [2 ]  = Corner2   ;
        Vector3 Corner1  = (Vector3) this.CornerArrayProxy [1 ]   ;
        Corner1 .y  = (Mathf .Floor ((Corner1 .y  * 100) ) / 100)    ;
        this.CornerArrayProxy [1 ]  = Corner1   ;
        Vector3 Corner0  = (Vector3) this.CornerArrayProxy [0 ]   ;
        Corner0 .y  = (Mathf .Floor ((Corner0 .y  * 100) ) / 100)    ;
        this.CornerArrayProxy [0 ]  = Corner0   ;
        
        ExeptionTQP  = true  ;
        // Equal heights for corners 3 and 2 select the axis-aligned cases; otherwise the sloped
        // 30/60° cases below run.
        if (Corner3 .y  == Corner2 .y  ){
            
            // The projectile is left of both corners. A shape narrower (x span of corners 3 and 2)
            // than it is tall (y span of corners 3 and 1) gets a side piece, TQPHG; otherwise it
            // gets TQPVU or TQPVD depending on whether the projectile is above or below the
            // object's centre.
            if (this.transform .position .x  < Corner3 .x  && this.transform .position .x  < Corner2 .x   ){
                if (Mathf .Abs (Corner3 .x  - Corner2 .x ) < Mathf .Abs (Corner3 .y  - Corner1 .y )){
                    this.Spawn (this.TQPHG, other)   ;
                    
                }
                else if (other.collider .gameObject .GetComponent ( "FireBeam" ) != null || ExeptionTQP == true ){
                    if (this.transform .position .y  > other.transform .position .y  ){
                        this.Spawn (this.TQPVU, other)   ;
                    }
                    else{
                        this.Spawn (this.TQPVD, other)   ;
                    }
                }
                
            }//COLLISION GAUCHE                   
            
            else if (this.transform .position .x  > Corner3 .x  && this.transform .position .x  > Corner2 .x   ){
                // Mirror of the left case: a narrow shape gets TQPHD, otherwise the vertical piece
                // is chosen by height.
                if (Mathf .Abs (Corner3 .x  - Corner2 .x ) < Mathf .Abs (Corner3 .y  - Corner1 .y )){
                    this.Spawn (this.TQPHD, other)   ;
                }
                else if (other.collider .gameObject .GetComponent ( "FireBeam" ) != null || ExeptionTQP == true ){
                    
                    if (this.transform .position .y  > other.transform .position .y  ){
                        this.Spawn (this.TQPVU, other)   ;
                    }
                    else{
                        this.Spawn (this.TQPVD, other)   ;
                    }
                }
            }//COLLISION DROITE
            else if (Mathf .Abs (Corner3 .x  - Corner2 .x ) > Mathf .Abs (Corner3 .y  - Corner1 .y )){
                
                // The projectile is between the corners on a wide shape, so only above or below
                // matters.
                if (this.transform .position .y  > other.transform .position .y  ){
                    this.Spawn (this.TQPVU, other)   ;
                }
                else{
                    this.Spawn (this.TQPVD, other)   ;
                }
            }
            else if (other.collider .gameObject .GetComponent ( "FireBeam" ) != null || ExeptionTQP == true ){
                // The projectile is between the corners on a shape at least as tall as it is wide,
                // so left or right of the centre chooses TQPHG or TQPHD.
                if (this.transform .position .x  > other.transform .position .x  ){
                    this.Spawn (this.TQPHD, other)   ;
                }
                else {
                    this.Spawn (this.TQPHG, other)   ;
                }
            }
        }
        
        //PARTIE 30-60°
        else {
            // The slope is taken from corners 3 and 1.
            this.FirstCorner  = Corner3   ;
            this.SecondCorner  = Corner1   ;
            // The test is true when |dx| ≥ 0.001 on either side, which avoids dividing by a
            // near-zero x span.
            if (this.FirstCorner.x - this.SecondCorner.x >= 0.001f || ! (this.FirstCorner.x - this.SecondCorner.x > -0.001f)){
                this.CoefDir  = (this.FirstCorner.y - this.SecondCorner.y) / (this.FirstCorner.x - this.SecondCorner.x)   ;
            }
            else{
                this.CoefDir  = 0  ;
            }
            
            if ((this.transform .position .x  < this.FirstCorner.x && this.transform .position .x  > this.SecondCorner.x) || (this.transform .position .x  > this.FirstCorner.x && this.transform .position .x  < this.SecondCorner.x) || ExeptionTQP == true){
                
                //30°
                if(CoefDir < 1 && CoefDir > -1 && CoefDir != 0){
                    
                    // |CoefDir| < 1 is a shallow slope served by the TQP60 prefabs. The line with
                    // slope CoefDir through the object's centre is evaluated at the projectile's
                    // x. Example: CoefDir -0.58, centre (0,0), projectile (1, 0.5): the line gives
                    // -0.58, which is below 0.5, so TQP60DR. A projectile exactly on the line gets
                    // nothing.
                    if(CoefDir < 0) {
                        if(other.collider.gameObject.transform.position.y -(CoefDir * other.collider.gameObject.transform.position.x) + CoefDir * transform.position.x > this.transform.position.y){
                            this.Spawn (this.TQP60UL, other) ;
                        } else if (other.collider.gameObject.transform.position.y -(CoefDir * other.collider.gameObject.transform.position.x) + CoefDir * transform.position.x < this.transform.position.y){
                            this.Spawn (this.TQP60DR, other) ;
                        }
                    }   
                    
                    else if(CoefDir > 0 ){
                        if(other.collider.gameObject.transform.position.y -(CoefDir * other.collider.gameObject.transform.position.x) + CoefDir * transform.position.x > this.transform.position.y){
                            this.Spawn (this.TQP60UR, other) ;
                        } else if (other.collider.gameObject.transform.position.y -(CoefDir * other.collider.gameObject.transform.position.x) + CoefDir * transform.position.x < this.transform.position.y){
                            this.Spawn (this.TQP60DL, other) ;
                        }
                    }
                    
                    //60°
                    
                }else if (CoefDir >1 || CoefDir < -1){
                    
                    // |CoefDir| > 1 is a steep slope served by the TQP30 prefabs, with the same
                    // above/below test. Slopes of exactly 1 or -1 match neither branch and spawn
                    // nothing.
                    if(CoefDir < 0){
                        if(other.collider.gameObject.transform.position.y -(CoefDir * other.collider.gameObject.transform.position.x) + CoefDir * transform.position.x > this.transform.position.y){
                            this.Spawn (this.TQP30UL, other) ;
                        }   else if (other.collider.gameObject.transform.position.y -(CoefDir * other.collider.gameObject.transform.position.x) + CoefDir * transform.position.x < this.transform.position.y){
                            this.Spawn (this.TQP30DR, other) ;
                        }
                        
                    }
                    
                    else if(CoefDir > 0 ){
                        if(other.collider.gameObject.transform.position.y -(CoefDir * other.collider.gameObject.transform.position.x) + CoefDir * transform.position.x > this.transform.position.y){
                            this.Spawn (this.TQP30UR, other) ;
                        }
                        else if (other.collider.gameObject.transform.position.y -(CoefDir * other.collider.gameObject.transform.position.x) + CoefDir * transform.position.x < this.transform.position.y){
                            this.Spawn (this.TQP30DL, other) ;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// other is a Collision; only the tag of its collider's object is read. Bois is the default
    /// pool, so unlisted tags still play a wood sound.
    /// </summary>
    public void  CheckSurfaceAndPlaySound (AudioClip[] AudioArrayBois,AudioClip[] AudioArrayTerre,AudioClip[] AudioArrayPlanche,AudioClip[] AudioArrayMetal,AudioSource TargetAudioSource,dynamic other){
        
        AudioClip[] TargetArray  = null  ;
        
        string TargetTag  = other.collider .gameObject .tag    ;
        
        TargetArray  = AudioArrayBois    ;
        if (TargetTag  == "Sol Bois" ){
            TargetArray  = AudioArrayBois    ;
        }
        else if (TargetTag  == "Sol Terre" ){
            TargetArray  = AudioArrayTerre    ;
        }
        else if (TargetTag  == "Sol Planche" ){
            TargetArray  = AudioArrayPlanche    ;
        }
        else if (TargetTag  == "Sol Metal" ){
            TargetArray  = AudioArrayMetal    ;
        }
        
        
        else if (TargetTag  == "Pente30 Terre" ){
            TargetArray  = AudioArrayTerre    ;
        }
        else if (TargetTag  == "Pente30 Metal" ){
            TargetArray  = AudioArrayMetal    ;
        }
        else if (TargetTag  == "Pente30 Bois" ){
            TargetArray  = AudioArrayBois    ;
        }
        else if (TargetTag  == "Pente30 Planche" ){
            TargetArray  = AudioArrayPlanche    ;
        }
        
        else if (TargetTag  == "GiroPlateforme Bois" ){
            TargetArray  = AudioArrayBois    ;
        }
        else if (TargetTag  == "GiroPlateforme Metal" ){
            TargetArray  = AudioArrayMetal    ;
        }
        
        else if (TargetTag  == "Plateforme Mobile Bois" ){
            TargetArray  = AudioArrayBois    ;
        }
        else if (TargetTag  == "Plateforme Mobile Metal" ){
            TargetArray  = AudioArrayMetal    ;
        }
        
        else if (TargetTag  == "Pente60 Bois" ){
            TargetArray  = AudioArrayBois    ;
        }
        else if (TargetTag  == "Pente60 Terre" ){
            TargetArray  = AudioArrayTerre    ;
        }
        else if (TargetTag  == "Pente60 Metal" ){
            TargetArray  = AudioArrayMetal    ;
        }
        else if (TargetTag  == "Pente60 Planche" ){
            TargetArray  = AudioArrayPlanche    ;
        }
        
        this.RandomAudio (TargetArray , TargetAudioSource)  ;
    }

    /// <summary>
    /// Index = round(Random.value * (Length - 1)). Example with 3 clips: values under 0.25 give 0,
    /// 0.25 to 0.75 give 1, and above 0.75 give 2, so the middle clip comes up about twice as often
    /// as each end.
    /// </summary>
    public void  RandomAudio (AudioClip[] AudioArray,AudioSource TargetAudioSource){
        this.PlayAudio (Mathf.RoundToInt(UnityEngine.Random.value * (AudioArray.Length - 1)), AudioArray, TargetAudioSource) ;
    }

    /// <summary>
    /// The clip is skipped while the source is already playing, so rapid repeated hits do not stack
    /// sounds on one source.
    /// </summary>
    public void  PlayAudio (int IndexAudio,AudioClip[] TargetArray,AudioSource TargetAudioSource){
        if (!TargetAudioSource.isPlaying){
            TargetAudioSource.PlayOneShot (TargetArray [(IndexAudio ) ]) ;
        }
    }

    /// <summary>
    /// Single-clip overload with the same rule of not playing over a running sound.
    /// </summary>
    public void  PlayAudio (AudioClip TargetAudioClip,AudioSource TargetAudioSource){
        if (!TargetAudioSource.isPlaying){
            TargetAudioSource.PlayOneShot (TargetAudioClip as AudioClip) ;
        }
    }

    /// <summary>
    /// Setup runs in Awake so Graph and LastPosition are ready before the first FixedUpdate.
    /// </summary>
    public void  Awake (){
        this.Main();
    }

    public void  Main (){
        // Without an assigned Graph, the projectile's own renderer decides visibility, so a
        // renderer on this object is required.
        if (this.Graph  ==  null  ){
            this.Graph  = this.gameObject  ;
        }
        // Caches the transforms of the objects Reference.Find returns for "CAMERA" and
        // "CamA(move)".
        this.PointeurSurCamera  = Reference.Find ( "CAMERA" ).transform    ;
        this.PointeurSurCamA  = Reference.Find ( "CamA(move)" ).transform    ;
        this.LastPosition  = this.transform .position     ;
    }
}
