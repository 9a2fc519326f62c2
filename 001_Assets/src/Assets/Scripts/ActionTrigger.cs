/*
 * Runs scripted sequences of level actions when chosen colliders enter or leave this trigger
 * volume. Enters and exits are counted in InDaTrigger. Only the first enter, or the exit that
 * brings the count back to 0, hands this object to the TriggerDispatcher on "TriggerOperator"
 * through AddEnterTrigger or AddExitTrigger. EnterUpdate and ExitUpdate each run one step of their
 * action list per call through UniversalUpdate, and report EndEnterTrigger or EndExitTrigger once
 * the list is done. Other components are reached by member name through the reflection helpers at
 * the end, so renaming a member on those components breaks these calls only at run time.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;
using System;

/// <summary>
/// Each entry of ActionOnEnter pairs with the AssetOnEnter entry at the same position, and the exit
/// arrays pair the same way. idAction picks what is done to that asset, while Description and
/// ValeurNumerique carry a name, text or number for it.
/// </summary>
[System.Serializable]

public class ActionTrigger : MonoBehaviour {
	
	/// <summary>
	/// Checked once in Start against the CurrentIndex read from "WorldOperator", to replay this
	/// trigger for a checkpoint already reached.
	/// </summary>
	public int NextCheckPoint = 666;
	
	public Action[] ActionOnEnter;
	public GameObject[] AssetOnEnter;
	public Action[] ActionOnExit;
	public GameObject[] AssetOnExit;
	
	/// <summary>
	/// Each flag lets one kind of collider count in OnTriggerEnter and OnTriggerExit: the object
	/// named "Perso", seed or projectile clones, an ignited "Feu" object, or any object with a
	/// FireBeam. TriggerSpe lists further specific objects.
	/// </summary>
	public bool TriggerPerso = true;
	public bool TriggerGraine = false;
	public bool TriggerTQP = false;
	public bool TriggerFeu = false;
	public GameObject[] TriggerSpe;
	
	/// <summary>
	/// Position of the next step in each list; UniversalUpdate writes it back after every step, and
	/// EnterUpdate or ExitUpdate rewind it to 0 when the list ends.
	/// </summary>
	private int IndexEnter = 0;
	private int IndexExit = 0;
	
	/// <summary>
	/// Wait counter for steps with idAction above 100; one counter serves both lists.
	/// </summary>
	private int TimerEnter = 0;
	/// <summary>
	/// When set, Start replays only on an exact checkpoint match instead of any index at or beyond
	/// NextCheckPoint.
	/// </summary>
	public bool MonoIndexExeption;
	
	/// <summary>
	/// Gates all collider handling; action 16 on some ActionTrigger flips it at run time.
	/// </summary>
	private bool Activation = true;
	
	/// <summary>
	/// Holds the AudioSource last used by action 29 or 30.
	/// </summary>
	public AudioSource source;
	
	/// <summary>
	/// Net count of enters minus exits. The dispatcher is only involved as the count leaves 0 or
	/// returns to it, so overlapping colliders start each list once.
	/// </summary>
	private int InDaTrigger = 0;
	
	/// <summary>
	/// Lookups cached on first need in the collider handlers and the Aply methods; typed as object,
	/// so they are only used through null checks or the reflection helpers.
	/// </summary>
	private object PointeurSurGestion;
	private object PointeurSurOperator;
	
	/// <summary>
	/// Lets GetMember and SetMember reach private fields too; CallMember looks at public methods
	/// only.
	/// </summary>
	private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	
	/// <summary>
	/// If the world's CurrentIndex shows this checkpoint was reached, an enter is followed at once
	/// by an exit. InDaTrigger ends where it started, while both lists are handed to the dispatcher
	/// (the exit list only if non-empty). Example: NextCheckPoint 3 with CurrentIndex 5 replays
	/// here, unless MonoIndexExeption is set, which needs exactly 3.
	/// </summary>
	public virtual void Start (){
	
		if(Reference.Find("WorldOperator")){
		
			if(MonoIndexExeption){
				// GetComponent(typeof(MonoBehaviour)) takes the first MonoBehaviour on that
				// object, so CurrentIndex must live on that one.
				if(System.Convert.ToDouble(GetMember(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "CurrentIndex")) == NextCheckPoint){
					
					AplyEnterAction();
					AplyExitAction();
				}
			}else if(System.Convert.ToDouble(GetMember(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "CurrentIndex")) >= NextCheckPoint){
				AplyEnterAction();
				AplyExitAction();
			}
		}
	
	}
	
	/// <summary>
	/// One step per call: while steps remain, UniversalUpdate runs the current one. Once IndexEnter
	/// reaches the end, or the list is empty, the index rewinds to 0 and the dispatcher is told
	/// this enter sequence is over.
	/// </summary>
	public virtual void EnterUpdate () {
		if((ActionOnEnter.Length != 0)&&(IndexEnter != ActionOnEnter.Length)){
			UniversalUpdate(ActionOnEnter, AssetOnEnter, IndexEnter);
		
		}else{
		
			IndexEnter = 0;
			CallMember(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "EndEnterTrigger", gameObject);
			
		}
	}
	
	public virtual void ExitUpdate () {
		
		if((ActionOnExit.Length != 0)&&(IndexExit != ActionOnExit.Length)){
			UniversalUpdate(ActionOnExit, AssetOnExit, IndexExit);
		
		}else{
		
			IndexExit = 0;
			CallMember(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "EndExitTrigger", gameObject);
		
		}
	}
	
	/// <summary>
	/// Runs the step at Index on a local copy of the position. Index arrives boxed, so the new
	/// position only reaches IndexEnter or IndexExit through the reference checks at the end. Most
	/// steps advance by one in the same call. A wait step holds the position for several calls, and
	/// an idAction matched by no branch leaves it unchanged, so that entry is met again on the next
	/// call.
	/// </summary>
	public virtual void UniversalUpdate (object ActionArray, object AssetArray, object Index) {
		Action[] actions = (Action[])ActionArray;
		GameObject[] assets = (GameObject[])AssetArray;
		int index = System.Convert.ToInt32(Index);
	
		// Wait step: with idAction 103, TimerEnter goes 0→1→2→3 over three calls; on the fourth it
		// equals 3, resets, and the list moves on, so the step spans idAction - 100 + 1 calls.
		if(actions[index].idAction > 100){
		
			if(TimerEnter != actions[index].idAction - 100){
				TimerEnter++;
			}else{
				
				TimerEnter = 0;
				index = index + 1;
				
			}
		
		}else if(actions[index].idAction == 1){
		
			// Only direct children are visited; each one with a JetEmitterController gets its
			// TimerTQP reset to 0 and is handed to the dispatcher through AddTQPTrigger.
			foreach(Transform child in assets[index].transform){
				
				if(child.gameObject.GetComponent("JetEmitterController")){
					
					SetMember(child.gameObject.GetComponent("JetEmitterController"), "TimerTQP", 0);
					
					CallMember(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "AddTQPTrigger", child.gameObject);
					
				}
			}
			
			index = index + 1;
			
		}else if(actions[index].idAction == 2){
			
			if(assets[index] != null)
				assets[index].animation.Play(actions[index].Description);
			index = index + 1;
		
		}else if(actions[index].idAction == 17){
			
			// Blends into the named clip over one second.
			assets[index].animation.CrossFade(actions[index].Description, 1f);
			index = index + 1;
		
		}else if(actions[index].idAction == 3){
		
			// Plays the clip backwards. If it is stopped, or its time has gone below zero, it
			// restarts from its end at speed -1; if it is still playing, only the direction flips,
			// so it reverses from where it is.
			if((assets[index].animation.IsPlaying(actions[index].Description) == false) || (assets[index].animation[actions[index].Description].time < 0)){
				assets[index].animation[actions[index].Description].speed = -1;
				assets[index].animation[actions[index].Description].time = assets[index].animation[actions[index].Description].length;
				assets[index].animation.Play(actions[index].Description);
			}else{
				assets[index].animation[actions[index].Description].speed = -1;
			}
			
			index = index + 1;
		
		}else if(actions[index].idAction == 4){
			
			// Forward counterpart of action 3, restarting from time 0 when stopped.
			if((assets[index].animation.IsPlaying(actions[index].Description) == false) || (assets[index].animation[actions[index].Description].time < 0)){
				assets[index].animation[actions[index].Description].speed = 1;
				assets[index].animation[actions[index].Description].time = 0f;
				assets[index].animation.Play(actions[index].Description);
			}else{
				assets[index].animation[actions[index].Description].speed = 1;
			}
			
			index = index + 1;
		
		}else if(actions[index].idAction == 5){
			
			// Speed 0 freezes the clip at its current frame without stopping it.
			assets[index].animation[actions[index].Description].speed = 0;
			
			index = index + 1;
			
		}else if(actions[index].idAction == 6){
		
			// When the step destroys this trigger's own object, both of its sequences are first
			// ended with the dispatcher.
			if(assets[index] == gameObject){
				
				CallMember(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "EndEnterTrigger", gameObject);
				CallMember(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "EndExitTrigger", gameObject);
				
			}
			
			// For an object tagged "FeuADelete", each FireSpreader child is ended with the
			// dispatcher. If its PersoToUpdate was set, the player's EnFeu drops by one; EnFeu is
			// read as a double and SetMember converts the result back to the field's type.
			if((assets[index] != null) && (assets[index].gameObject.tag == "FeuADelete")){
			
				foreach(Transform child in assets[index].transform){
					if(child.gameObject.GetComponent("FireSpreader")){
					
						if(System.Convert.ToBoolean(GetMember(child.gameObject.GetComponent("FireSpreader"), "PersoToUpdate")) == true)
							SetMember(Reference.Find("Perso").GetComponent("PlayerController"), "EnFeu", System.Convert.ToDouble(GetMember(Reference.Find("Perso").GetComponent("PlayerController"), "EnFeu")) - 1);
							
						CallMember(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "EndFeu", child.gameObject);
						
					}
				}
			}
			
			// Unity's Destroy takes effect at the end of the frame, so the rest of this step still
			// runs.
			if(assets[index] != null)
				Destroy(assets[index].gameObject);
			index = index + 1;
		
		}else if(actions[index].idAction == 7){
		
			// "me" is overwritten in the stored action with this object's name, so later runs of
			// the list see the name.
			if(actions[index].Description == "me")
				actions[index].Description = gameObject.name;
			
				
			// "Stop" clears the camera's PointeurSurPerso; any other text is looked up through
			// Reference.Find, and its game object is stored there.
			if(actions[index].Description != "Stop"){
				Component CamScript = assets[index].GetComponent("ControleCamera");
				SetMember(CamScript, "PointeurSurPerso", Reference.Find(actions[index].Description).gameObject);
			}else{
				SetMember(assets[index].GetComponent("ControleCamera"), "PointeurSurPerso", null);
			}
			
			index = index + 1;
		
		}else if(actions[index].idAction == 8){
		
			// Toggles the body between kinematic and physics-driven, adding an upward force of 0.1
			// when it is released.
			if(assets[index].rigidbody.isKinematic == true){
				assets[index].rigidbody.isKinematic = false;
				assets[index].rigidbody.AddForce(0, 0.1f, 0);
			}else{
				assets[index].rigidbody.isKinematic = true;
			}
			
			index = index + 1;
		
		}else if(actions[index].idAction == 9){
			
			// Only FireSpreader children not yet ignited are lit and passed to AddFeu, so an
			// already burning child is not registered again.
			foreach(Transform child in assets[index].transform){
				if((child.gameObject.GetComponent("FireSpreader")) && (System.Convert.ToBoolean(GetMember(child.GetComponent("FireSpreader"), "IsIgnited")) == false)){
						
					SetMember(child.GetComponent("FireSpreader"), "IsIgnited", true);
						
					CallMember(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "AddFeu", child.gameObject);
				}
			}
			
			index = index + 1;
			
		}else if(actions[index].idAction == 10){
		
			if(assets[index].GetComponent<HingeJoint>().useMotor == true){
				assets[index].GetComponent<HingeJoint>().useMotor = false;
			}else{
				assets[index].GetComponent<HingeJoint>().useMotor = true;
			}
			
			index = index + 1;
		
		}else if(actions[index].idAction == 11){
		
			Destroy(assets[index].GetComponent<HingeJoint>());
			index = index + 1;
		
		}else if(actions[index].idAction == 12){
		
			// The asset's light and each direct child's light flip independently, so mixed states
			// stay mixed. Example: asset on and child off become asset off and child on.
			if(assets[index].GetComponent<Light>() != null)
				if(assets[index].GetComponent<Light>().enabled == true){
					assets[index].GetComponent<Light>().enabled = false;
				}else{
					assets[index].GetComponent<Light>().enabled = true;
				}
			
			foreach(Transform child in assets[index].transform){
				if(child.gameObject.GetComponent<Light>() != null){
					if(child.gameObject.GetComponent<Light>().enabled == true){
						child.gameObject.GetComponent<Light>().enabled = false;
					}else{
						child.gameObject.GetComponent<Light>().enabled = true;
					}
				}
			}
			
			index = index + 1;
		
		}else if(actions[index].idAction == 13){
		
			// Flips the Controlable flag on the PlayerController of the object found as "Perso".
			if(System.Convert.ToBoolean(GetMember(Reference.Find("Perso").GetComponent("PlayerController"), "Controlable")) == true){
				SetMember(Reference.Find("Perso").GetComponent("PlayerController"), "Controlable", false);
			}else{
				SetMember(Reference.Find("Perso").GetComponent("PlayerController"), "Controlable", true);
			}
			
			index = index + 1;
		
		}else if(actions[index].idAction == 14){
		
			// Chains into another ActionTrigger as if something had entered it, going through that
			// trigger's own InDaTrigger count; action 15 does the same for exit.
			if(assets[index] != null)
				CallMember(assets[index].GetComponent("ActionTrigger"), "AplyEnterAction");
			
			index = index + 1;
		
		}else if(actions[index].idAction == 15){
		
			if(assets[index] != null)
				CallMember(assets[index].GetComponent("ActionTrigger"), "AplyExitAction");
			
			index = index + 1;
			
		}else if(actions[index].idAction == 16){
		
			// Flips Activation on the target trigger, which may be this one. While it is false,
			// that trigger's collider handlers ignore everything, but Start or actions 14 and 15
			// can still start its lists.
			if(System.Convert.ToBoolean(GetMember(assets[index].GetComponent("ActionTrigger"), "Activation")) == true){
				SetMember(assets[index].GetComponent("ActionTrigger"), "Activation", false);
			}else{
				SetMember(assets[index].GetComponent("ActionTrigger"), "Activation", true);
			}
			
			index = index + 1;
			
		}else if(actions[index].idAction == 18){
		
			// Ending step: shows the end menu named by Description, sets the player's Controlable
			// to false, ends both sequences and destroys this trigger. Each lookup is checked
			// first, so a missing object is skipped.
			if(Reference.Find("WorldOperator"))
				CallMember(Reference.Find("WorldOperator").GetComponent("Gestion"), "DisplayEndMenu", actions[index].Description);
			if(Reference.Find("Perso"))
				SetMember(Reference.Find("Perso").GetComponent("PlayerController"), "Controlable", false);
			if(Reference.Find("TriggerOperator")){
				CallMember(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "EndEnterTrigger", gameObject);
				CallMember(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher"), "EndExitTrigger", gameObject);
			}
			
			Destroy(gameObject);
			index = index + 1;
			
		}else if(actions[index].idAction == 19){
			
			SetMember(assets[index].GetComponent("ControleCamera"), "Mode", 0);
			index = index + 1;
			
		}else if(actions[index].idAction == 20){
		
			// Actions 20 and 21 both set Mode 1 and differ only in VitesseEnMode2: 0.075 versus
			// 0.4.
			SetMember(assets[index].GetComponent("ControleCamera"), "Mode", 1);
			SetMember(assets[index].GetComponent("ControleCamera"), "VitesseEnMode2", 0.075f);
			index = index + 1;
			
		}else if(actions[index].idAction == 21){
			
			SetMember(assets[index].GetComponent("ControleCamera"), "Mode", 1);
			SetMember(assets[index].GetComponent("ControleCamera"), "VitesseEnMode2", 0.4f);
			index = index + 1;
			
		}else if(actions[index].idAction == 22){
			
			// Actions 22 to 27 and 38 call a method by name on the first MonoBehaviour of
			// "WorldOperator", passing the asset, Description or ValeurNumerique. CallMember picks
			// the overload whose parameter count and types fit.
			if(Reference.Find("WorldOperator"))
				CallMember(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "UpdateRepop", assets[index].gameObject);
			index = index + 1;
			
		}else if(actions[index].idAction == 23){
			
			if(Reference.Find("WorldOperator"))
				CallMember(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "SwitchMusique", actions[index].Description);
			index = index + 1;
			
		}else if(actions[index].idAction == 24){
			
			if(Reference.Find("WorldOperator"))
				CallMember(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "PlayAudio", actions[index].Description);
			index = index + 1;
			
		}else if(actions[index].idAction == 25){
			
			if(Reference.Find("WorldOperator"))
				CallMember(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "StopAll");
			index = index + 1;
			
		}else if(actions[index].idAction == 26){
		
			if(Reference.Find("WorldOperator"))
				CallMember(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "FadeIn", actions[index].Description, actions[index].ValeurNumerique);
			index = index + 1;
			
		}else if(actions[index].idAction == 27){
		
			if(Reference.Find("WorldOperator"))
				CallMember(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "FadeOut", actions[index].Description, actions[index].ValeurNumerique);
			index = index + 1;
			
		}else if(actions[index].idAction == 28){
		
			// Sets the clip's time to ValeurNumerique seconds before playing it.
			assets[index].animation[actions[index].Description].time = actions[index].ValeurNumerique;
			assets[index].animation.Play(actions[index].Description);
			index = index + 1;
		
		}else if(actions[index].idAction == 29){
		
			// Plays only if silent, so a running sound is not restarted; action 30 stops the
			// source only if it is playing.
			source = assets[index].audio;
			if (source.isPlaying == false){
				source.Play();
			}
			index = index + 1;
		
		}else if(actions[index].idAction == 30){
		
			source = assets[index].audio;
			if (source.isPlaying){
				source.Stop();
			}
			index = index + 1;
		
		}else if(actions[index].idAction == 31){
		
			// Unlike action 12, actions 31 and 32 force the asset and its direct children into one
			// state.
			if(assets[index].GetComponent<Light>() != null)
				assets[index].GetComponent<Light>().enabled = true;
			foreach(Transform child in assets[index].transform){
				if(child.gameObject.GetComponent<Light>() != null){
					child.gameObject.GetComponent<Light>().enabled = true;
				}
			}
			index = index + 1;
		
		}else if(actions[index].idAction == 32){
		
			if(assets[index].GetComponent<Light>() != null)
				assets[index].GetComponent<Light>().enabled = false;
			foreach(Transform child in assets[index].transform){
				if(child.gameObject.GetComponent<Light>() != null){
					child.gameObject.GetComponent<Light>().enabled = false;
				}
			}
			index = index + 1;
		
		}else if(actions[index].idAction == 33){
		
			// The emitter is reached through the FireSpreader's FeedbackFeu member and a
			// reflective GetComponent(Type) call. Continuous emission is turned off here and back
			// on in action 34.
			foreach(Transform child in assets[index].transform){
				if(child.gameObject.GetComponent("FireSpreader")){
					
					((ParticleEmitter)CallMember(GetMember(child.GetComponent("FireSpreader"), "FeedbackFeu"), "GetComponent", typeof(ParticleEmitter))).emit = false;
					
				}
			}
			index = index + 1;
		
		}else if(actions[index].idAction == 34){
		
			foreach(Transform child in assets[index].transform){
				if(child.gameObject.GetComponent("FireSpreader")){
					
					((ParticleEmitter)CallMember(GetMember(child.GetComponent("FireSpreader"), "FeedbackFeu"), "GetComponent", typeof(ParticleEmitter))).emit = true;
					
				}
			}
			index = index + 1;
			
		}else if(actions[index].idAction == 35){
			
			// A one-off burst of 50 particles, apart from any continuous emission.
			assets[index].GetComponent<ParticleEmitter>().Emit(50);

			index = index + 1;
			
		}else if(actions[index].idAction == 36){
		
			// Description holds the scale as text, parsed with the invariant culture so "0.5"
			// reads as one half in any locale. Text that is not a number throws FormatException
			// before the position is advanced.
			AudioSourceHandler.FadeMusicScale(float.Parse(actions[index].Description, System.Globalization.CultureInfo.InvariantCulture), actions[index].ValeurNumerique);
			index = index + 1;
			
		}else if(actions[index].idAction == 37){
		
			AudioSourceHandler.FadeSFXScale(float.Parse(actions[index].Description, System.Globalization.CultureInfo.InvariantCulture), actions[index].ValeurNumerique);
			index = index + 1;
			
		}else if(actions[index].idAction == 38){
		
			if(Reference.Find("WorldOperator"))
				CallMember(Reference.Find("WorldOperator").GetComponent(typeof(MonoBehaviour)), "RewindAndStart", actions[index].Description);
			index = index + 1;
			
		}else if(actions[index].idAction == 39){
		
			// Calls the method named by Description on every script of the asset; a missing
			// receiver is not an error.
			assets[index].SendMessage(actions[index].Description, SendMessageOptions.DontRequireReceiver);
			index = index + 1;
		
		}
		
		// Reference comparisons: if both lists are the same array, both positions move together.
		if(actions == ActionOnEnter)
			IndexEnter = index;
		if(actions == ActionOnExit)
			IndexExit = index;
	}
	
	public virtual void FixedUpdate(){
	
	}
	
	/// <summary>
	/// Delays a player enter while the world's GoRepop or WillGoRepop flag is up. If a flag is up
	/// at the start and the enter list holds a fade step (26 or 27), the count is raised without
	/// informing the dispatcher. The list then does not run, but a later exit still balances the
	/// count. Otherwise the coroutine waits a frame at a time until both flags clear, then
	/// registers the enter.
	/// </summary>
	public virtual IEnumerator DelayedActivation() {
		
		bool HasRepopAction = false;
		
		if(ActionOnEnter.Length > 0){
			if((System.Convert.ToBoolean(GetMember(GameObject.Find("WorldOperator").GetComponent("Gestion"), "GoRepop")) != false) || (System.Convert.ToBoolean(GetMember(GameObject.Find("WorldOperator").GetComponent("Gestion"), "WillGoRepop")) != false)){
				for(int Index = 0; Index < ActionOnEnter.Length; Index++){
					if((ActionOnEnter[Index].idAction == 26)||(ActionOnEnter[Index].idAction == 27)){
						HasRepopAction = true;
					}
				}
			}
		}
		
		if(HasRepopAction){
			InDaTrigger++;
			yield break;
		}
		
		while((System.Convert.ToBoolean(GetMember(Reference.Find("WorldOperator").GetComponent("Gestion"), "GoRepop")) != false) || (System.Convert.ToBoolean(GetMember(Reference.Find("WorldOperator").GetComponent("Gestion"), "WillGoRepop")) != false)){
			yield return null;
		}
		
		AplyEnterAction();
	
	}
	
	/// <summary>
	/// Each matching rule calls AplyEnterAction separately, so a collider that fits several rules,
	/// or appears twice in TriggerSpe, raises InDaTrigger several times.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other) {
		
	
		if(Activation){
		
			// Once the world object is known, player enters go through DelayedActivation; without
			// it they register at once.
			if((PointeurSurGestion == null)&&(Reference.Find("WorldOperator"))){
				PointeurSurGestion = Reference.Find("WorldOperator");
			}
			
			if(PointeurSurGestion != null){
				if ((other.gameObject.name == "Perso")&&(TriggerPerso)){
					StartCoroutine(DelayedActivation());
				}
			}else{
				if ((other.gameObject.name == "Perso")&&(TriggerPerso)){
					AplyEnterAction();
				}
			}
			
			
			// Seeds and projectiles are matched by their exact clone names. The trigger links
			// itself into the projectile's TriggerToUpdate before the enter.
			if((other.gameObject.name == "Bad Graine(Clone)")||(other.gameObject.name == "Projectil(Clone)"))
				if (TriggerGraine){ 
					SetMember(other.gameObject.GetComponent("Projectil"), "TriggerToUpdate", gameObject);
					AplyEnterAction();
				}
			
			if ((other.gameObject.name == "Feu") && (System.Convert.ToBoolean(GetMember(other.gameObject.GetComponent("FireSpreader"), "IsIgnited")) == true) && (TriggerFeu)){
				AplyEnterAction();
			}
			
			if((TriggerTQP) && (other.gameObject.GetComponent("FireBeam"))){
				
				SetMember(other.gameObject.GetComponent("FireBeam"), "TriggerToUpdate", gameObject);
				
				AplyEnterAction();
				
			}
			
			for (int Trap = 0; Trap < TriggerSpe.Length; Trap++){
				if((TriggerSpe[Trap] != null) && (other.gameObject == TriggerSpe[Trap].gameObject))
					AplyEnterAction();
			}
		
		}
	
	}
	
	/// <summary>
	/// Mirrors OnTriggerEnter, with two differences. A player exit during GoRepop or WillGoRepop is
	/// ignored rather than delayed. Projectile and beam links are cleared instead of set.
	/// </summary>
	public virtual void OnTriggerExit(Collider other) {
		
	
		if(Activation){
			if(PointeurSurGestion == null && Reference.Find("WorldOperator")){
				PointeurSurGestion = Reference.Find("WorldOperator");
			}
			
			if(PointeurSurGestion != null){
				if ((other.gameObject.name == "Perso")&&(TriggerPerso)&&(System.Convert.ToBoolean(GetMember(Reference.Find("WorldOperator").GetComponent("Gestion"), "GoRepop")) == false)&&(System.Convert.ToBoolean(GetMember(Reference.Find("WorldOperator").GetComponent("Gestion"), "WillGoRepop")) == false)){
					AplyExitAction();
				}
			}else {
				if((other.gameObject.name == "Perso")&&(TriggerPerso)){
					AplyExitAction();
				}
			}
			
			if((other.gameObject.name == "Bad Graine(Clone)")||(other.gameObject.name == "Projectil(Clone)")){
				if (TriggerGraine){ 
				
					SetMember(other.gameObject.GetComponent("Projectil"), "TriggerToUpdate", null);
					AplyExitAction();
				}
			}
			
			if ((other.gameObject.name == "Feu") && (System.Convert.ToBoolean(GetMember(other.gameObject.GetComponent("FireSpreader"), "IsIgnited")) == true) && (TriggerFeu)){
				AplyExitAction();
			}
			
			if((TriggerTQP) && (other.gameObject.GetComponent("FireBeam"))){
			
				SetMember(other.gameObject.GetComponent("FireBeam"), "TriggerToUpdate", null);
				
				AplyExitAction();
				
			}
			
			for (int Trap = 0; Trap < TriggerSpe.Length; Trap++){
				if((TriggerSpe[Trap] != null) && (other.gameObject == TriggerSpe[Trap].gameObject))
					AplyExitAction();
			}
			
		}
	
	}
	
	/// <summary>
	/// Only the first of overlapping enters reaches AddEnterTrigger; later ones just raise the
	/// count. The dispatcher is fetched by component name from the cached operator object on every
	/// call.
	/// </summary>
	public virtual void AplyEnterAction() {
		if(PointeurSurOperator == null && Reference.Find("TriggerOperator")){
			PointeurSurOperator = Reference.Find("TriggerOperator");
		}
		
		if(InDaTrigger == 0)
			CallMember(CallMember(PointeurSurOperator, "GetComponent", "TriggerDispatcher"), "AddEnterTrigger", gameObject);
			
		InDaTrigger++;
		
	}
	
	/// <summary>
	/// Lowers the count, and when it returns to 0 hands the exit list to AddExitTrigger; an empty
	/// exit list is not handed over. Example: two colliders enter (1, 2), one leaves (1) with no
	/// effect, and the second leaves (0), so the exit list is handed over.
	/// </summary>
	public virtual void AplyExitAction() {
		
		if(PointeurSurOperator == null && Reference.Find("TriggerOperator")){
			PointeurSurOperator = Reference.Find("TriggerOperator");
		}
		
		InDaTrigger--;
		
		if((ActionOnExit.Length != 0)&&(InDaTrigger == 0)){
			CallMember(CallMember(PointeurSurOperator, "GetComponent", "TriggerDispatcher"), "AddExitTrigger", gameObject);
		}
		
	}
	
	public virtual void OnDrawGizmos(){
		// Unity looks up this icon file by name in the project's Gizmos folder; drawn in the
		// editor only.
		Gizmos.DrawIcon (transform.position, "Trigger.jpg");
	}
	
	public virtual void Awake () {
		Main();
	}
	
	public virtual void Main () {
		// Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts pass through this volume.
		gameObject.layer = 2;
	}
	
	/// <summary>
	/// Tries a field first, then a property of the same name. If neither exists, GetProperty
	/// returns null and the call throws NullReferenceException.
	/// </summary>
	private static object GetMember(object target, string name) {
		FieldInfo field = target.GetType().GetField(name, MemberFlags);
		if(field != null)
			return field.GetValue(target);
		return target.GetType().GetProperty(name, MemberFlags).GetValue(target, null);
	}
	
	/// <summary>
	/// Converts the value to the member's type first, so passing int 0 into a float field stores
	/// 0f.
	/// </summary>
	private static void SetMember(object target, string name, object value) {
		FieldInfo field = target.GetType().GetField(name, MemberFlags);
		if(field != null){
			field.SetValue(target, ConvertTo(value, field.FieldType));
			return;
		}
		PropertyInfo property = target.GetType().GetProperty(name, MemberFlags);
		property.SetValue(target, ConvertTo(value, property.PropertyType), null);
	}
	
	/// <summary>
	/// Skips generic methods such as GetComponent&lt;T&gt;, then matches public instance methods by
	/// name, argument count and Fits on each argument, invoking the first that fits in GetMethods
	/// order. Example: GetComponent called with a string skips GetComponent(Type), because a string
	/// is neither a Type nor headed for a primitive parameter. Throws MissingMethodException when
	/// nothing fits.
	/// </summary>
	private static object CallMember(object target, string name, params object[] args) {
		foreach(MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)){
			if(method.Name != name || method.ContainsGenericParameters)
				continue;
			ParameterInfo[] parameters = method.GetParameters();
			if(parameters.Length != args.Length)
				continue;
			bool fits = true;
			object[] values = new object[args.Length];
			for(int i = 0; i < args.Length && fits; i++){
				fits = Fits(args[i], parameters[i].ParameterType);
				if(fits)
					values[i] = ConvertTo(args[i], parameters[i].ParameterType);
			}
			if(fits)
				return method.Invoke(target, values);
		}
		throw new MissingMethodException(target.GetType().Name, name);
	}
	
	/// <summary>
	/// Null fits only reference types. A primitive parameter accepts any IConvertible, so a double
	/// can go to a float parameter; a string passes too and is parsed later by ChangeType.
	/// </summary>
	private static bool Fits(object value, System.Type type) {
		if(value == null)
			return !type.IsValueType;
		return type.IsInstanceOfType(value) || (type.IsPrimitive && value is System.IConvertible);
	}
	
	/// <summary>
	/// Leaves null, already matching and non-convertible values as they are; the rest go through
	/// Convert.ChangeType, which throws if the conversion fails.
	/// </summary>
	private static object ConvertTo(object value, System.Type type) {
		if(value == null || type.IsInstanceOfType(value) || !(value is System.IConvertible))
			return value;
		return System.Convert.ChangeType(value, type);
	}
}
