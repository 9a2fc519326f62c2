/*
 * Watches three targets' rigidbodies. It sends ActionTrigger's enter action once when all three
 * become kinematic, and the exit action once when any stops being kinematic.
 */
using UnityEngine;

[System.Serializable]

public class RigidbodyGate : MonoBehaviour {
	
	public GameObject Target1;
	public GameObject Target2;
	public GameObject Target3;
	public GameObject TargetTrigger;	
	private bool DoneExit;
	private bool DoneEnter;
	
	public RigidbodyGate (){
		// Starting true keeps an exit message from firing on the first frame.
		DoneExit = true;
		}
		
	public void Update (){
		if(Target1.rigidbody.isKinematic && Target2.rigidbody.isKinematic && Target3.rigidbody.isKinematic) {
			if(DoneEnter == false) {
				DoneEnter = true;
				 DoneExit = false;
				TargetTrigger.GetComponent("ActionTrigger").SendMessage("AplyEnterAction");
				}	
			} else {
				// The two flags make each message fire only on a change of state, not every frame.
				if(DoneExit == false) {
					DoneExit = true;
					DoneEnter = false;
					TargetTrigger.GetComponent("ActionTrigger").SendMessage("AplyExitAction");
					}		
				}
		}
		
	}
