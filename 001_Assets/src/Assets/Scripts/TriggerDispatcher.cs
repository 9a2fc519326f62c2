/*
 * Keeps four lists of registered GameObjects and calls a named update method on each once per
 * physics step. The Enter and Exit lists use ActionTrigger, the TQP list uses JetEmitterController
 * and the Feu list uses FireSpreader. Other scripts register with the Add methods and leave with
 * the End methods. Each Add skips a target already present, and each End moves the target to the
 * tail and rebuilds the list without it.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TriggerDispatcher : MonoBehaviour {

	
	/// <summary>
	/// One shared loop counter is used by every method here, including methods that other scripts
	/// call from within a dispatched update.
	/// </summary>
	private int i;
	/// <summary>
	/// UnityScript Array lists; Push appends to the end, and == on their object entries compares
	/// references.
	/// </summary>
	private Array TargetArrayEnter = new Array();
	private Array TargetArrayExit = new Array();
	private Array TargetArrayTQP = new Array();
	private Array TargetArrayFeu = new Array();
	private Array TempArray = new Array();
	
	public virtual void FixedUpdate(){
	if(TargetArrayEnter.length !=0)
		{
			i = 0;

			for(;i<TargetArrayEnter.length;i=i+1)
				{
					if(TargetArrayEnter[i]!=null){
					// The method is called by name through UnityRuntimeServices. Null entries are
					// skipped, which covers slots whose objects were destroyed.
					UnityRuntimeServices.Invoke((TargetArrayEnter[i] as GameObject).GetComponent("ActionTrigger"), "EnterUpdate", new object[0], typeof(MonoBehaviour));
				}
				}
		}
		
	if(TargetArrayExit.length !=0)
		{
			i = 0;
			for(;i<TargetArrayExit.length;i=i+1)
				{
					if(TargetArrayExit[i]!=null){
					UnityRuntimeServices.Invoke((TargetArrayExit[i] as GameObject).GetComponent("ActionTrigger"), "ExitUpdate", new object[0], typeof(MonoBehaviour));
					}
				}
		}
		
		if(TargetArrayTQP.length !=0)
		{
			i = 0;

			for(;i<TargetArrayTQP.length;i=i+1)
				{
					if(TargetArrayTQP[i]!=null){
					UnityRuntimeServices.Invoke((TargetArrayTQP[i] as GameObject).GetComponent("JetEmitterController"), "MyFakeUpdate", new object[0], typeof(MonoBehaviour));
					}
				}
		}
		
			if(TargetArrayFeu.length !=0)
		{
			i = 0;
			for(;i<TargetArrayFeu.length;i=i+1)
				{
					if(TargetArrayFeu[i]!=null){
					UnityRuntimeServices.Invoke((TargetArrayFeu[i] as GameObject).GetComponent("FireSpreader"), "FakeUpdate", new object[0], typeof(MonoBehaviour));
					}
				}
		}
				
		
	}
		
		/// <summary>
		/// A linear scan keeps each target at most once; adding an object that is already listed
		/// does nothing.
		/// </summary>
		public virtual void AddFeu (object Target){
		bool Syncro = false;
			if(TargetArrayFeu.length !=0)
			{
			i = 0;
			for(;i<TargetArrayFeu.length;i=i+1)
						{
								if(TargetArrayFeu[i]==Target){
									Syncro = true;
								}
						
						}
			}
						if(!Syncro){TargetArrayFeu.Push(Target);}
			}
				
		public virtual void EndFeu (object Target){
			if(TargetArrayFeu.length !=0 && TargetArrayFeu.length!=1)
			{
			i = 0;
			for(;i<TargetArrayFeu.length;i=i+1)
						{
								// Each match is swapped one slot forward. The moved target is
								// matched again on the next pass, so it bubbles to the tail: for
								// example, [A,T,B] becomes [A,B,T].
								if(TargetArrayFeu[i]==Target && i!=TargetArrayFeu.length-1){
								TargetArrayFeu[i] = TargetArrayFeu[i+1];
								TargetArrayFeu[i+1] = Target;
								}
						
						}
				TempArray = TargetArrayFeu;
				TargetArrayFeu = new Array();
				// If the target reached the tail, every entry but the last is copied into a new
				// list, so [A,B,T] becomes [A,B]; if it was never found, the old list is kept.
				if(TempArray[TempArray.length-1]==Target){
					i=0;
					for(;i<TempArray.length-1;i=i+1){
						TargetArrayFeu.Push(TempArray[i]);
					}
				}else{
					TargetArrayFeu = TempArray;
				}
			}else if(TargetArrayFeu.length ==1)
			{
				// With one entry, the list is cleared only if that entry is the target; an empty
				// list is left as it is.
				if(TargetArrayFeu[0]==Target)
					{
						TargetArrayFeu = new Array();
					}
			}
	
	
	}
	
	
		public virtual void AddTQPTrigger (object Target){
		bool Syncro = false;
			if(TargetArrayTQP.length !=0)
			{
			i = 0;
			for(;i<TargetArrayTQP.length;i=i+1)
						{
								if(TargetArrayTQP[i]==Target){
									Syncro = true;
								}
						
						}
			}
						if(!Syncro){TargetArrayTQP.Push(Target);}
			}
				
		/// <summary>
		/// Uses the same bubble-to-tail removal as EndFeu. JetEmitterController calls it on itself
		/// before destroying itself.
		/// </summary>
		public virtual void EndTQPTrigger (object Target){
			if(TargetArrayTQP.length !=0 && TargetArrayTQP.length!=1)
			{
			i = 0;
			for(;i<TargetArrayTQP.length;i=i+1)
						{
								if(TargetArrayTQP[i]==Target && i!=TargetArrayTQP.length-1){
								TargetArrayTQP[i] = TargetArrayTQP[i+1];
								TargetArrayTQP[i+1] = Target;
								}
						
						}
				TempArray = TargetArrayTQP;
				TargetArrayTQP = new Array();
				if(TempArray[TempArray.length-1]==Target){
				i=0;
				for(;i<TempArray.length-1;i=i+1){
					TargetArrayTQP.Push(TempArray[i]);
				}
				
				}else{
					TargetArrayTQP = TempArray;
				}
			}else if(TargetArrayTQP.length==1 && TargetArrayTQP[0]==Target){TargetArrayTQP = new Array();}
		
		}
				
		public virtual void EndEnterTrigger (object Target){
			if(TargetArrayEnter.length !=0 && TargetArrayEnter.length!=1)
			{
			i = 0;
			for(;i<TargetArrayEnter.length;i=i+1)
						{
								if(TargetArrayEnter[i]==Target && i!=TargetArrayEnter.length-1){
								TargetArrayEnter[i] = TargetArrayEnter[i+1];
								TargetArrayEnter[i+1] = Target;
								}
						
						}
				TempArray = TargetArrayEnter;
				TargetArrayEnter = new Array();
				// Besides a target found at the tail, the last entry is also dropped when it
				// equals the entry before it.
				if(TempArray[TempArray.length-1]==TempArray[TempArray.length-2] || TempArray[TempArray.length-1]==Target){
					i=0;
					for(;i<TempArray.length-1;i=i+1){
						TargetArrayEnter.Push(TempArray[i]);
					}
				}else{
					TargetArrayEnter =TempArray;
				}
			}else if(TargetArrayEnter.length ==1)
			{
				if(TargetArrayEnter[0]==Target)
					{
						TargetArrayEnter = new Array();
					}
			}
	
		
		
		}
		
		public virtual void EndExitTrigger (object Target){
				if(TargetArrayExit.length !=0 && TargetArrayExit.length!=1)
			{
			i = 0;
			for(;i<TargetArrayExit.length;i=i+1)
						{
								if(TargetArrayExit[i]==Target && i!=TargetArrayExit.length-1){
								TargetArrayExit[i] = TargetArrayExit[i+1];
								TargetArrayExit[i+1] = Target;
								}
						
						}
				TempArray = TargetArrayExit;
				TargetArrayExit = new Array();
				// Follows the same rule as EndEnterTrigger, including dropping a tail entry that
				// repeats its neighbour.
				if(TempArray[TempArray.length-1]==TempArray[TempArray.length-2] || TempArray[TempArray.length-1]==Target){
					i=0;
					for(;i<TempArray.length-1;i=i+1){
						TargetArrayExit.Push(TempArray[i]);
					}
				}else{
					TargetArrayExit = TempArray;
				}
			}else if(TargetArrayExit.length ==1)
			{
				if(TargetArrayExit[0]==Target)
					{
						TargetArrayExit = new Array();
					}
			}
	
		}
	
	public virtual void AddEnterTrigger (object Target){
		bool Syncro = false;
			if(TargetArrayEnter.length !=0)
			{
			i = 0;
			for(;i<TargetArrayEnter.length;i=i+1)
						{
								if(TargetArrayEnter[i]==Target){
									Syncro = true;
								}
						
						}
			}
						if(!Syncro){TargetArrayEnter.Push(Target);}
			}
			
	public virtual void AddExitTrigger (object Target){
		bool Syncro = false;
			if(TargetArrayExit.length !=0)
			{
			i = 0;
			for(;i<TargetArrayExit.length;i=i+1)
						{
								if(TargetArrayExit[i]==Target){
									Syncro = true;
								}
						
						}
			}
						if(!Syncro){TargetArrayExit.Push(Target);}


	
	}
		

	
	
	
	public virtual void OnDrawGizmos (){
		// Draws the named icon at this object's position in the editor's scene view.
		Gizmos.DrawIcon(transform.position, "Light Gizmo.tiff");
		}
		
	public virtual void Awake (){
		Main();
	}
		
	public virtual void Main (){
	}


}
