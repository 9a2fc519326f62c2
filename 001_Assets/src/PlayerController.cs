/*
 * Drives a platformer character built on a Rigidbody and a CapsuleCollider. Each FixedUpdate
 * merges keyboard and joypad input and casts short rays around the capsule to fill contact and
 * slope flags. It then runs, in this order, animation and sound, crush and fall deaths, the burn
 * timer, firing, the aim cursors and movement. Horizontal motion lives in Acceleration, which
 * ramps toward a speed cap and is written into the x velocity; crouching and airborne states
 * resize the capsule and offset the model. Up to three fired objects sit in ArrayTQP, with the
 * player's own GameObject marking empty slots. Main runs from Awake and builds the arrays first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Set from the three downward ground rays on each movement step and cleared when a jump
	/// starts. Fall-death timing, the acceleration rules, jumping and animation all branch on it.
	/// </summary>
	public bool Grounded;
	private bool ClifHanged;
	public Transform activePlatform;
	public GameObject FakeParent;
	public float JumpValue;
	/// <summary>
	/// Facing used by AnimeFire to mirror the throw angle. GestionAnime3D sets it from
	/// HorizontalCombo while the character is controllable, and it decides which way the model
	/// turns.
	/// </summary>
	private Vector3 LastDirection = Vector3.right;
	private Vector3 GrabDirection = Vector3.zero;
	private float VitesseMax;
	private float Acceleration;
	private float AccelerationMax;
	public Vector3 Ejection = Vector3.zero;
	private bool ObstacleX;
	private float DemiColliderX;
	private float DemiColliderY;
	private float DemiColliderD;
	private float DemiColliderG;
	private float VitesseHorizontale;
	private bool Holdgrab;
	public object TagetGrab;
	public float CoefDirDiagonal;
	public float OrdoneDiagonal;
	public float LimiteDiagonal;
	public GameObject ModelPerso;
	public GameObject PrefabDeath;
	public Texture Texture1;
	public Texture Texture2;
	public bool Dead;
	/// <summary>
	/// Set to 1 when a joypad shot fires and back to 0 when that button is released, so holding the
	/// button fires once. HoldTQP2 does the same for the second button.
	/// </summary>
	private int HoldTQP = 0;
	private int HoldTQP2 = 0;
	private GameObject clone;
	public GameObject Bullet;
	public GameObject BadBullet;
	private bool JumpFixe;
	private bool HoldJump;
	private bool Jump;
	private bool Pente60;
	private bool Pente30;
	private bool HighSpeed;
	private float Glissade;
	/// <summary>
	/// Shot cooldowns, counted up by one per TQP call and capped at 50. A shot needs exactly 50 and
	/// resets its timer to 0, so the mouse and joypad paths share a 50-step gap per projectile
	/// type.
	/// </summary>
	private int TimerTQP;
	private int TimerTQP2;
	/// <summary>
	/// Three slots of tracked projectiles, oldest first. The player's own GameObject fills empty
	/// slots, and UpdateChildCount keeps the filled ones packed at the front.
	/// </summary>
	private GameObject[] ArrayTQP;
	/// <summary>
	/// Number of filled ArrayTQP slots, from 0 to the array length. AddTQP writes at this index and
	/// UpdateChildCount lowers it.
	/// </summary>
	private int IndexTQP;
	private Vector3 WindPower = Vector3.zero;
	private float DistanceGroundCast = 0.25f;
	private float DemisColliderGroundCast = 0.675f;
	private float AjustementModel;
	/// <summary>
	/// Any nonzero value makes DeathTimerFeu climb by one per fixed step in FixedUpdate.
	/// </summary>
	public int EnFeu;
	private Transform MyTransform;
	private Rigidbody MyRigidBody;
	/// <summary>
	/// Burn level from 0 to 100. It darkens the mesh colour linearly and kills the character on
	/// reaching exactly 100; because it moves in whole steps of 1, the float equality test stays
	/// exact.
	/// </summary>
	private float DeathTimerFeu;
	private bool Controlable = true;
	public GameObject TargetMesh;
	/// <summary>
	/// Environment mask for the movement rays. It starts at layer 8, and Main adds layers 20, 21
	/// and 22. Adding bits works like OR here because each bit is distinct and Main runs once from
	/// Awake.
	/// </summary>
	private int layerMask = 1 << 8;
	/// <summary>
	/// Steps to wait after leaving fire before the burn level starts to drop; it is refilled to 50
	/// on every burning step.
	/// </summary>
	private int Cooldown;
	public GameObject EmitterFumeePerso;
	public GameObject EmitterFumeeGlissade;
	public GameObject EmitterJump;
	public GameObject EmitterLand;
	public ParticleEmitter EmitterCollectible01;
	public ParticleEmitter EmitterCollectible02;
	public Light LightCollectible;
	public ParticleEmitter RareEmitterCollectible01;
	public ParticleEmitter RareEmitterCollectible02;
	public Light RareLightCollectible;
	/// <summary>
	/// Cursor scales at 1.5 times their scene size, taken as the size at the reference camera depth
	/// stored in PosZero.
	/// </summary>
	private Vector3 ScaleZero;
	private Vector3 ScaleZeroJ;
	private Vector3 PosZero;
	public bool Cutscenne;
	private Transform child;
	private Transform child2;
	/// <summary>
	/// Set by the end-menu cutscene event so that OnCutsceneStop leaves control disabled.
	/// </summary>
	private bool KeepControlableState;
	public Texture[] AnimeTextureLV1;
	public Texture TextureOriginale;
	private bool JumpKeyboard;
	private bool JumpJoypad;
	private bool GraineVerteKeyboard;
	private bool GraineVerteJoypad;
	private bool GraineRougeKeyboard;
	private bool GraineRougeJoypad;
	private bool StartJoypad;
	private float HorizontalKeyboard;
	private float VerticalKeyboard;
	private float HorizontalJoypad;
	private float VerticalJoypad;
	private float ViseurHorizontalJoypad;
	private float ViseurVerticalJoypad;
	private float HorizontalCombo;
	private float VerticalCombo;
	private GameObject PointeurSurGestion;
	/// <summary>
	/// Raw button states. InputManager writes indices 0, 1, 3 and 5 (jump keys, joypad jump and the
	/// two joypad fire buttons); the other indices keep false. The array is reallocated empty on
	/// every step without control.
	/// </summary>
	private bool[] BooleanArray = new bool[7];
	/// <summary>
	/// Axis values. Indices 0 and 1 are keyboard horizontal and vertical as -1, 0 or 1. Indices 2
	/// and 3 are the movement stick past a 0.5 dead zone. Indices 4 and 5 are the aim stick with no
	/// dead zone.
	/// </summary>
	private float[] FloatArray = new float[6];
	/// <summary>
	/// Indices as InputManager reads them: 0 and 7 jump, so W both jumps and counts as keyboard up;
	/// 1 is joypad jump; 2 and 3 are the joypad fire buttons; 4 and 5 are left and right; 6 and 7
	/// are down and up.
	/// </summary>
	private KeyCode[] ArrayInputName = new KeyCode[]{KeyCode.Space, KeyCode.JoystickButton0, KeyCode.JoystickButton5, KeyCode.JoystickButton4, KeyCode.A, KeyCode.D, KeyCode.S, KeyCode.W};
	/// <summary>
	/// InputManager reads only the first four names: movement stick X and Y, then aim stick X and
	/// Y.
	/// </summary>
	private string[] ArrayAxisName = new string[]{"Axe 1", "Axe 2", "Axe 4", "Axe 5", "Axe 1", "Axe 2"};
	/// <summary>
	/// Fixed steps spent airborne while moving downward. Landing after 100 or more kills, and at
	/// 100 the falling clip switches to Chute Mortelle.
	/// </summary>
	private int TimerFalling;
	/// <summary>
	/// For each ArrayTQP slot, the main mesh and the tip mesh whose textures get swapped, or the
	/// player itself for an empty slot.
	/// </summary>
	private GameObject[] TargetTexture;
	private GameObject[] TargetTextureExtr;
	/// <summary>
	/// Target texture index for each slot (0, 4 or 8), chosen by TextureTQP. IndexTexture holds the
	/// current fractional index, which moves toward the target by 0.1 per step.
	/// </summary>
	private int[] TargetTextureIndex;
	private float[] IndexTexture = new float[3];
	public Texture[] ArrayTextureMain;
	public Texture[] ArrayTextureExtr;
	public Texture[] ArrayTextureMousse;
	/// <summary>
	/// Latch that makes TextureTQP run its parent-inheritance checks once per change in the number
	/// of filled slots: 0 with one slot, 1 with two, 2 with three. UpdateTargetTexture resets it to
	/// 0 when a slot's mesh changes.
	/// </summary>
	public int GetChildDone;
	private int TimerCrouch;
	/// <summary>
	/// Fixed steps since leaving the ground. Over 40, landing plays LandSound; over 1, the shorter
	/// airborne capsule is used.
	/// </summary>
	private int TimerCollisionJump;
	private GameObject FeedbackJump;
	/// <summary>
	/// Counts the steps for which a mid-air press keeps Jump armed; see the jump arming in
	/// GestionDeplacements.
	/// </summary>
	private int TimerAntiSaut;
	private int TimerSautPanique;
	private bool GiroPlateforme;
	/// <summary>
	/// Upward force applied on Pente30 ground while idle. It rises by 0.5 per idle grounded step up
	/// to 15 and drops to 0 with input or in the air.
	/// </summary>
	private float AntiSweepPower;
	/// <summary>
	/// Set once a released jump has been damped to zero vertical speed; while it is set, the
	/// release damping is skipped.
	/// </summary>
	private bool CancelJump;
	private object TargetTQP;
	private GameObject TargetDelet;
	private RaycastHit[] hits;
	private RaycastHit hit;
	private bool GET;
	private int HitsLegth;
	private float HoldTQPMouse;
	private float HoldTQPMouse2;
	private Vector3 DistanceMem;
	private Vector3 LastMousePosition;
	private GameObject TargetRaycast;
	public GameObject TargetCurseur;
	public GameObject TargetCurseurJ;
	private GameObject TaregtCam;
	private object DeltaMousePos;
	private bool StopClic1;
	private bool StopClic0;
	/// <summary>
	/// Grows by 1.5 per falling step up to 50 and drives the landing crouch in GestionAnime3D. At 8
	/// or more it also lets a released jump key re-arm on steep ground.
	/// </summary>
	private float TimerAnime;
	/// <summary>
	/// Crouched state: capsule height 0.5, body lowered by 0.5 and model raised by 0.45 so it stays
	/// on the floor.
	/// </summary>
	private bool Acroupis;
	public GameObject PointeurSurPlanAnime;
	/// <summary>
	/// Hit flags rebuilt by Raycasting every step. On the left, 0 is near the top, 12 half way
	/// above centre, 2 at centre, 13 half way below and 1 at the bottom for Pente60 objects only.
	/// The right side uses 3, 14, 5, 15 and 4 the same way. Slots 6, 7 and 8 point up, and 9, 10
	/// and 11 point down and decide Grounded.
	/// </summary>
	public bool[] ThereIsSomethingHere = new bool[16];
	/// <summary>
	/// Object hit by the matching ThereIsSomethingHere ray. Raycasting does not clear it, so an
	/// entry keeps its last hit, or the player from Main, when its flag is false.
	/// </summary>
	private GameObject[] TheThing;
	/// <summary>
	/// Reach of the side and upward rays beyond the capsule surface.
	/// </summary>
	private float DistanceRayCast = 0.1f;
	private Vector3 DirMem;
	private bool Plat;
	/// <summary>
	/// Objects under the left edge, centre and right edge (indices 0, 1 and 2). Their tags set the
	/// slope and platform flags, and an entry holds the player itself when nothing is hit.
	/// </summary>
	private GameObject[] PenteCollision;
	private string WhereIsPerso = string.Empty;
	private bool[] NormalArray = new bool[4];
	private float DistanceDeathCast = 0.8f;
	/// <summary>
	/// Crush mask. It starts at layer 8 and Main adds 21 and 22, so unlike layerMask it leaves out
	/// layer 20.
	/// </summary>
	private int layerMaskDeath = 1 << 8;
	private int IndexSourcePas;
	private int PreviousFrame;
	private int DeltaFrame;
	private int CurrentFrame;
	private int NextFrame;
	private float BruitDePasDone;
	private AudioClip[] CurrentSoundArray;
	private int TimerGlissade;
	private bool GlissadeDone;
	private int RandomTimerGlissade;
	public GameObject TagetRetournement;
	public GameObject TagetAnimation3D;
	/// <summary>
	/// Turn progress of the model in degrees, 0 facing right and 180 facing left, moved by 20 per
	/// step.
	/// </summary>
	private float RotationValue;
	private float AngleTir;
	private string NomAnime = string.Empty;
	public AudioSource AudioSourceAucasOu;
	public AudioSource AudioSourceBrule;
	public AudioSource AudioSourceDeath;
	public AudioSource AudioSourceGlisse;
	public AudioSource AudioSourceJump;
	public AudioSource AudioSourceLand;
	public AudioSource AudioSourceGraine;
	public AudioSource AudioSourcePas01;
	public AudioSource AudioSourcePas02;
	public AudioSource AudioSourcePas03;
	public AudioClip[] RandomArrayGraine;
	public AudioClip[] RandomArrayJumpVoice;
	public AudioClip[] RandomArrayGlisseBois;
	public AudioClip[] RandomArrayGlisseMetal;
	public AudioClip[] RandomArrayGlisseTerre;
	public AudioClip[] RandomArrayGlissePlanche;
	public AudioClip[] RandomArrayJumpFootBois;
	public AudioClip[] RandomArrayLandFootBois;
	public AudioClip[] RandomArrayJumpFootMetal;
	public AudioClip[] RandomArrayLandFootMetal;
	public AudioClip[] RandomArrayJumpFootPlanche;
	public AudioClip[] RandomArrayLandFootPlanche;
	public AudioClip[] RandomArrayJumpFootTerre;
	public AudioClip[] RandomArrayLandFootTerre;
	public AudioClip[] RandomArrayAcroupisBois;
	public AudioClip[] RandomArrayCourseBois;
	public AudioClip[] RandomArrayAcroupisMetal;
	public AudioClip[] RandomArrayCourseMetal;
	public AudioClip[] RandomArrayAcroupisTerre;
	public AudioClip[] RandomArrayCourseTerre;
	public AudioClip[] RandomArrayAcroupisPlanche;
	public AudioClip[] RandomArrayCoursePlanche;
	public AudioClip[] DeathSound;
	public AudioClip LandSound;
	public AudioClip BruleSound;
	
	/// <summary>
	/// Reads a public instance field by name and falls back to a public property. When neither
	/// exists, GetProperty returns null and the call throws a NullReferenceException. Used to reach
	/// members of components looked up by string.
	/// </summary>
	private static object GetMember ( object target , string memberName ){
		System.Type targetType = target.GetType();
		System.Reflection.FieldInfo field = targetType.GetField(memberName);
		if(field != null)
			return field.GetValue(target);
		return targetType.GetProperty(memberName).GetValue(target, null);
	}
	
	/// <summary>
	/// Uses the same lookup order as GetMember, for writing. The value must be assignable to the
	/// member's type, or reflection throws.
	/// </summary>
	private static void SetMember ( object target , string memberName , object value ){
		System.Type targetType = target.GetType();
		System.Reflection.FieldInfo field = targetType.GetField(memberName);
		if(field != null)
			field.SetValue(target, value);
		else
			targetType.GetProperty(memberName).SetValue(target, value, null);
	}
	
	/// <summary>
	/// Finds the public method whose parameter types exactly match the runtime types of the
	/// arguments, then invokes it. A null argument throws when its type is read. With no match,
	/// GetMethod returns null and Invoke throws.
	/// </summary>
	private static object CallMember ( object target , string memberName , params object[] args ){
		System.Type[] argTypes = new System.Type[args.Length];
		for(int i=0;i<args.Length;i=i+1)
			argTypes[i]=args[i].GetType();
		return target.GetType().GetMethod(memberName, argTypes).Invoke(target, args);
	}
	
	/// <summary>
	/// Layer of each TheThing entry, in the same order. It includes stale entries, since TheThing
	/// is not cleared between raycasts.
	/// </summary>
	public int[] TheThingIsOfLayer {
		get {
			int[] layers = new int[TheThing.Length];
			for(int i=0;(i<TheThing.Length);i=i+1)
				layers[i]=TheThing[i].layer;
			return layers;
		}
	}
	
	/// <summary>
	/// Awake runs before Start and before the first FixedUpdate, so the arrays, masks and aim
	/// offset that Main builds exist before they are read.
	/// </summary>
	public void  Awake (){
		Main();
	}
	
	public void  Start (){
		// The initial cursor scales times 1.5 become the size at the reference depth PosZero.z of
		// -20. FixedUpdate rescales them by the camera's z over that depth.
		ScaleZero=TargetCurseur.transform.localScale*1.5F;
		ScaleZeroJ=TargetCurseurJ.transform.localScale*1.5F;
		PosZero=new Vector3(0,0,-20);
		TargetCurseur.renderer.enabled=false;
		// When the WorldOperator lookup returns an object, the character starts without control;
		// OnCutsceneStop gives it back.
		if(Reference.Find("WorldOperator"))
			Controlable=false;
	}
	
	public void  OnCutsceneStart (){
		Cutscenne=true;
		Controlable=false;
		TargetCurseurJ.renderer.enabled=false;
		// Zeroing both acceleration values, plus the velocity of a dynamic body, stops the
		// character at once; without this it would keep drifting at its last speed.
		Acceleration=0;
		AccelerationMax=0;
		if(!(MyRigidBody.isKinematic))
			MyRigidBody.velocity=Vector3.zero;
	}
	
	public void  OnCutsceneEvent ( object  Name  ){
		// Name is compared with object.Equals, so only a string equal to one of these names
		// matches. The level branch calls SaveRares first and then loads a scene with the same
		// name as the event. The end-menu branch sets KeepControlableState so that stopping the
		// cutscene does not hand control back.
		if(object.Equals(Name,"AnimeTextureGo"))
			StartCoroutine(AnimeTexture());
		else
		if(object.Equals(Name,"Level_12_FIN_Clem")){
			CallMember(Reference.Find("WorldOperator").GetComponent("Gestion"),"SaveRares");
			Application.LoadLevel((string) Name);
		} else if(object.Equals(Name,"Level_02_Darsh")){
			CallMember(Reference.Find("WorldOperator").GetComponent("Gestion"),"DisplayEndMenu",Name);
			KeepControlableState=true;
		}
	}
	
	/// <summary>
	/// Waits half a second, shows the next texture of AnimeTextureLV1, and repeats, then restores
	/// TextureOriginale; four textures last two seconds. An empty array restores the original right
	/// after the particle burst.
	/// </summary>
	public IEnumerator AnimeTexture (){
		Reference.Find("EmmitterDeSiure").GetComponent<ParticleEmitter>().Emit(20);
		for(int j=0;(j<AnimeTextureLV1.Length);j=j+1){
			yield return new WaitForSeconds(0.5F);
			TargetMesh.renderer.material.mainTexture=AnimeTextureLV1[j];
		}
		TargetMesh.renderer.material.mainTexture=TextureOriginale;
	}
	
	public void  OnCutsceneStop (){
		// Restores the camera stack order, lowest depth drawn first: RenderToTexture at -10,
		// Camera at -2, Main Camera at -1, Sub Camera at 1 and FadeCam at 23 on top. Each camera
		// is then re-enabled.
		Reference.Find("Main Camera").camera.depth=-1;
		Reference.Find("Camera").camera.depth=-2;
		Reference.Find("FadeCam").camera.depth=23;
		Reference.Find("RenderToTexture").camera.depth=-10;
		Reference.Find("Sub Camera").camera.depth=1;
		Reference.Find("Main Camera").camera.enabled=true;
		Reference.Find("Camera").camera.enabled=true;
		Reference.Find("FadeCam").camera.enabled=true;
		Reference.Find("RenderToTexture").camera.enabled=true;
		Reference.Find("Sub Camera").camera.enabled=true;
		Cutscenne=false;
		if(!(KeepControlableState))
			Controlable=true;
		TargetCurseur.renderer.enabled=false;
		TargetCurseurJ.renderer.enabled=true;
	}
	
	public void  Update (){
		// Keeps the visual model on the physics body, offset by AjustementModel: 0.45 when
		// crouched, -0.1 with the short airborne capsule and 0 when standing.
		ModelPerso.transform.position=MyTransform.position+new Vector3(0,AjustementModel,0);
	}
	
	public void  FixedUpdate (){
		// Scales both cursors linearly with camera depth relative to -20: a camera at z -40
		// doubles ScaleZero, giving three times the scene scale. Each axis is written through a
		// copy because localScale returns a copy.
		if(TargetCurseur!=(null) && Camera.main != null) {
			Vector3 curseurScale = TargetCurseur.transform.localScale;
			curseurScale.x=ScaleZero.x*Camera.main.transform.position.z/PosZero.z;
			TargetCurseur.transform.localScale=curseurScale;
			Vector3 curseurJScale = TargetCurseurJ.transform.localScale;
			curseurJScale.x=ScaleZeroJ.x*Camera.main.transform.position.z/PosZero.z;
			TargetCurseurJ.transform.localScale=curseurJScale;
			curseurScale = TargetCurseur.transform.localScale;
			curseurScale.y=ScaleZero.y*Camera.main.transform.position.z/PosZero.z;
			TargetCurseur.transform.localScale=curseurScale;
			curseurJScale = TargetCurseurJ.transform.localScale;
			curseurJScale.y=ScaleZeroJ.y*Camera.main.transform.position.z/PosZero.z;
			TargetCurseurJ.transform.localScale=curseurJScale;
		}
		// Order matters here. Input comes first, then the cached transform and body, then
		// Raycasting, because the animation, the death checks and the movement below all read
		// flags it fills in this same step.
		GetInputUpdate();
		MyTransform=gameObject.transform;
		MyRigidBody=gameObject.rigidbody;
		Raycasting();
		if(!Dead && !(MyRigidBody.isKinematic)){
			GestionAnime3D();
			DeathRaycastTest();
			DeathAfterFall();
		}
		// Death by fire: DeathTimerFeu reaching 100 kills the character once and stops the smoke.
		if(DeathTimerFeu==100 && !Dead){
			RandomAudio(DeathSound,AudioSourceDeath);
			Dead=true;
			((ParticleEmitter)EmitterFumeePerso.GetComponent(typeof(ParticleEmitter))).emit=false;
		}
		// While EnFeu is nonzero, the burn level rises by one per step and the cooldown refills to
		// 50. After leaving fire, 50 steps pass before the level falls by one per step, so burning
		// up to 60 and leaving takes 50 plus 60 steps to clear.
		if(EnFeu!=0 && !(DeathTimerFeu>=100)){
			((ParticleEmitter)EmitterFumeePerso.GetComponent(typeof(ParticleEmitter))).emit=true;
			Cooldown=50;
			DeathTimerFeu=DeathTimerFeu+1;
		} else if(!(DeathTimerFeu<=0)){
			if(Cooldown==0){
				((ParticleEmitter)EmitterFumeePerso.GetComponent(typeof(ParticleEmitter))).emit=false;
				DeathTimerFeu=DeathTimerFeu-1;
			} else
				Cooldown=Cooldown-1;
		}
		// All three colour channels are 1 minus burn/100: burn 25 gives 0.75 grey and burn 100
		// gives black.
		TargetMesh.renderer.material.color=new Color(1-(DeathTimerFeu/100),1-(DeathTimerFeu/100),1-(DeathTimerFeu/100),1);
		if(!Dead){
			if(Controlable){
				TQP();
				MouseFire();
			} else{
				// Without control, every input is cleared except the aim stick values 4 and 5, so
				// JoystickFire below can still steer the aim cursor.
				BooleanArray=new bool[7];
				FloatArray=new float[]{0,0,0,0,FloatArray[4],FloatArray[5]};
				HorizontalCombo=0;
				VerticalCombo=0;
				JumpKeyboard=false;
				JumpJoypad=false;
			}
			// JoystickFire runs whether or not the character is controllable, so the aim cursor
			// keeps following the mouse or the aim stick during cutscenes.
			JoystickFire();
			if(!(MyRigidBody.isKinematic))
				GestionDeplacements();
		} else{
			// When dead, the body stops simulating and its collider becomes a trigger. The death
			// prefab is spawned only while the mesh renderer is still enabled, and disabling the
			// renderer makes that happen once. Diagonal values, platform links and the jump value
			// are cleared and the transform is detached.
			MyRigidBody.isKinematic=true;
			collider.isTrigger=true;
			if(TargetMesh.renderer.enabled){
				clone=Instantiate(PrefabDeath,TargetMesh.transform.position,TargetMesh.transform.rotation) as GameObject;
				TargetMesh.renderer.enabled=false;
			}
			CoefDirDiagonal=0;
			OrdoneDiagonal=0;
			LimiteDiagonal=0;
			activePlatform=null;
			FakeParent=null;
			MyTransform.parent=null;
			JumpValue=0;
		}
		// Runs every step, dead or alive, so projectile textures keep converging.
		TextureTQP();
	}
	
	/// <summary>
	/// Bursts five particles, sets the second emitter's particle size to 1 and the light to 8, then
	/// restarts the fade. StopCoroutine with a string stops only coroutines started with that
	/// string, and both calls use the string form so the restart replaces a running fade.
	/// </summary>
	public void  EmitCollectible (){
		EmitterCollectible01.Emit(5);
		EmitterCollectible02.minSize=1;
		EmitterCollectible02.maxSize=1;
		LightCollectible.intensity=8;
		StopCoroutine("FadeOutParticle");
		StartCoroutine("FadeOutParticle");
	}
	
	/// <summary>
	/// Same burst and fade restart as EmitCollectible, on the rare emitters and light.
	/// </summary>
	public void  RareEmitCollectible (){
		RareEmitterCollectible01.Emit(5);
		RareEmitterCollectible02.minSize=1;
		RareEmitterCollectible02.maxSize=1;
		RareLightCollectible.intensity=8;
		StopCoroutine("RareFadeOutParticle");
		StartCoroutine("RareFadeOutParticle");
	}
	
	/// <summary>
	/// Each frame the light loses 0.08 and the particle size 0.02. From 8 and 1, the size reaches
	/// zero after about 50 frames and the light after about 100, when both sizes are set to exactly
	/// 0.
	/// </summary>
	public IEnumerator RareFadeOutParticle (){
		while(RareLightCollectible.intensity>0){
			if(!(RareEmitterCollectible02.minSize<=0)){
				RareEmitterCollectible02.minSize=RareEmitterCollectible02.minSize-0.02F;
				RareEmitterCollectible02.maxSize=RareEmitterCollectible02.maxSize-0.02F;
			}
			RareLightCollectible.intensity=RareLightCollectible.intensity-0.08F;
			yield return null;
		}
		RareEmitterCollectible02.minSize=0;
		RareEmitterCollectible02.maxSize=0;
	}
	
	/// <summary>
	/// Same fade as RareFadeOutParticle, on the normal collectible emitter and light.
	/// </summary>
	public IEnumerator FadeOutParticle (){
		while(LightCollectible.intensity>0){
			if(!(EmitterCollectible02.minSize<=0)){
				EmitterCollectible02.minSize=EmitterCollectible02.minSize-0.02F;
				EmitterCollectible02.maxSize=EmitterCollectible02.maxSize-0.02F;
			}
			LightCollectible.intensity=LightCollectible.intensity-0.08F;
			yield return null;
		}
		EmitterCollectible02.minSize=0;
		EmitterCollectible02.maxSize=0;
	}
	
	/// <summary>
	/// Keyboard axes: one key of a pair gives -1 or 1, and both or neither give 0. For example, A
	/// alone gives -1 and A with D gives 0. The movement stick reports only beyond 0.5 in
	/// magnitude, while the aim stick reports any nonzero value.
	/// </summary>
	public void  InputManager (){
		if(Input.GetKey(ArrayInputName[0]) || Input.GetKey(ArrayInputName[7]))
			BooleanArray[0]=true;
		else
			BooleanArray[0]=false;
		if(Input.GetKey(ArrayInputName[1]))
			BooleanArray[1]=true;
		else
			BooleanArray[1]=false;
		if(Input.GetKey(ArrayInputName[2]))
			BooleanArray[3]=true;
		else
			BooleanArray[3]=false;
		if(Input.GetKey(ArrayInputName[3]))
			BooleanArray[5]=true;
		else
			BooleanArray[5]=false;
		if(!(Input.GetKey(ArrayInputName[4]))&&!(Input.GetKey(ArrayInputName[5])))
			FloatArray[0]=0;
		else
		if(!(Input.GetKey(ArrayInputName[4]))&&Input.GetKey(ArrayInputName[5]))
			FloatArray[0]=1;
		else
		if(Input.GetKey(ArrayInputName[4])&&!(Input.GetKey(ArrayInputName[5])))
			FloatArray[0]=-1;
		else
			FloatArray[0]=0;
		if(!(Input.GetKey(ArrayInputName[6]))&&!(Input.GetKey(ArrayInputName[7])))
			FloatArray[1]=0;
		else
		if(!(Input.GetKey(ArrayInputName[6]))&&Input.GetKey(ArrayInputName[7]))
			FloatArray[1]=1;
		else
		if(Input.GetKey(ArrayInputName[6])&&!(Input.GetKey(ArrayInputName[7])))
			FloatArray[1]=-1;
		else
			FloatArray[1]=0;
		if(!(Mathf.Abs(Input.GetAxis(ArrayAxisName[0]))<= 0.5F))
			FloatArray[2]=Input.GetAxis(ArrayAxisName[0]);
		else
			FloatArray[2]=0;
		if(!(Mathf.Abs(Input.GetAxis(ArrayAxisName[1]))<= 0.5F))
			FloatArray[3]=Input.GetAxis(ArrayAxisName[1]);
		else
			FloatArray[3]=0;
		if(!(Mathf.Abs(Input.GetAxis(ArrayAxisName[2]))<= 0))
			FloatArray[4]=Input.GetAxis(ArrayAxisName[2]);
		else
			FloatArray[4]=0;
		if(!(Mathf.Abs(Input.GetAxis(ArrayAxisName[3]))<= 0))
			FloatArray[5]=Input.GetAxis(ArrayAxisName[3]);
		else
			FloatArray[5]=0;
	}
	
	/// <summary>
	/// Copies the arrays into named fields, then merges keyboard and stick into HorizontalCombo.
	/// The keyboard wins while the stick is inside 0.5, and the stick value passes through while
	/// the keyboard is idle. Inputs that agree give ±1 and opposing ones give 0: D with the stick
	/// at -0.8 gives 0.
	/// </summary>
	public void  GetInputUpdate (){
		InputManager();
		JumpKeyboard=BooleanArray[0];
		JumpJoypad=BooleanArray[1];
		GraineVerteKeyboard=BooleanArray[2];
		GraineVerteJoypad=BooleanArray[3];
		GraineRougeKeyboard=BooleanArray[4];
		GraineRougeJoypad=BooleanArray[5];
		StartJoypad=BooleanArray[6];
		HorizontalKeyboard=FloatArray[0];
		VerticalKeyboard=FloatArray[1];
		HorizontalJoypad=FloatArray[2];
		VerticalJoypad=FloatArray[3];
		ViseurHorizontalJoypad=FloatArray[4];
		ViseurVerticalJoypad=FloatArray[5];
		if(HorizontalKeyboard==0 && !(Mathf.Abs(HorizontalJoypad)>=0.5F))
			HorizontalCombo=0;
		else
		if(HorizontalKeyboard==1 && !(Mathf.Abs(HorizontalJoypad)>=0.5F))
			HorizontalCombo=1;
		else
		if(HorizontalKeyboard==0 && !((HorizontalJoypad)<=0.5F))
			HorizontalCombo=HorizontalJoypad;
		else
		if(HorizontalKeyboard==-1 && !(Mathf.Abs(HorizontalJoypad)>=0.5F))
			HorizontalCombo=-1;
		else
		if(HorizontalKeyboard==0 && !((HorizontalJoypad)>=-0.5F))
			HorizontalCombo=HorizontalJoypad;
		else
		if(HorizontalKeyboard==1 && !((HorizontalJoypad)<=0.5F))
			HorizontalCombo=1;
		else
		if(HorizontalKeyboard==-1 && !((HorizontalJoypad)>=-0.5F))
			HorizontalCombo=-1;
		else
			HorizontalCombo=0;
		// VerticalCombo reports only downward intent. S gives -1 and a stick value above 0.1 gives
		// its negation (0.6 gives -0.6), while W or a stick below -0.1 give 0. GestionDeplacements
		// crouches at -0.1 or below.
		if(VerticalKeyboard==0 && !(Mathf.Abs(VerticalJoypad)>=0.1F))
			VerticalCombo=0;
		else
		if(VerticalKeyboard==-1 && !(Mathf.Abs(VerticalJoypad)>=0.1F))
			VerticalCombo=-1;
		else
		if(VerticalKeyboard==0 && !((VerticalJoypad)<=0.1F))
			VerticalCombo=-VerticalJoypad;
		else
		if(VerticalKeyboard==-1 && !((VerticalJoypad)<=0.1F))
			VerticalCombo=-1;
		else
			VerticalCombo=0;
	}
	
	/// <summary>
	/// Counts airborne steps with downward velocity; rising or zero-speed steps are not counted. On
	/// landing, 100 or more counted steps kill. The count resets on every grounded step and when a
	/// jump starts.
	/// </summary>
	public void  DeathAfterFall (){
		if(!(Grounded)){
			if(!(MyRigidBody.velocity.y>=0))
				TimerFalling=TimerFalling+1;
		} else{
			if(TimerFalling>=100){
				RandomAudio(DeathSound,AudioSourceDeath);
				Dead=true;
			}
			TimerFalling=0;
		}
	}
	
	/// <summary>
	/// Walks two levels of children by exact names. Under one of the four prefab names, it stores
	/// the plain mesh child as the slot's main target and the child ending in _pointe as its tip. A
	/// changed main mesh resets GetChildDone so TextureTQP redoes its parent checks. A parent
	/// without these names leaves the slot's targets as they were.
	/// </summary>
	public void  UpdateTargetTexture ( GameObject  TargetParent , int  IndexArray  ){
		foreach(Transform child in TargetParent.transform){
			string childName = child.gameObject.name;
			if(childName=="PFB_TQP-bois-00" || childName=="PFB_TQP-bois-90" || childName=="PFB_TQP-bois-30" || childName=="PFB_TQP-bois-60"){
				foreach(Transform child2 in child.transform){
					string child2Name = child2.gameObject.name;
					if(child2Name=="FBX_TQP_bois_90" || child2Name=="FBX_TQP_bois_00" || child2Name=="FBX_TQP_bois_30" || child2Name=="FBX_TQP_bois_60"){
						if(TargetTexture[IndexArray] != child2.gameObject)
							GetChildDone=0;
						TargetTexture[IndexArray] = child2.gameObject;
					}
					if(child2.gameObject.name=="FBX_TQP_bois_90_pointe" || child2.gameObject.name=="FBX_TQP_bois_00_pointe" || child2.gameObject.name=="FBX_TQP_bois_30_pointe" || child2.gameObject.name=="FBX_TQP_bois_60_pointe"){
						TargetTextureExtr[IndexArray] = child2.gameObject;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Checks children until the first one with a FireBeam, then returns whether its DistancePoutre
	/// exceeds the child's collider size.y times localScale.y. For example, 3 against size.y 1 at
	/// scale 2 gives true. With no FireBeam child it returns false.
	/// </summary>
	public bool IsGrowing ( object  Target  ){
		foreach(Transform child in (Transform) GetMember(Target,"transform")){
			Component poutre = child.GetComponent("FireBeam");
			if(poutre){
				if(System.Convert.ToSingle(GetMember(poutre,"DistancePoutre"))>child.transform.localScale.y*((Vector3) GetMember(child.collider,"size")).y)
					return true;
				else
					return false;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Refreshes texture targets only for a slot whose hierarchy directly holds DaTarget as its
	/// FireBeam child; other slots are left alone.
	/// </summary>
	public void  MiseAJourTQP ( object  DaTarget  ){
		for(int i=0;(i<ArrayTQP.Length);i=i+1){
			foreach(Transform child in ArrayTQP[i].transform){
				if(child.GetComponent("FireBeam")&&((DaTarget as GameObject) == (child.gameObject))){
					UpdateTargetTexture( ArrayTQP[i] , i );
				}
			}
		}
	}
	
	/// <summary>
	/// Empty slots (the player or null) point their texture target back at the player and reset
	/// their current index to 0. Filled slots are rescanned.
	/// </summary>
	public void  UpdateAllTargetTexture (){
		if(ArrayTQP[0] != gameObject && ArrayTQP[0] != null){
			UpdateTargetTexture( ArrayTQP[0] , 0 );
		} else{
			TargetTexture[0] = gameObject;
			IndexTexture[0]=0;
		}
		if(ArrayTQP[1] != gameObject && ArrayTQP[1] != null){
			UpdateTargetTexture( ArrayTQP[1] , 1 );
		} else{
			TargetTexture[1] = gameObject;
			IndexTexture[1]=0;
		}
		if(ArrayTQP[2] != gameObject && ArrayTQP[2] != null){
			UpdateTargetTexture( ArrayTQP[2] , 2 );
		} else{
			TargetTexture[2] = gameObject;
			IndexTexture[2]=0;
		}
	}
	
	/// <summary>
	/// Takes the last FireBeam child under each object and returns true when the first one's
	/// FireBeam Parent member equals the second one's GameObject. A null argument gives false;
	/// otherwise both objects are expected to have a FireBeam child.
	/// </summary>
	public bool IsChildOfTQP ( GameObject  GameObjectCible  , GameObject  PotentielParent  ){
		GameObject GameObjectCible1 = null;
		GameObject GameObjectCible2 = null;
		if(GameObjectCible !=null && PotentielParent!=null){
			foreach(Transform child in GameObjectCible.transform){
				if(child.gameObject.GetComponent("FireBeam") as MonoBehaviour){
					GameObjectCible1 = child.gameObject;
				}
			}
			foreach(Transform child in PotentielParent.transform){
				if(child.gameObject.GetComponent("FireBeam") as MonoBehaviour){
					GameObjectCible2 = child.gameObject;
				}
			}
			if(object.Equals(GetMember(GameObjectCible1.GetComponent("FireBeam"),"Parent"), GameObjectCible2))
				return true;
			else
				return false;
		} else
			return false;
	}
	
	/// <summary>
	/// Moves the current index 0.1 toward the target, snaps it when within 0.1, clamps it to 0..8
	/// and floors it to pick the textures, so ArrayTextureMain and ArrayTextureExtr need at least
	/// nine entries. From 3.95 toward 4, the step gives 4.05, which is within 0.1, so it snaps to 4
	/// and texture 4 is shown.
	/// </summary>
	public void  UpdateTextureIndex ( object  IndexTemp  ){
		int index = System.Convert.ToInt32(IndexTemp);
		if(IndexTexture[index]<TargetTextureIndex[index])
			IndexTexture[index]=IndexTexture[index]+0.1F;
		else
		if(IndexTexture[index]>TargetTextureIndex[index])
			IndexTexture[index]=IndexTexture[index]-0.1F;
		if(IndexTexture[index]<(TargetTextureIndex[index]+0.1F) && IndexTexture[index]>(TargetTextureIndex[index]-0.1F))
			IndexTexture[index]=TargetTextureIndex[index];
		if(!(IndexTexture[index]>=0))
			IndexTexture[index]=0;
		if(!(IndexTexture[index]<=8))
			IndexTexture[index]=8;
		TargetTexture[index].renderer.material.mainTexture=ArrayTextureMain[Mathf.FloorToInt(IndexTexture[index])];
		TargetTextureExtr[index].renderer.material.mainTexture=ArrayTextureExtr[Mathf.FloorToInt(IndexTexture[index])];
	}
	
	/// <summary>
	/// Slots are packed from the front, so the three patterns below mean one, two or three tracked
	/// projectiles, and slot 0's target is 0, 4 or 8. The GetChildDone latch runs the inheritance
	/// once per pattern. A newer slot whose FireBeam names the older one as Parent copies its
	/// current textures, index and target; otherwise it gets a lower target.
	/// </summary>
	public void  TextureTQP (){
		// Empty slots hold index 0, so a projectile added later starts from the first texture.
		if(ArrayTQP[0] == gameObject || ArrayTQP[0] == null)
			IndexTexture[0]=0;
		if(ArrayTQP[1] == gameObject || ArrayTQP[1] == null)
			IndexTexture[1]=0;
		if(ArrayTQP[2] == gameObject || ArrayTQP[2] == null)
			IndexTexture[2]=0;
		if (ArrayTQP[0] != gameObject && ArrayTQP[1] == gameObject && ArrayTQP[2] == gameObject){
			TargetTextureIndex[0] = 0;
			GetChildDone=0;
			if(IndexTexture[0] != TargetTextureIndex[0] && ArrayTQP[0] != null)UpdateTextureIndex(0);
		}
		// Two projectiles: slot 1 copies slot 0 and aims for 4 when slot 0 is its parent;
		// otherwise it aims for 0.
		if (ArrayTQP[0] != gameObject && ArrayTQP[1] != gameObject && ArrayTQP[2] == gameObject){
			TargetTextureIndex[0] = 4;
			if(GetChildDone!=1){
				GetChildDone=1;
				if(IsChildOfTQP( ArrayTQP[1] , ArrayTQP[0] )){
					TargetTextureExtr[1].renderer.material.mainTexture=TargetTextureExtr[0].renderer.material.mainTexture;
					TargetTexture[1].renderer.material.mainTexture=TargetTexture[0].renderer.material.mainTexture;
					IndexTexture[1]=IndexTexture[0];
					TargetTextureIndex[1] = 4;
				} else
					TargetTextureIndex[1] = 0;
			}
			if(IndexTexture[0] != TargetTextureIndex[0] && ArrayTQP[0] != null)UpdateTextureIndex(0);
			if(IndexTexture[1] != TargetTextureIndex[1] && ArrayTQP[1] != null)UpdateTextureIndex(1);
		}
		// Three projectiles: slot 1 gets 8 when slot 0 is its parent, else 4. Slot 2 copies slot 1
		// if that is its parent, else slot 0 if that is, else aims for 0. An unrelated set A, B, C
		// ends with targets 8, 4 and 0.
		if (ArrayTQP[0] != gameObject && ArrayTQP[1] != gameObject && ArrayTQP[2] != gameObject){
			TargetTextureIndex[0] = 8;
			if(GetChildDone!=2){
				GetChildDone=2;
				if(IsChildOfTQP( ArrayTQP[1] , ArrayTQP[0] )){
					TargetTextureExtr[1].renderer.material.mainTexture=TargetTextureExtr[0].renderer.material.mainTexture;
					TargetTexture[1].renderer.material.mainTexture=TargetTexture[0].renderer.material.mainTexture;
					IndexTexture[1]=IndexTexture[0];
					TargetTextureIndex[1] = 8;
				} else
					TargetTextureIndex[1] = 4;
				if(IsChildOfTQP( ArrayTQP[2] , ArrayTQP[1] )){
					TargetTextureExtr[2].renderer.material.mainTexture=TargetTextureExtr[1].renderer.material.mainTexture;
					TargetTexture[2].renderer.material.mainTexture=TargetTexture[1].renderer.material.mainTexture;
					IndexTexture[2]=IndexTexture[1];
					TargetTextureIndex[2] = TargetTextureIndex[1];
				} else
				if(IsChildOfTQP( ArrayTQP[2] , ArrayTQP[0] )){
					TargetTextureExtr[2].renderer.material.mainTexture=TargetTextureExtr[0].renderer.material.mainTexture;
					TargetTexture[2].renderer.material.mainTexture=TargetTexture[0].renderer.material.mainTexture;
					IndexTexture[2]=IndexTexture[0];
					TargetTextureIndex[2] = TargetTextureIndex[0];
				} else
					TargetTextureIndex[2] = 0;
			}
			if(IndexTexture[0] != TargetTextureIndex[0] && ArrayTQP[0] != null)UpdateTextureIndex(0);
			if(IndexTexture[1] != TargetTextureIndex[1] && ArrayTQP[1] != null)UpdateTextureIndex(1);
			if(IndexTexture[2] != TargetTextureIndex[2] && ArrayTQP[2] != null)UpdateTextureIndex(2);
		}
		// Every step, each filled slot is sent SetIndexTQP with its target. BroadcastMessage
		// reaches every component in the slot's hierarchy, and empty slots are skipped so the
		// player does not message itself.
		if(ArrayTQP[0] != gameObject && ArrayTQP[0] != null)ArrayTQP[0].BroadcastMessage("SetIndexTQP", TargetTextureIndex[0]);
		if(ArrayTQP[1] != gameObject && ArrayTQP[1] != null)ArrayTQP[1].BroadcastMessage("SetIndexTQP", TargetTextureIndex[1]);
		if(ArrayTQP[2] != gameObject && ArrayTQP[2] != null)ArrayTQP[2].BroadcastMessage("SetIndexTQP", TargetTextureIndex[2]);
	}
	
	public void  GestionDeplacements (){
		// Crouching needs down input, ground, and a surface that is not Pente60 alone. The capsule
		// halves to 0.5 and the body drops 0.5, so the feet stay where they were.
		if(!(VerticalCombo>-0.1F) && Grounded&& !Acroupis)
			if((!Pente60)||Pente30|| Plat){
				((CapsuleCollider) gameObject.collider).height=0.5F;
				Vector3 position = MyTransform.position;
				position.y=position.y-0.5F;
				MyTransform.position=position;
				AjustementModel=0.45F;
				Acroupis=true;
			}
		// Standing back up needs free headroom: three upward rays, 0.9 long, from 0.4 above centre
		// at x -0.2, +0.2 and 0. Any hit keeps the crouch through the empty branches.
		if(VerticalCombo>-0.1F || !Grounded)
			if(Acroupis){
				if(Physics.Raycast(MyTransform.position+new Vector3(0.2F,0.4F,0),new Vector3(0,1,0),out hit,0.9F,layerMask)){
				} else
				if(Physics.Raycast(MyTransform.position+new Vector3(-0.2F,0.4F,0),new Vector3(0,1,0),out hit,0.9F,layerMask)){
				} else
				if(!Physics.Raycast(MyTransform.position+new Vector3(0,0.4F,0),new Vector3(0,1,0),out hit,0.9F,layerMask)){
					((CapsuleCollider) gameObject.collider).height=1;
					Vector3 position = MyTransform.position;
					position.y=position.y+0.5F;
					MyTransform.position=position;
					AjustementModel=0;
					Acroupis=false;
				}
			}
		// The three downward ground rays decide Grounded. On the landing step, LandSound plays
		// after more than 40 airborne steps, and a landing footstep plays on the next of three
		// rotating sources so close sounds can overlap. A landing emitter also spawns 0.6 below
		// centre.
		if(!(ThereIsSomethingHere[9])&&!(ThereIsSomethingHere[10])&&!(ThereIsSomethingHere[11]))
			Grounded=false;
		else{
			if(!Grounded){
				if(TimerCollisionJump>40)PlayAudio(LandSound,AudioSourceLand);
				if(IndexSourcePas==0){
					CheckSurfaceAndPlaySound(RandomArrayLandFootBois,RandomArrayLandFootTerre,RandomArrayLandFootPlanche,RandomArrayLandFootMetal,AudioSourcePas01);
					IndexSourcePas=1;
				} else
				if(IndexSourcePas==1){
					CheckSurfaceAndPlaySound(RandomArrayLandFootBois,RandomArrayLandFootTerre,RandomArrayLandFootPlanche,RandomArrayLandFootMetal,AudioSourcePas02);
					IndexSourcePas=2;
				} else
				if(IndexSourcePas==2){
					CheckSurfaceAndPlaySound(RandomArrayLandFootBois,RandomArrayLandFootTerre,RandomArrayLandFootPlanche,RandomArrayLandFootMetal,AudioSourcePas03);
					IndexSourcePas=0;
				}
				FeedbackJump=Instantiate(EmitterLand,MyTransform.position-new Vector3(0,0.6F,0),Quaternion.identity) as GameObject;
				Grounded=true;
			}
		}
		if(!Grounded)
			TimerCollisionJump=TimerCollisionJump+1;
		// After more than one airborne step, the capsule shrinks to 0.8 with the model lowered by
		// 0.1. Landing without crouching restores height 1 and lifts the body by 0.1, so the
		// bottom stays on the ground.
		if(!Grounded)
			if(((CapsuleCollider) gameObject.collider).height==1||((CapsuleCollider) gameObject.collider).height==0.5F)
				if(TimerCollisionJump>1){
					((CapsuleCollider) gameObject.collider).height=0.8F;
					AjustementModel= -0.1F;
				}
		if(Grounded&&!Acroupis&&((CapsuleCollider) gameObject.collider).height==0.8F){
			TimerCollisionJump=0;
			Vector3 position = MyTransform.position;
			position.y=position.y+0.1F;
			MyTransform.position=position;
			((CapsuleCollider) gameObject.collider).height=1;
			AjustementModel=0;
		}
		// Speed cap: ±7 on the ground, ±3 crouched and 0 without input. In the air the last ground
		// cap carries over, and ±4 is used only when that cap was 0, as after jumping from a
		// standstill. Mathf.Sign returns 1 for 0.
		if(HorizontalCombo!=0 && Grounded)
			VitesseMax=Mathf.Sign(HorizontalCombo)*7;
		if(Acroupis)
			VitesseMax=Mathf.Sign(HorizontalCombo)*3;
		if(HorizontalCombo==0)
			VitesseMax=0;
		if(HorizontalCombo!=0 && VitesseMax==0 && !Grounded)
			VitesseMax=Mathf.Sign(HorizontalCombo)*4;
		// Starting from rest with right held on the ground, one step adds 0.1 and then 0.12, 0.22
		// in all, so speed nears 7 in about 32 steps. Releasing on the ground removes 0.1 plus
		// 0.35 per step, and pushing against motion removes 0.1 plus 0.425. In the air the gain is
		// 0.12 per step, plus 0.1 while below 4. With no input, speeds under 0.2 snap to 0.
		if(!((Acceleration)>=VitesseMax) && Grounded)
			Acceleration=Acceleration+0.1F;
		if(!((Acceleration)<=VitesseMax) && Grounded)
			Acceleration=Acceleration-0.1F;
		if(!(Mathf.Abs(Acceleration)>=Mathf.Abs(VitesseMax)) && Mathf.Sign(HorizontalCombo)==(Mathf.Sign(Acceleration)))
			Acceleration=Acceleration+Mathf.Sign(Acceleration)*0.12F;
		if(!(Mathf.Abs(Acceleration)<=Mathf.Abs(VitesseMax)) && HorizontalCombo==0 && Grounded)
			Acceleration=Acceleration-Mathf.Sign(Acceleration)*0.35F;
		if(!(Mathf.Abs(Acceleration)>=4) && !Grounded && !(Mathf.Abs(Acceleration)>=Mathf.Abs(VitesseMax)))
			Acceleration=Acceleration+Mathf.Sign(VitesseMax)*0.1F;
		if(Mathf.Sign(HorizontalCombo)!=Mathf.Sign(Acceleration) && HorizontalCombo!=0 && Acceleration!=0)
			Acceleration=Acceleration-Mathf.Sign(Acceleration)*0.425F;
		if(!(Acceleration>=0.2F)&&!(Acceleration<=-0.2F)&&HorizontalCombo==0)
			Acceleration=0;
		if(!MyRigidBody.isKinematic)
			if(MyRigidBody.velocity.y!=WindPower.y){
				Vector3 velocity = MyRigidBody.velocity;
				velocity.y=velocity.y+WindPower.y;
				MyRigidBody.velocity=velocity;
			}
		// Airborne: the character leaves any platform parent and, if rotated, returns to identity
		// rotation with the fixed standing scale.
		if(!Grounded){
			if(MyTransform.parent!=(null))MyTransform.parent=null;
			if(MyTransform.rotation!=Quaternion.identity){
				MyTransform.rotation=Quaternion.identity;
				MyTransform.localScale=new Vector3(0.5997781F,1.742374F,1);
			}
			// A 0.2 sweep in the direction of horizontal velocity (rightward at zero speed) looks
			// for walls. A hit below 80 percent of the half height under centre, with ground
			// within 0.9 below, counts as ground rather than a wall. A collidable wall that fails
			// TestSpiderman bounces the character back at speed 2. Otherwise x velocity follows
			// Acceleration plus wind, except on Pente60 ground.
			if(MyRigidBody.SweepTest( new Vector3(Mathf.Sign(MyRigidBody.velocity.x) * 1,0,0),out hit,0.2F)){
				var a = false;
				var RayCastBas = new RaycastHit();
				
				if(!((hit.point.y)>=MyTransform.position.y-DemiColliderY*0.8F)
					&&Physics.Raycast(MyTransform.position,new Vector3(0,-1,0),out RayCastBas,0.9F,layerMask))
					a=true;
				if(IsMeantToCollide(hit) && !a){
					if(!TestSpiderman(hit.collider.gameObject)&&Acceleration!=0){
						Acceleration=Mathf.Sign(Acceleration)*-2;
						Vector3 velocity = MyRigidBody.velocity;
						velocity.x=Acceleration;
						MyRigidBody.velocity=velocity;
					}
				} else
				if(!Pente60){
					Vector3 velocity = MyRigidBody.velocity;
					velocity.x=Acceleration+WindPower.x;
					MyRigidBody.velocity=velocity;
				}
			} else
			if(!Pente60){
				Vector3 velocity = MyRigidBody.velocity;
				velocity.x=Acceleration+WindPower.x;
				MyRigidBody.velocity=velocity;
			}
		} else{
			// Grounded: moving into a side flagged by the rays on that side bounces Acceleration
			// back to magnitude 2, unless one of that side's ray objects passes TestSpiderman.
			if(MyRigidBody.velocity.x<0){
				if(ThereIsSomethingHere[0]||ThereIsSomethingHere[1]||ThereIsSomethingHere[2]||ThereIsSomethingHere[12]||ThereIsSomethingHere[13])
					if(Acceleration!=0&&!TestSpiderman(TheThing[0])&&!TestSpiderman(TheThing[1])&&!TestSpiderman(TheThing[2])&&!TestSpiderman(TheThing[12])&&!TestSpiderman(TheThing[13]))
						Acceleration=Mathf.Sign(Acceleration)*-2;
			} else
			if(MyRigidBody.velocity.x>0){
				if(ThereIsSomethingHere[3]||ThereIsSomethingHere[4]||ThereIsSomethingHere[5]||ThereIsSomethingHere[14]||ThereIsSomethingHere[15])
					if(Acceleration!=0&&!TestSpiderman(TheThing[3])&&!TestSpiderman(TheThing[4])&&!TestSpiderman(TheThing[5])&&!TestSpiderman(TheThing[14])&&!TestSpiderman(TheThing[15]))
						Acceleration=Mathf.Sign(Acceleration)*-2;
			}
			if(!MyRigidBody.isKinematic){
				Vector3 velocity = MyRigidBody.velocity;
				velocity.x=Acceleration;
				MyRigidBody.velocity=velocity;
			}
		}
		// Jump arming in the air: with TimerAntiSaut at 0, a press arms Jump, which stays armed
		// for three steps and is then cleared. Releasing the key resets the counter, so a press
		// just before landing can still jump on touchdown.
		if(!Grounded){
			if(TimerSautPanique!=0)
				TimerSautPanique=0;
			if(Jump){
				TimerAntiSaut=TimerAntiSaut+1;
				if(TimerAntiSaut==3)
					Jump=false;
			} else
			if(JumpKeyboard||JumpJoypad){
				if(TimerAntiSaut==0)
					Jump=true;
			} else
				TimerAntiSaut=0;
		}
		// A jump needs the key, an armed Jump, the ground (or a nonzero TimerSautPanique), and a
		// surface that is not Pente60 alone. Crouched jumps check the same headroom as standing
		// up, and also restore the standing capsule, the body height and the sprite offset.
		if(JumpKeyboard||JumpJoypad)
			if(Jump)
				if(Grounded||TimerSautPanique!=0)
					if((!Pente60)||Pente30|| Plat)
						if(Acroupis){
							if(Physics.Raycast(MyTransform.position+new Vector3(0.2F,0.4F,0),new Vector3(0,1,0),out hit,0.9F,layerMask)){
							} else
							if(Physics.Raycast(MyTransform.position+new Vector3(-0.2F,0.4F,0),new Vector3(0,1,0),out hit,0.9F,layerMask)){
							} else
							if(!Physics.Raycast(MyTransform.position+new Vector3(0,0.4F,0),new Vector3(0,1,0),out hit,0.9F,layerMask)){
								if(!MyRigidBody.isKinematic){
									Vector3 velocity = MyRigidBody.velocity;
									velocity.y=16;
									MyRigidBody.velocity=velocity;
								}
								Grounded=false;
								Jump=false;
								Pente60=false;
								Pente30=false;
								TimerFalling=0;
								if(IndexSourcePas==0){
									CheckSurfaceAndPlaySound(RandomArrayJumpFootBois,RandomArrayJumpFootTerre,RandomArrayJumpFootPlanche,RandomArrayJumpFootMetal,AudioSourcePas01);
									IndexSourcePas=1;
								} else
								if(IndexSourcePas==1){
									CheckSurfaceAndPlaySound(RandomArrayJumpFootBois,RandomArrayJumpFootTerre,RandomArrayJumpFootPlanche,RandomArrayJumpFootMetal,AudioSourcePas02);
									IndexSourcePas=2;
								} else
								if(IndexSourcePas==2){
									CheckSurfaceAndPlaySound(RandomArrayJumpFootBois,RandomArrayJumpFootTerre,RandomArrayJumpFootPlanche,RandomArrayJumpFootMetal,AudioSourcePas03);
									IndexSourcePas=0;
								}
								RandomAudio(RandomArrayJumpVoice,AudioSourceJump);
								FeedbackJump=Instantiate(EmitterJump,MyTransform.position-new Vector3(0,0.6F,0),Quaternion.identity) as GameObject;
								DistanceGroundCast=0.25F;
								DemisColliderGroundCast=0.675F;
								((CapsuleCollider) gameObject.collider).height=1;
								Vector3 position = MyTransform.position;
								position.y=position.y+0.5F;
								MyTransform.position=position;
								AjustementModel=0;
								Vector3 spritePosition = Reference.Find("PersoSprite").transform.localPosition;
								spritePosition.y=0.18F;
								Reference.Find("PersoSprite").transform.localPosition=spritePosition;
								Acroupis=false;
							}
						} else{
							// Standing headroom rays start at the capsule top and reach |0.9 -
							// halfHeight| plus 1E-08, which keeps the distance above zero. With
							// height 1 and the airborne vertical scale 1.742374, halfHeight is
							// about 0.871 and the rays reach about 0.029.
							float halfHeight = ((CapsuleCollider) collider).height/2*MyTransform.lossyScale.y;
							float upDistance = 1E-08F+Mathf.Abs(0.9F-halfHeight);
							if(Physics.Raycast(MyTransform.position+new Vector3(0.2F,halfHeight,0),new Vector3(0,1,0),out hit,upDistance,layerMask)) {
							} else
							if(Physics.Raycast(MyTransform.position+new Vector3(-0.2F,halfHeight,0),new Vector3(0,1,0),out hit,upDistance,layerMask)){
							} else
							if(!Physics.Raycast(MyTransform.position+new Vector3(0,halfHeight,0),new Vector3(0,1,0),out hit,upDistance,layerMask)) {
								if(!Grounded&&TimerSautPanique!=0)
									TimerSautPanique=0;
								if(!MyRigidBody.isKinematic){
									Vector3 velocity = MyRigidBody.velocity;
									// An upward speed of 16 against the gravity of -30 set in Main
									// rises for about 0.53 seconds and about 4.3 units, unless
									// drag, release damping or collisions shorten the jump.
									velocity.y=16;
									MyRigidBody.velocity=velocity;
								}
								Grounded=false;
								Jump=false;
								Pente60=false;
								Pente30=false;
								TimerFalling=0;
								if(IndexSourcePas==0){
									CheckSurfaceAndPlaySound(RandomArrayJumpFootBois,RandomArrayJumpFootTerre,RandomArrayJumpFootPlanche,RandomArrayJumpFootMetal,AudioSourcePas01);
									IndexSourcePas=1;
								} else
								if(IndexSourcePas==1){
									CheckSurfaceAndPlaySound(RandomArrayJumpFootBois,RandomArrayJumpFootTerre,RandomArrayJumpFootPlanche,RandomArrayJumpFootMetal,AudioSourcePas02);
									IndexSourcePas=2;
								} else
								if(IndexSourcePas==2){
									CheckSurfaceAndPlaySound(RandomArrayJumpFootBois,RandomArrayJumpFootTerre,RandomArrayJumpFootPlanche,RandomArrayJumpFootMetal,AudioSourcePas03);
									IndexSourcePas=0;
								}
								RandomAudio(RandomArrayJumpVoice,AudioSourceJump);
								FeedbackJump=Instantiate(EmitterJump,MyTransform.position-new Vector3(0,0.6F,0),Quaternion.identity) as GameObject;
							}
						}
		// Jump re-arms on the ground only once the key is released, so holding the key does not
		// repeat jumps. On Pente60-only ground, TimerAnime must also be at least 8.
		if(!JumpKeyboard && !JumpJoypad && Grounded)
			if(TimerAnime>=8 || !Pente60 || Pente30|| Plat)
				Jump=true;
		// Releasing the key while rising multiplies vertical speed by 0.8 each step; ignoring
		// gravity, 16 falls to about 5.2 after five steps.
		if(!MyRigidBody.isKinematic && !JumpKeyboard && !JumpJoypad)
			if(MyRigidBody.velocity.y>0 && !Grounded && !CancelJump){
				Vector3 velocity = MyRigidBody.velocity;
				velocity.y=velocity.y-velocity.y*0.2F;
				MyRigidBody.velocity=velocity;
				if(!(MyRigidBody.velocity.y>0))
					CancelJump=true;
			}
		// AntiSweepPower climbs 0.5 per idle step and reaches 15 after 30 steps; it is zeroed by
		// input or by being airborne. On Pente30 ground it pushes up, while Pente60 and
		// GiroPlateforme ground get a constant downward force of 15.
		if(HorizontalCombo==0){
			if(AntiSweepPower!=15)
				AntiSweepPower=AntiSweepPower+0.5F;
		} else
			AntiSweepPower=0;
		if(!(AntiSweepPower<=15))
			AntiSweepPower=15;
		if(!Grounded)
			AntiSweepPower=0;
		if(Pente30 && Grounded)
			MyRigidBody.AddForce(0,AntiSweepPower,0,ForceMode.Force);
		if(Pente60 || GiroPlateforme)
			MyRigidBody.AddForce(0,-15,0,ForceMode.Force);
		// Pins the body to z 0 after all the position changes above.
		Vector3 finalPosition = MyTransform.position;
		finalPosition.z=0;
		MyTransform.position=finalPosition;
	}
	
	/// <summary>
	/// Null and destroyed objects give false; the second test relies on Unity object equality,
	/// which reports a destroyed object as equal to null. Otherwise the tag is read by reflection,
	/// and GiroPlateforme tags or ObjetPoussable give true, so such objects do not bounce the
	/// player back.
	/// </summary>
	public bool TestSpiderman ( object  TargetTestSpid  ){
		if(TargetTestSpid==null || TargetTestSpid.Equals(null))
			return false;
		else
		if(TestGiroplateforme(GetMember(TargetTestSpid,"tag"))||object.Equals(GetMember(TargetTestSpid,"tag"),"ObjetPoussable"))
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Empties every slot holding Removed, lowering IndexTQP for each, then packs the slots forward
	/// along with their indices. With [A, B, C] and A removed, [self, B, C] becomes [B, B, C], then
	/// [B, C, C], and finally [B, C, self] with IndexTQP at 2. A Removed not found in any slot only
	/// clears TargetTQP. Texture targets are rescanned either way.
	/// </summary>
	public void  UpdateChildCount ( object  Removed  ){
		if(object.Equals(Removed,ArrayTQP[0])|| object.Equals(Removed,ArrayTQP[1])||object.Equals(Removed,ArrayTQP[2])){
			var i = 0;
			for(i=0;(i<=ArrayTQP.Length-1);i=i+1)
				if(object.Equals(ArrayTQP[i],Removed)){
					ArrayTQP[i] = gameObject;
					IndexTQP=IndexTQP-1;
				}
			for(i=0;(i<=ArrayTQP.Length-2);i=i+1)
				if(ArrayTQP[i] == gameObject){
					ArrayTQP[i] = ArrayTQP[i+1];
					IndexTexture[i]=IndexTexture[i+1];
				} else
				if(i!=0 && ArrayTQP[i] == ArrayTQP[i-1]){
					ArrayTQP[i] = ArrayTQP[i+1];
					IndexTexture[i]=IndexTexture[i+1];
				}
			ArrayTQP[ArrayTQP.Length-1] = gameObject;
		} else
			TargetTQP=null;
		UpdateAllTargetTexture();
	}
	
	/// <summary>
	/// With every slot full, the FireBeam child of the oldest slot is told to Delete before the new
	/// object is stored at IndexTQP. That store needs IndexTQP to be below the array length by
	/// then. TQP must be a GameObject, and a null TQP leaves the count unchanged.
	/// </summary>
	public void  AddTQP ( object  TQP  ){
		TargetTQP=TQP;
		if(IndexTQP==ArrayTQP.Length){
			foreach(Transform child in ArrayTQP[0].transform){
				if(child.gameObject.GetComponent("FireBeam")){
					TargetDelet=child.gameObject;
				}
			}
			CallMember(TargetDelet.GetComponent("FireBeam"),"Delete");
			if(TargetTQP!=(null))
				ArrayTQP[IndexTQP] = (GameObject) TargetTQP;
		} else
			ArrayTQP[IndexTQP] = (GameObject) TargetTQP;
		if(IndexTQP<ArrayTQP.Length && TargetTQP!=(null))IndexTQP=IndexTQP+1;
		UpdateAllTargetTexture();
	}
	
	public void  JoystickFire (){
		// Aim ray from the on-screen cursor. When a CustomCursor instance exists, its position is
		// treated as a fraction of the screen and scaled to pixels; otherwise the mouse is used.
		// Only a hit on the PlanPourCliquer collider moves TargetCurseur, to the hit point at z 0.
		Vector3 MousePos = Input.mousePosition;
		if(CustomCursor.instance != null) {
			MousePos = CustomCursor.instance.transform.position;
			MousePos.x = MousePos.x*Screen.width;
			MousePos.y = MousePos.y*Screen.height;
		}
		hits=Physics.RaycastAll(TaregtCam.camera.ScreenPointToRay(MousePos),200);
		if(hits.Length!=0){
			GET=false;
			HitsLegth = hits.Length;
			for(int i=0;(i<HitsLegth);i=i+1)
				if(hits[ i ].collider == TargetRaycast.collider){
					hit = hits[ i ] ;
					GET=true;
					Vector3 curseurPosition = TargetCurseur.transform.position;
					curseurPosition.x=hit.point.x;
					TargetCurseur.transform.position=curseurPosition;
					curseurPosition = TargetCurseur.transform.position;
					curseurPosition.y=hit.point.y;
					TargetCurseur.transform.position=curseurPosition;
					curseurPosition = TargetCurseur.transform.position;
					curseurPosition.z=0;
					TargetCurseur.transform.position=curseurPosition;
				}
		}
		var MousePosition = Vector2.zero;
		if(!CustomCursor.mouseHasMoved) {
			MousePosition = Input.mousePosition;
		}
		else {
			MousePosition = CustomCursor.mousePosition;
		}
		// The aim cursor sits 2 units from the player: angle = atan2(dx, dy) + π/2, x = px -
		// 2cos(angle), y = py + 2sin(angle). A target straight right gives angle π, so the cursor
		// sits 2 to the right with rotation 90. Mouse movement wins, then the aim stick past 0.65;
		// otherwise the stored offset DistanceMem is kept.
		if(MousePosition!=(Vector2) LastMousePosition && CustomCursor.mouseHasMoved){
			float angle = Mathf.Atan2(TargetCurseur.transform.position.x-MyTransform.position.x,TargetCurseur.transform.position.y-MyTransform.position.y)+1.5707964F;
			Vector3 curseurJPosition = TargetCurseurJ.transform.position;
			curseurJPosition.x=MyTransform.position.x-2*Mathf.Cos(angle);
			TargetCurseurJ.transform.position=curseurJPosition;
			curseurJPosition = TargetCurseurJ.transform.position;
			curseurJPosition.y=MyTransform.position.y+2*Mathf.Sin(angle);
			TargetCurseurJ.transform.position=curseurJPosition;
			Vector3 curseurJAngles = TargetCurseurJ.transform.eulerAngles;
			curseurJAngles.z=57.295776F*angle-90;
			TargetCurseurJ.transform.eulerAngles=curseurJAngles;
			DistanceMem=TargetCurseurJ.transform.position-MyTransform.position;
		} else
		if(Mathf.Abs(ViseurHorizontalJoypad)>0.65F || Mathf.Abs(ViseurVerticalJoypad*-1)>0.65F){
			Debug.Log(ViseurHorizontalJoypad+" : "+ViseurVerticalJoypad);
			// The stick's Y value is negated before use, so the same placement formula as the
			// mouse applies.
			float angle = Mathf.Atan2(ViseurHorizontalJoypad,ViseurVerticalJoypad*-1)+1.5707964F;
			Vector3 curseurJPosition = TargetCurseurJ.transform.position;
			curseurJPosition.x=MyTransform.position.x-2*Mathf.Cos(angle);
			TargetCurseurJ.transform.position=curseurJPosition;
			curseurJPosition = TargetCurseurJ.transform.position;
			curseurJPosition.y=MyTransform.position.y+2*Mathf.Sin(angle);
			TargetCurseurJ.transform.position=curseurJPosition;
			Vector3 curseurJAngles = TargetCurseurJ.transform.eulerAngles;
			curseurJAngles.z=57.295776F*angle-90;
			TargetCurseurJ.transform.eulerAngles=curseurJAngles;
			if((TargetCurseurJ.transform.position-MyTransform.position).x==0){
				curseurJPosition = TargetCurseurJ.transform.position;
				curseurJPosition.x=curseurJPosition.x+0.000001F;
				TargetCurseurJ.transform.position=curseurJPosition;
			}
			if((TargetCurseurJ.transform.position-MyTransform.position).y==0){
				curseurJPosition = TargetCurseurJ.transform.position;
				curseurJPosition.y=curseurJPosition.y+0.000001F;
				TargetCurseurJ.transform.position=curseurJPosition;
			}
			DistanceMem=TargetCurseurJ.transform.position-MyTransform.position;
		} else
			TargetCurseurJ.transform.position=MyTransform.position+DistanceMem;
		LastMousePosition=Input.mousePosition;
	}
	
	/// <summary>
	/// The two buttons fire the two projectile types when their counter has reached 50 and the
	/// button was released since the last shot. The projectile spawns 0.2 above or below centre
	/// toward the cursor (the x offset is multiplied by 0) and takes the normalised cursor offset
	/// as its direction. The right-button type also gets Killing set.
	/// </summary>
	public void  MouseFire (){
		if(Input.GetMouseButton(0) && TimerTQP==50 && !StopClic0){
			AnimeFire();
			clone=Instantiate(Bullet,MyTransform.position+new Vector3(Mathf.Sign(TargetCurseurJ.transform.position.x-MyTransform.position.x)*0,Mathf.Sign(TargetCurseurJ.transform.position.y-MyTransform.position.y)*0.2F,0),Quaternion.identity) as GameObject;
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"Direction","Round");
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"VecteurDirection",Vector3.Normalize(MyTransform.TransformDirection(TargetCurseurJ.transform.position-MyTransform.position)));
			StopClic0=true;
			TimerTQP=0;
		}
		if(!Input.GetMouseButton(0))StopClic0=false;
		if(Input.GetMouseButton(1) && TimerTQP2==50 && !StopClic1){
			AnimeFire();
			clone=Instantiate(BadBullet,MyTransform.position+new Vector3(Mathf.Sign(TargetCurseurJ.transform.position.x-MyTransform.position.x)*0,Mathf.Sign(TargetCurseurJ.transform.position.y-MyTransform.position.y)*0.2F,0),Quaternion.identity) as GameObject;
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"Direction","Round");
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"VecteurDirection",Vector3.Normalize(MyTransform.TransformDirection(TargetCurseurJ.transform.position-MyTransform.position)));
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"Killing",true);
			StopClic1=true;
			TimerTQP2=0;
		}
		if(!Input.GetMouseButton(1))StopClic1=false;
	}
	
	/// <summary>
	/// Joypad firing mirrors MouseFire, using HoldTQP latches. The cooldown counters advance only
	/// here, one per step up to 50, and FixedUpdate calls this before MouseFire, so both paths
	/// share them.
	/// </summary>
	public void  TQP (){
		if(GraineVerteJoypad && TimerTQP==50 && HoldTQP==0){
			AnimeFire();
			clone=Instantiate(Bullet,MyTransform.position+new Vector3(Mathf.Sign(TargetCurseurJ.transform.position.x-MyTransform.position.x)*0,Mathf.Sign(TargetCurseurJ.transform.position.y-MyTransform.position.y)*0.2F,0),Quaternion.identity) as GameObject;
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"Direction","Round");
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"VecteurDirection",Vector3.Normalize(MyTransform.TransformDirection(TargetCurseurJ.transform.position-MyTransform.position)));
			HoldTQP=1;
			TimerTQP=0;
		}
		if(TimerTQP!=50)TimerTQP=TimerTQP+1;
		if(!GraineVerteJoypad)HoldTQP=0;
		if(GraineRougeJoypad && TimerTQP2==50 && HoldTQP2==0){
			AnimeFire();
			clone=Instantiate(BadBullet,MyTransform.position+new Vector3(Mathf.Sign(TargetCurseurJ.transform.position.x-MyTransform.position.x)*0,Mathf.Sign(TargetCurseurJ.transform.position.y-MyTransform.position.y)*0.2F,0),Quaternion.identity) as GameObject;
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"Direction","Round");
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"VecteurDirection",Vector3.Normalize(MyTransform.TransformDirection(TargetCurseurJ.transform.position-MyTransform.position)));
			SetMember(clone.GetComponent(typeof(MonoBehaviour)),"Killing",true);
			HoldTQP2=1;
			TimerTQP2=0;
		}
		if(TimerTQP2!=50)TimerTQP2=TimerTQP2+1;
		if(!GraineRougeJoypad)HoldTQP2=0;
	}
	
	/// <summary>
	/// Objects named Feu, Bad Graine or Projectil (or their clones), and xFertileGround, do not
	/// count as walls for the airborne sweep.
	/// </summary>
	public bool IsMeantToCollide ( object  RayCastHit  ){
		string hitName = ((RaycastHit) RayCastHit).collider.gameObject.name;
		if(( hitName== "Feu" ) || ( hitName== "Feu(Clone)" ))
			return false;
		else
		if(( hitName== "Bad Graine" ) || ( hitName== "Bad Graine(Clone)" ))
			return false;
		else
		if(( hitName== "Projectil" ) || ( hitName== "Projectil(Clone)" ))
			return false;
		else
		if(( hitName== "xFertileGround" ))
			return false;
		else
			return true;
	}
	
	/// <summary>
	/// Measures the capsule's half width and half height in world units and rebuilds the hit flags;
	/// TheThing entries persist. Side rays reach the radius plus 0.1, and upward rays reach 0.1
	/// from 90 percent of the half height. Ground rays reach 0.25 from the bottom corners and
	/// centre, and slope rays reach 0.4.
	/// </summary>
	public void  Raycasting (){
		DirMem=LastDirection;
		if(!MyRigidBody.isKinematic)
		{
			if(!(MyRigidBody . velocity . x>=0))
				LastDirection=Vector3.left;
			if(!(MyRigidBody . velocity . x<=0))
				LastDirection=Vector3.right;
		}
		DemiColliderX=((CapsuleCollider) collider).radius*MyTransform.lossyScale.x;
		DemiColliderY=((CapsuleCollider) collider).height/2*MyTransform.lossyScale.y;
		PenteCollision=new GameObject[]{gameObject,gameObject,gameObject};
		var RayCjhit = new RaycastHit();
		ThereIsSomethingHere=new bool[16];
		
		if(Physics.Raycast(MyTransform.position+new Vector3(0,DemiColliderY*0.9F,0),Vector3.left,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)){ThereIsSomethingHere[0]=true;TheThing[0]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position+new Vector3(0,DemiColliderY/2,0),Vector3.left,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)){ThereIsSomethingHere[12]=true;TheThing[12]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position+new Vector3(0,-DemiColliderY/2,0),Vector3.left,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)){ThereIsSomethingHere[13]=true;TheThing[13]=RayCjhit.collider.gameObject;}
		// The bottom side rays count only Pente60 objects whose pivot lies above the capsule
		// bottom.
		if(Physics.Raycast(MyTransform.position+new Vector3(0,-DemiColliderY*1,0),Vector3.left,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)&&TestPente60(RayCjhit.collider.gameObject.tag))
			if(!(RayCjhit.collider.gameObject.transform.position.y<=MyTransform.position.y-DemiColliderY)){ThereIsSomethingHere[1]=true;TheThing[1]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position,Vector3.left,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)){ThereIsSomethingHere[2]=true;TheThing[2]=RayCjhit.collider.gameObject;}
		
		if(Physics.Raycast(MyTransform.position+new Vector3(0,DemiColliderY*0.9F,0),Vector3.right,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)){ThereIsSomethingHere[3]=true;TheThing[3]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position+new Vector3(0,DemiColliderY/2,0),Vector3.right,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)){ThereIsSomethingHere[14]=true;TheThing[14]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position+new Vector3(0,-DemiColliderY/2,0),Vector3.right,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)){ThereIsSomethingHere[15]=true;TheThing[15]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position+new Vector3(0,-DemiColliderY*1,0),Vector3.right,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)&&TestPente60(RayCjhit.collider.gameObject.tag))
			if(!(RayCjhit.collider.gameObject.transform.position.y<=MyTransform.position.y-DemiColliderY)){ThereIsSomethingHere[4]=true;TheThing[4]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position,Vector3.right,out RayCjhit,DemiColliderX+DistanceRayCast,layerMask)){ThereIsSomethingHere[5]=true;TheThing[5]=RayCjhit.collider.gameObject;}
		
		if(Physics.Raycast(MyTransform.position+new Vector3(0.2F,DemiColliderY*0.9F,0),new Vector3(0,1,0),out RayCjhit,DistanceRayCast,layerMask)){ThereIsSomethingHere[6]=true;TheThing[6]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position+new Vector3(-0.2F,DemiColliderY*0.9F,0),new Vector3(0,1,0),out RayCjhit,DistanceRayCast,layerMask)){ThereIsSomethingHere[7]=true;TheThing[7]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position+new Vector3(0,DemiColliderY*0.9F,0),new Vector3(0,1,0),out RayCjhit,DistanceRayCast,layerMask)){ThereIsSomethingHere[8]=true;TheThing[8]=RayCjhit.collider.gameObject;}
		
		if(Physics.Raycast(MyTransform.position-new Vector3(DemiColliderX,DemiColliderY*0.9F,0),new Vector3(0,-1,0),out RayCjhit,0.25F,layerMask)){ThereIsSomethingHere[9]=true;TheThing[9]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position-new Vector3(-DemiColliderX,DemiColliderY*0.9F,0),new Vector3(0,-1,0),out RayCjhit,0.25F,layerMask)){ThereIsSomethingHere[10]=true;TheThing[10]=RayCjhit.collider.gameObject;}
		if(Physics.Raycast(MyTransform.position-new Vector3(0,DemiColliderY*0.9F,0),new Vector3(0,-1,0),out RayCjhit,0.25F,layerMask)){ThereIsSomethingHere[11]=true;TheThing[11]=RayCjhit.collider.gameObject;}
		
		// Slope probes default to the player, so the tag tests below read the player's own tag
		// when nothing is hit.
		if (Physics.Raycast(MyTransform.position-new Vector3(0.2F,DemiColliderY*0.9F,0),new Vector3(0,-1,0),out RayCjhit,0.4F,layerMask))PenteCollision[0]=RayCjhit.collider.gameObject;
		
		if (Physics.Raycast(MyTransform.position-new Vector3(-0.2F,DemiColliderY*0.9F,0),new Vector3(0,-1,0),out RayCjhit,0.4F,layerMask))PenteCollision[2]=RayCjhit.collider.gameObject;
		
		if (Physics.Raycast(MyTransform.position-new Vector3(0,DemiColliderY*0.9F,0),new Vector3(0,-1,0),out RayCjhit,0.4F,layerMask))PenteCollision[1]=RayCjhit.collider.gameObject;
		
		GiroPlateforme=false;
		if( TestGiroplateforme( PenteCollision[ 0 ] . tag ) || TestGiroplateforme( PenteCollision[ 1 ] . tag ) || TestGiroplateforme( PenteCollision[ 2 ] . tag )) 
			GiroPlateforme=true;
		// These flags can combine; standing across a Pente60 edge and flat ground sets both, so
		// several movement tests check Pente60 && !Pente30 && !Plat for steep ground alone.
		if(TestPente60( PenteCollision[ 0 ] .tag)||TestPente60(PenteCollision[1].tag)||TestPente60( PenteCollision [ 2 ].tag))
			Pente60=true;
		else
			Pente60=false;
		if(TestPente30(PenteCollision[0].tag)||TestPente30(PenteCollision[ 1 ].tag)||TestPente30(PenteCollision[2].tag))
			Pente30=true;
		else
			Pente30=false;
		Plat=false;
		if(TestPlat(PenteCollision[0].tag)||TestPlat(PenteCollision[1].tag)||TestPlat(PenteCollision[2].tag))Plat=true;
		// Moving-platform tags also count as flat ground.
		if(TestPlateformeMobile(PenteCollision[0].tag)||TestPlateformeMobile(PenteCollision[ 1 ].tag)||TestPlateformeMobile(PenteCollision[ 2 ].tag))Plat=true;
		LastDirection=DirMem;
	}
	
	/// <summary>
	/// object.Equals compares strings by value, so these tag tests need the exact tag text, case
	/// included.
	/// </summary>
	public bool TestPlat ( object  TargetTag  ){
		if(object.Equals(TargetTag,"Sol Bois") || object.Equals(TargetTag,"Sol Terre") || object.Equals(TargetTag,"Sol Metal") || object.Equals(TargetTag,"Sol Planche"))
			return true;
		else
			return false;
	}
	
	public bool TestPlateformeMobile ( object  TargetTag  ){
		if(object.Equals(TargetTag,"Plateforme Mobile Bois") || object.Equals(TargetTag,"Plateforme Mobile Metal"))
			return true;
		else
			return false;
	}
	
	public bool TestGiroplateforme ( object  TargetTag  ){
		if(object.Equals(TargetTag,"GiroPlateforme Bois") || object.Equals(TargetTag,"GiroPlateforme Metal"))
			return true;
		else
			return false;
	}
	
	public bool TestPente30 ( object  TargetTag  ){
		if(object.Equals(TargetTag,"Pente30 Bois") || object.Equals(TargetTag,"Pente30 Terre") || object.Equals(TargetTag,"Pente30 Metal") || object.Equals(TargetTag,"Pente30 Planche"))
			return true;
		else
			return false;
	}
	
	public bool TestPente60 ( object  TargetTag  ){
		if(object.Equals(TargetTag,"Pente60 Bois") || object.Equals(TargetTag,"Pente60 Terre") || object.Equals(TargetTag,"Pente60 Metal") || object.Equals(TargetTag,"Pente60 Planche"))
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Open interval test: true when cible lies strictly between valeure - marge and valeure +
	/// marge. For example, cible 5, valeure 4 and marge 1 give false.
	/// </summary>
	public bool CompareAvecMarge ( object  Cible  , object  Valeure  , object  Marge  ){
		float cible = System.Convert.ToSingle(Cible);
		float valeure = System.Convert.ToSingle(Valeure);
		float marge = System.Convert.ToSingle(Marge);
		if((cible<(valeure+marge))&&(cible>(valeure-marge)))
			return true;
		else
			return false;
	}
	
	public void  OnCollisionStay ( Collision  collision  ){
		float halfHeight = ((CapsuleCollider) collider).height/2*MyTransform.lossyScale.y;
		// Contacts with moving objects or beams push the character away from the first contact
		// point at speed 3, but only when that point lies between 0.1 above the capsule bottom and
		// 0.1 below its top. Pente60 contacts push it away at any height.
		if( collision.collider.gameObject.GetComponent("Objet Qui Bouge ++") || collision.collider.gameObject.GetComponent("FireBeam") ){
			if(collision.contacts[0].point.y>=MyTransform.position.y - halfHeight + 0.1F)
				if(collision.contacts[0].point.y<=MyTransform.position.y + halfHeight - 0.1F){
					Acceleration=Mathf.Sign(MyTransform.position.x-collision.contacts[0].point.x)*3;
					if(!MyRigidBody.isKinematic){
						Vector3 velocity = MyRigidBody.velocity;
						velocity.x=Acceleration;
						MyRigidBody.velocity=velocity;
					}
				}
		} else
		if(TestPente60(collision.collider.gameObject.tag)){
			Acceleration=Mathf.Sign(MyTransform.position.x-collision.contacts[0].point.x)*3;
			if(!MyRigidBody.isKinematic){
				Vector3 velocity = MyRigidBody.velocity;
				velocity.x=Acceleration;
				MyRigidBody.velocity=velocity;
			}
		}
		// Standing on a moving-platform tag whose pivot is at or below the capsule bottom parents
		// the character, so it rides along. With a PlatformCollisionHandler, it rides only while
		// the FireBeam reached through ReportObjetAPoucer has FadeOut at 0. Otherwise, or on any
		// other surface, the parent is cleared. A collider named Collider ascenceur is not adopted
		// here.
		if(collision.collider.transform.position.y<=MyTransform.position.y - halfHeight)
			if(TestPlateformeMobile(collision.collider.gameObject.tag)){
				if(collision.collider.gameObject.GetComponent("PlatformCollisionHandler")){
					if(System.Convert.ToSingle(GetMember(CallMember(GetMember(collision.collider.gameObject.GetComponent("PlatformCollisionHandler"),"ReportObjetAPoucer"),"GetComponent","FireBeam"),"FadeOut"))==0){
						if(MyTransform.parent!=collision.collider.transform && collision.gameObject.name!="Collider ascenceur")MyTransform.parent=collision.collider.transform;
					} else
					if(MyTransform.parent!=(null))MyTransform.parent=null;
				} else
				if(MyTransform.parent!=collision.collider.transform && collision.gameObject.name!="Collider ascenceur")MyTransform.parent=collision.collider.transform;
			} else
			if(MyTransform.parent!=(null))MyTransform.parent=null;
	}
	
	/// <summary>
	/// Same parenting rule as OnCollisionStay, applied on first contact and without the name
	/// exclusion.
	/// </summary>
	public void  OnCollisionEnter ( Collision  collision  ){
		if(collision.collider.transform.position.y<=MyTransform.position.y - ((CapsuleCollider) collider).height/2*MyTransform.lossyScale.y)
			if(TestPlateformeMobile(collision.collider.gameObject.tag)){
				if(collision.collider.gameObject.GetComponent("PlatformCollisionHandler")){
					if(System.Convert.ToSingle(GetMember(CallMember(GetMember(collision.collider.gameObject.GetComponent("PlatformCollisionHandler"),"ReportObjetAPoucer"),"GetComponent","FireBeam"),"FadeOut"))==0){
						if(MyTransform.parent!=collision.collider.transform)MyTransform.parent=collision.collider.transform;
					} else
					if(MyTransform.parent!=(null))MyTransform.parent=null;
				} else
				if(MyTransform.parent!=collision.collider.transform)MyTransform.parent=collision.collider.transform;
			} else
			if(MyTransform.parent!=(null))MyTransform.parent=null;
	}
	
	/// <summary>
	/// Collects contact normals beyond 0.5 on each axis and logs a death message when contacts push
	/// from opposite sides. It only logs and does not change Dead.
	/// </summary>
	public void  AlternateDeathTest ( object  collision  ){
		NormalArray=new bool[ 4 ];
		foreach(ContactPoint further in ((Collision) collision).contacts){
			if(! (further . normal . y < 0.5F))NormalArray[0]=true;
			if(! (further . normal . y > -0.5F))NormalArray[1]=true;
			if(! (further . normal . x < 0.5F))NormalArray[2]=true;
			if(! (further . normal . x > -0.5F))NormalArray[3]=true;
			Debug.Log(further.normal);
		}
		if(NormalArray[0] && NormalArray[1])Debug.Log("Death : "+ Time.time);
		if(NormalArray[2] && NormalArray[3])Debug.Log("Death : "+ Time.time);
	}
	
	/// <summary>
	/// Crush test: a ray hitting the death mask counts only together with a flag from the opposite
	/// side whose object is not on layer 20. The downward ray pairs with the ceiling flag and the
	/// upward ray with the ground flag. The rightward rays, from centre and offset 0.2 on x, pair
	/// with left-side flags, and the leftward ones with right-side flags. Crouching shortens the
	/// vertical rays from 0.8 to 0.425, and a FireBeam crush sends OnSqueeze to the achievements
	/// instance.
	/// </summary>
	public void  DeathRaycastTest (){
		if(!Acroupis)DistanceDeathCast=0.8F;
		else
			DistanceDeathCast=0.425F;
		if(Physics.Raycast(MyTransform.position,new Vector3(0,-1,0),out hit,DistanceDeathCast,layerMaskDeath)&&ThereIsSomethingHere[8]&&TheThing[8].layer!=20){
			RandomAudio(DeathSound,AudioSourceDeath);
			Dead=true;
			if(hit.collider.gameObject.GetComponent("FireBeam")) OBNORIOAchievements.instance.SendMessage("OnSqueeze");
		}
		if(Physics.Raycast(MyTransform.position,new Vector3(0,1,0),out hit,DistanceDeathCast,layerMaskDeath)&&ThereIsSomethingHere[11]&&TheThing[11].layer!=20){
			RandomAudio(DeathSound,AudioSourceDeath);
			Dead=true;
			if(hit.collider.gameObject.GetComponent("FireBeam")) OBNORIOAchievements.instance.SendMessage("OnSqueeze");
		}
		if(Physics.Raycast(MyTransform.position,new Vector3(1,0,0),out hit,0.2F,layerMaskDeath)&&ThereIsSomethingHere[2]&&TheThing[2].layer!=20){
			RandomAudio(DeathSound,AudioSourceDeath);
			Dead=true;
			if(hit.collider.gameObject.GetComponent("FireBeam")) OBNORIOAchievements.instance.SendMessage("OnSqueeze");
		}
		if(Physics.Raycast(MyTransform.position+new Vector3(0.2F,0,0),new Vector3(1,0,0),out hit,0.2F,layerMaskDeath)&&ThereIsSomethingHere[12]&&TheThing[12].layer!=20){
			RandomAudio(DeathSound,AudioSourceDeath);
			Dead=true;
			if(hit.collider.gameObject.GetComponent("FireBeam")) OBNORIOAchievements.instance.SendMessage("OnSqueeze");
		}
		if(Physics.Raycast(MyTransform.position-new Vector3(0.2F,0,0),new Vector3(1,0,0),out hit,0.2F,layerMaskDeath)&&ThereIsSomethingHere[13]&&TheThing[13].layer!=20){
			RandomAudio(DeathSound,AudioSourceDeath);
			Dead=true;
			if(hit.collider.gameObject.GetComponent("FireBeam")) OBNORIOAchievements.instance.SendMessage("OnSqueeze");
		}
		if(Physics.Raycast(MyTransform.position,new Vector3(-1,0,0),out hit,0.2F,layerMaskDeath)&&ThereIsSomethingHere[5]&&TheThing[5].layer!=20){
			RandomAudio(DeathSound,AudioSourceDeath);
			Dead=true;
			if(hit.collider.gameObject.GetComponent("FireBeam")) OBNORIOAchievements.instance.SendMessage("OnSqueeze");
		}
		if(Physics.Raycast(MyTransform.position+new Vector3(0.2F,0,0),new Vector3(-1,0,0),out hit,0.2F,layerMaskDeath)&&ThereIsSomethingHere[14]&&TheThing[14].layer!=20){
			RandomAudio(DeathSound,AudioSourceDeath);
			Dead=true;
			if(hit.collider.gameObject.GetComponent("FireBeam")) OBNORIOAchievements.instance.SendMessage("OnSqueeze");
		}
		if(Physics.Raycast(MyTransform.position-new Vector3(0.2F,0,0),new Vector3(-1,0,0),out hit,0.2F,layerMaskDeath)&&ThereIsSomethingHere[15]&&TheThing[15].layer!=20){
			RandomAudio(DeathSound,AudioSourceDeath);
			Dead=true;
			if(hit.collider.gameObject.GetComponent("FireBeam")) OBNORIOAchievements.instance.SendMessage("OnSqueeze");
		}
	}
	
	/// <summary>
	/// Footsteps follow the frame of the running or crouched-walk clip. When the frame wraps, the
	/// next step is due at frame 4. After each step, the next is due at frame 13 after one step, 23
	/// after two, 36 after three and 46 after four, alternating gaps of 10 and 13. The surface tag
	/// picks the clip set, wood when nothing is hit, and three sources take turns.
	/// </summary>
	public void  BruitDePas (){
		if(Acroupis)CurrentFrame=Mathf.FloorToInt(TagetAnimation3D.animation["Marche Croupis"].time*TagetAnimation3D.animation["Marche Croupis"].clip.frameRate);
		else
			CurrentFrame=Mathf.FloorToInt(TagetAnimation3D.animation["Course"].time*TagetAnimation3D.animation["Course"].clip.frameRate);
		if(CurrentFrame<PreviousFrame){
			BruitDePasDone=0;
			DeltaFrame=4-CurrentFrame;
			PreviousFrame=CurrentFrame;
		}
		if(CurrentFrame>=(PreviousFrame+DeltaFrame)){
			CurrentSoundArray=RandomArrayCourseBois;
			if(Physics.Raycast(MyTransform.position-new Vector3(0,DemiColliderY*0.9F,0),new Vector3(0,-1,0),out hit,0.4F,layerMask))
				switch(hit.collider.gameObject.tag){
					case "Sol Bois":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisBois;
						else
							CurrentSoundArray=RandomArrayCourseBois;
					break;
					case "Sol Terre":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisTerre;
						else
							CurrentSoundArray=RandomArrayCourseTerre;
					break;
					case "Sol Planche":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisPlanche;
						else
							CurrentSoundArray=RandomArrayCoursePlanche;
					break;
					case "Sol Metal":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisMetal;
						else
							CurrentSoundArray=RandomArrayCourseMetal;
					break;
					case "Pente30 Terre":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisTerre;
						else
							CurrentSoundArray=RandomArrayCourseTerre;
					break;
					case "Pente30 Metal":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisMetal;
						else
							CurrentSoundArray=RandomArrayCourseMetal;
					break;
					case "Pente30 Bois":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisBois;
						else
							CurrentSoundArray=RandomArrayCourseBois;
					break;
					case "Pente30 Planche":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisPlanche;
						else
							CurrentSoundArray=RandomArrayCoursePlanche;
					break;
					case "GiroPlateforme Bois":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisBois;
						else
							CurrentSoundArray=RandomArrayCourseBois;
					break;
					case "GiroPlateforme Metal":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisMetal;
						else
							CurrentSoundArray=RandomArrayCourseMetal;
					break;
					case "Plateforme Mobile Bois":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisBois;
						else
							CurrentSoundArray=RandomArrayCourseBois;
					break;
					case "Plateforme Mobile Metal":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisMetal;
						else
							CurrentSoundArray=RandomArrayCourseMetal;
					break;
					case "Pente60 Bois":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisBois;
						else
							CurrentSoundArray=RandomArrayCourseBois;
					break;
					case "Pente60 Terre":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisTerre;
						else
							CurrentSoundArray=RandomArrayCourseTerre;
					break;
					case "Pente60 Metal":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisMetal;
						else
							CurrentSoundArray=RandomArrayCourseMetal;
					break;
					case "Pente60 Planche":
						if(Acroupis)CurrentSoundArray=RandomArrayAcroupisPlanche;
						else
							CurrentSoundArray=RandomArrayCoursePlanche;
					break;
				}
			if(IndexSourcePas==0){
				RandomAudio(CurrentSoundArray,AudioSourcePas01);
				IndexSourcePas=1;
			} else
			if(IndexSourcePas==1){
				RandomAudio(CurrentSoundArray,AudioSourcePas02);
				IndexSourcePas=2;
			} else
			if(IndexSourcePas==2){
				RandomAudio(CurrentSoundArray,AudioSourcePas03);
				IndexSourcePas=0;
			}
			BruitDePasDone=BruitDePasDone+1;
			NextFrame=(int) (Mathf.FloorToInt(BruitDePasDone/2)*10+Mathf.FloorToInt(BruitDePasDone/2)*13+BruitDePasDone%2*13);
			DeltaFrame=NextFrame-CurrentFrame;
			PreviousFrame=CurrentFrame;
		}
	}
	
	/// <summary>
	/// On entering the Glisse clip, one surface sound plays and a delay of 20 to 40 steps is drawn.
	/// When the delay expires, GlissadeDone clears so a continuing slide plays the sound again;
	/// leaving the slide clears it at once.
	/// </summary>
	public void  SonsDeGlissade (){
		if(TagetAnimation3D.animation.IsPlaying("Glisse")&& !GlissadeDone){
			GlissadeDone=true;
			RandomTimerGlissade=Mathf.RoundToInt(20+Random.value*20);
			CheckSurfaceAndPlaySound(RandomArrayGlisseBois,RandomArrayGlisseTerre,RandomArrayGlissePlanche,RandomArrayGlisseMetal,AudioSourceGlisse);
		}
		if(!(TagetAnimation3D.animation.IsPlaying("Glisse"))&&GlissadeDone){
			TimerGlissade=0;
			GlissadeDone=false;
		}
		if(GlissadeDone)if(TimerGlissade==RandomTimerGlissade){
			TimerGlissade=0;
			GlissadeDone=false;
		} else
			TimerGlissade=TimerGlissade+1;
	}
	
	public void  GestionAnime3D (){
		BruitDePas();
		SonsDeGlissade();
		// Skipped while the REVEIL or dodo clips play.
		if(!TagetAnimation3D.animation.IsPlaying("REVEIL") && !TagetAnimation3D.animation.IsPlaying("dodo")){
			if(Controlable){
				if(!(HorizontalCombo>=0))
					LastDirection=Vector3.left;
				if(!(HorizontalCombo<=0))
					LastDirection=Vector3.right;
				// Turning left adds 20 degrees per step until RotationValue reaches 180, which
				// takes nine steps. Crossing 90 flips TagetRetournement's z scale and nudges its
				// yaw by 10. Turning right undoes both.
				if(LastDirection==(Vector3.left)){
					if(!(RotationValue>=180)){
						Vector3 modelAngles = ModelPerso.transform.eulerAngles;
						modelAngles.y=modelAngles.y+20;
						ModelPerso.transform.eulerAngles=modelAngles;
						RotationValue+=20;
					}
					if(!(RotationValue<90))
						if(TagetRetournement.transform.localScale.z==1){
							Vector3 retournementScale = TagetRetournement.transform.localScale;
							retournementScale.z=-1;
							TagetRetournement.transform.localScale=retournementScale;
							Vector3 retournementAngles = TagetRetournement.transform.eulerAngles;
							retournementAngles.y=retournementAngles.y+10;
							TagetRetournement.transform.eulerAngles=retournementAngles;
						}
				}
				if(LastDirection==(Vector3.right)){
					if(!(RotationValue<=0)){
						Vector3 modelAngles = ModelPerso.transform.eulerAngles;
						modelAngles.y=modelAngles.y-20;
						ModelPerso.transform.eulerAngles=modelAngles;
						RotationValue-=20;
					}
					if(!(RotationValue>90))
						if(TagetRetournement.transform.localScale.z==-1){
							Vector3 retournementScale = TagetRetournement.transform.localScale;
							retournementScale.z=1;
							TagetRetournement.transform.localScale=retournementScale;
							Vector3 retournementAngles = TagetRetournement.transform.eulerAngles;
							retournementAngles.y=retournementAngles.y-10;
							TagetRetournement.transform.eulerAngles=retournementAngles;
						}
				}
			}
			if(Pente60 && !Pente30 && !Plat)((ParticleEmitter)EmitterFumeeGlissade.GetComponent(typeof(ParticleEmitter))).emit=true;
			else
				((ParticleEmitter)EmitterFumeeGlissade.GetComponent(typeof(ParticleEmitter))).emit=false;
			if(!Dead){
				// In the air, clips follow vertical speed: Saut above 10, Saut Culminant above 0,
				// otherwise a falling clip while TimerAnime grows by 1.5 per step up to 50. Chute
				// Mortelle plays once TimerFalling reaches 100.
				if(Pente60 && !Pente30 && !Plat)TagetAnimation3D.animation.CrossFade("Glisse");
				else
				if(!Grounded){
					if(!(MyRigidBody.velocity.y<=10))TagetAnimation3D.animation.Play("Saut");
					else
					if(!(MyRigidBody.velocity.y<=0))TagetAnimation3D.animation.CrossFade("Saut Culminant",0.5F);
					else{
						if(!(TimerAnime>=50))TimerAnime+=1.5F;
						if(TimerFalling>=100)TagetAnimation3D.animation.CrossFade("Chute Mortelle",0.5F);
						else
							TagetAnimation3D.animation.CrossFade("Tombe",0.5F);
					}
				} else{
					// On the ground, the skid clip plays when speed exceeds 4 with no input or
					// with input against motion. After 17 falling steps TimerAnime is 25.5, so
					// landing plays Croupis once and drops it to 21.5; the next step resets it to
					// 0. At the cap of 50, Croupis plays for seven steps.
					if(!(TimerAnime>25) && !(Mathf.Abs(MyRigidBody.velocity.x)<=4) && ((HorizontalCombo==0)||((HorizontalCombo!=0)&&(Mathf.Sign(MyRigidBody.velocity.x)!=Mathf.Sign(HorizontalCombo))))){
						if(Acroupis)TagetAnimation3D.animation.CrossFade("Marche Croupis",.2f);
						else
							TagetAnimation3D.animation.CrossFade("Glisse");
					}
					else
					if(!(TimerAnime>25)&&TimerAnime!=0)TimerAnime=0;
					else
						if(!(TimerAnime<=25)){
							TagetAnimation3D.animation.CrossFade("Croupis",.1f);
							TimerAnime-=4;
						}
						else
							if(!(TimerAnime<=0)){
								if(HorizontalCombo==0||!Controlable)
									if(!Acroupis)TagetAnimation3D.animation.CrossFade("Attente",.2f);
									else
										TagetAnimation3D.animation.CrossFade("Croupis",.2f);
								else
								if(Acroupis)TagetAnimation3D.animation.CrossFade("Marche Croupis",.2f);
								else{
									TagetAnimation3D.animation["Course"].speed=1.5F;
									TagetAnimation3D.animation.CrossFade("Course",.2f);
								}
								TimerAnime-=4;
							}
							else
							if(HorizontalCombo==0||!Controlable){
								TimerAnime=0;
								if(!Acroupis)TagetAnimation3D.animation.CrossFade("Attente",.2f);
								else
									TagetAnimation3D.animation.CrossFade("Croupis",.2f);
							}
							else
							if(Acroupis)TagetAnimation3D.animation.CrossFade("Marche Croupis",.2f);
							else{
								TagetAnimation3D.animation["Course"].speed=1.5F;
								TagetAnimation3D.animation.CrossFade("Course");
							}
				}
			}
		}
	}
	
	public void  AnimeFire (){
		RandomAudio(RandomArrayGraine,AudioSourceGraine);
		// AngleTir is measured from straight up toward the cursor and multiplied by facing, so
		// positive means forward. Sectors of 22.5 degrees on either side of the main directions
		// pick the clip: Haut up to 22.5 degrees, then DevantHaut, Devant, DevantBas, and Bas past
		// 157.5. Negative angles use the Derriere names. Facing left with the cursor to the left
		// gives π/2, so Lance Devant plays additively on layer 2.
		AngleTir=Mathf.Atan2(TargetCurseurJ.transform.position.x-MyTransform.position.x,TargetCurseurJ.transform.position.y-MyTransform.position.y)*LastDirection.x;
		if(!(AngleTir>0) && !(AngleTir<=-0.3926991F))NomAnime="Lance Haut";
		if(!(AngleTir>=-0.3926991F) && !(AngleTir<=-1.1780972F))NomAnime="Lance DerriereHaut";
		if(!(AngleTir>=-1.1780972F) && !(AngleTir<=-1.9634955F))NomAnime="Lance Derriere";
		if(!(AngleTir>=-1.9634955F) && !(AngleTir<=-2.7488937F))NomAnime="Lance DerrierBas";
		if(!(AngleTir>=-2.7488937F) && !(AngleTir<-3.1415927F))NomAnime="Lance Bas";
		if(!(AngleTir>3.1415927F) && !(AngleTir<=2.7488937F))NomAnime="Lance Bas";
		if(!(AngleTir>=2.7488937F) && !(AngleTir<=1.9634955F))NomAnime="Lance DevantBas";
		if(!(AngleTir>=1.9634955F) && !(AngleTir<=1.1780972F))NomAnime="Lance Devant";
		if(!(AngleTir>=1.1780972F) && !(AngleTir<=0.3926991F))NomAnime="Lance DevantHaut";
		if(!(AngleTir>=0.3926991F) && !(AngleTir<0))NomAnime="Lance Haut";
		if(!TagetAnimation3D.animation.IsPlaying(NomAnime)){
			TagetAnimation3D.animation.Rewind(NomAnime);
			TagetAnimation3D.animation[NomAnime].layer=2;
			TagetAnimation3D.animation[NomAnime].blendMode=AnimationBlendMode.Additive;
			TagetAnimation3D.animation.Play(NomAnime);
		}
	}
	
	public void  CheckSurfaceAndPlaySound ( AudioClip[] AudioArrayBois  , AudioClip[] AudioArrayTerre  , AudioClip[] AudioArrayPlanche  , AudioClip[] AudioArrayMetal  , AudioSource TargetAudioSource  ){
		AudioClip[] CurrentAudioArray = null;
		// Wood clips are the default when no ground lies within 0.4 below or the tag is not
		// listed.
		CurrentAudioArray=AudioArrayBois;
		if(Physics.Raycast(MyTransform.position-new Vector3(0,DemiColliderY*0.9F,0),new Vector3(0,-1,0),out hit,0.4F,layerMask))
			switch(hit.collider.gameObject.tag){
				case "Sol Bois":
					CurrentAudioArray=AudioArrayBois;
				break;
				case "Sol Terre":
					CurrentAudioArray=AudioArrayTerre;
				break;
				case "Sol Planche":
					CurrentAudioArray=AudioArrayPlanche;
				break;
				case "Sol Metal":
					CurrentAudioArray=AudioArrayMetal;
				break;
				case "Pente30 Terre":
					CurrentAudioArray=AudioArrayTerre;
				break;
				case "Pente30 Metal":
					CurrentAudioArray=AudioArrayMetal;
				break;
				case "Pente30 Bois":
					CurrentAudioArray=AudioArrayBois;
				break;
				case "Pente30 Planche":
					CurrentAudioArray=AudioArrayPlanche;
				break;
				case "GiroPlateforme Bois":
					CurrentAudioArray=AudioArrayBois;
				break;
				case "GiroPlateforme Metal":
					CurrentAudioArray=AudioArrayMetal;
				break;
				case "Plateforme Mobile Bois":
					CurrentAudioArray=AudioArrayBois;
				break;
				case "Plateforme Mobile Metal":
					CurrentAudioArray=AudioArrayMetal;
				break;
				case "Pente60 Bois":
					CurrentAudioArray=AudioArrayBois;
				break;
				case "Pente60 Terre":
					CurrentAudioArray=AudioArrayTerre;
				break;
				case "Pente60 Metal":
					CurrentAudioArray=AudioArrayMetal;
				break;
				case "Pente60 Planche":
					CurrentAudioArray=AudioArrayPlanche;
				break;
			}
		RandomAudio(CurrentAudioArray,TargetAudioSource);
	}
	
	public void  RandomAudio ( AudioClip[] AudioArray  , AudioSource TargetAudioSource  ){
		// Random.value spans 0 to 1 inclusive, so RoundToInt(value * (n - 1)) yields 0 to n - 1,
		// with the end indices about half as likely. With three clips, values below 0.25 give 0,
		// values from 0.25 to 0.75 give 1 and higher values give 2.
		PlayAudio(Mathf.RoundToInt(Random.value*(AudioArray.Length-1)),AudioArray,TargetAudioSource);
	}
	
	public void  PlayAudio ( int IndexAudio  , AudioClip[] TargetArray  , AudioSource TargetAudioSource  ){
		// A busy source skips the new clip rather than stacking it, which is why footsteps rotate
		// over three sources.
		if(!TargetAudioSource.isPlaying)TargetAudioSource.PlayOneShot(TargetArray[IndexAudio]);
	}
	
	public void  PlayAudio ( AudioClip TargetAudioClip  , AudioSource TargetAudioSource  ){
		if(!TargetAudioSource.isPlaying)TargetAudioSource.PlayOneShot(TargetAudioClip);
	}
	
	/// <summary>
	/// Builds the state FixedUpdate relies on: gravity of -30, ignored layer pairs, extra mask
	/// bits, emitters off, texture slots, and 16 contact slots plus 3 slope slots filled with the
	/// player. It also places the aim cursor 2 units straight up (angle π/2) and stores that offset
	/// in DistanceMem. Physics.gravity is global, so the gravity change affects every body in the
	/// scene.
	/// </summary>
	public void  Main (){
		TagetGrab=gameObject;
		TagetGrab=null;
		ArrayTQP=new GameObject[]{gameObject,gameObject,gameObject};
		Physics.gravity=new Vector3(0,-30,0);
		// These layer pairs stop colliding with each other across the whole scene.
		Physics.IgnoreLayerCollision(14,13,true);
		Physics.IgnoreLayerCollision(14,12,true);
		Physics.IgnoreLayerCollision(14,15,true);
		Physics.IgnoreLayerCollision(12,15,true);
		Physics.IgnoreLayerCollision(13,20,true);
		Physics.IgnoreLayerCollision(13,21,true);
		Physics.IgnoreLayerCollision(15,20,true);
		Physics.IgnoreLayerCollision(15,21,true);
		layerMask=layerMask+(1<<20);
		layerMask=layerMask+(1<<21);
		layerMask=layerMask+(1<<22);
		((ParticleEmitter)EmitterFumeePerso.GetComponent(typeof(ParticleEmitter))).emit=false;
		((ParticleEmitter)EmitterFumeeGlissade.GetComponent(typeof(ParticleEmitter))).emit=false;
		EmitterCollectible02.minSize=0;
		EmitterCollectible02.maxSize=0;
		RareEmitterCollectible02.minSize=0;
		RareEmitterCollectible02.maxSize=0;
		PointeurSurGestion=Reference.Find("WorldOperator");
		TargetTexture=new GameObject[]{gameObject,gameObject,gameObject};
		TargetTextureExtr=new GameObject[]{gameObject,gameObject,gameObject};
		TargetTextureIndex=new int[3];
		TargetRaycast=Reference.Find("PlanPourCliquer");
		TaregtCam=Reference.Find("Main Camera");
		float angle = Mathf.Atan2(0,1)+1.5707964F;
		Vector3 curseurJPosition = TargetCurseurJ.transform.position;
		curseurJPosition.x=transform.position.x-2*Mathf.Cos(angle);
		TargetCurseurJ.transform.position=curseurJPosition;
		curseurJPosition = TargetCurseurJ.transform.position;
		curseurJPosition.y=transform.position.y+2*Mathf.Sin(angle);
		TargetCurseurJ.transform.position=curseurJPosition;
		Vector3 curseurJAngles = TargetCurseurJ.transform.eulerAngles;
		curseurJAngles.z=57.295776F*angle-90;
		TargetCurseurJ.transform.eulerAngles=curseurJAngles;
		DistanceMem=TargetCurseurJ.transform.position-this.transform.position;
		TheThing=new GameObject[]{gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject,gameObject};
		PenteCollision=new GameObject[]{gameObject,gameObject,gameObject};
		layerMaskDeath=layerMaskDeath+(1<<21);
		layerMaskDeath=layerMaskDeath+(1<<22);
		// Initial slide-sound delay of 30 to 70 steps; SonsDeGlissade draws a new one on each
		// slide.
		RandomTimerGlissade=Mathf.RoundToInt(30+Random.value*40);
		TagetAnimation3D.animation["Marche Croupis"].speed=1.5F;
	}
}
