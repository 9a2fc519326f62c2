/*
 * Drives a jet effect that grows a FireBeam along a beam object and retires once the beam has
 * covered it. MyFakeUpdate runs only when TriggerDispatcher calls it from its FixedUpdate while
 * this object is registered there, so FixedUpdate here stays empty. Each call does nothing unless
 * TypeScale is set. The FireBeam is reached through the first MonoBehaviour found on LikedPoutre
 * or its children. When the beam reaches its end, this object unregisters itself from the
 * dispatcher and is destroyed.
 */
using UnityEngine;

[System.Serializable]

public class JetEmitterController : MonoBehaviour {
	
	public GameObject LikedPoutre;
	public GameObject LikedGraph;
	public GameObject LikedEmitter;
	
	public bool TypeScale = false;
	
	public Texture SecondTexture;
	public Texture TextureJet1;
	public Texture TextureJet2;
	public GameObject LikedCone;
	public GameObject LikedJet;
	/// <summary>
	/// The value -666 marks the timer as idle; the timed texture and emitter steps below run only
	/// while it holds another value.
	/// </summary>
	private int TimerTQP = -666;
	
	private GameObject clone;
	
	public virtual void FixedUpdate (){
	
	}
	
	public virtual void MyFakeUpdate (){
		if(TypeScale){
		if(TimerTQP != -666){
			
				int NrBis = Mathf.FloorToInt((((TimerTQP%4F))));
				if(NrBis == 0){LikedCone.renderer.material.mainTexture = TextureJet1;}else if(NrBis == 2){LikedCone.renderer.material.mainTexture = TextureJet2;}
				
				if(TimerTQP == 0){
				clone = (GameObject)Instantiate(LikedEmitter, LikedGraph.transform.position, LikedEmitter.transform.rotation);
				LikedGraph.renderer.enabled = true;
				LikedCone.renderer.enabled = true;
				(LikedJet.GetComponent(typeof(ParticleEmitter))as ParticleEmitter).emit =true;
				}
				if(TimerTQP == 20){
				clone = (GameObject)Instantiate(LikedEmitter, LikedGraph.transform.position, LikedEmitter.transform.rotation);
				LikedGraph.renderer.material.mainTexture = SecondTexture;
				}
				
				if(TimerTQP == 40){
				TimerTQP = -666;
				clone = (GameObject)Instantiate(LikedEmitter, LikedGraph.transform.position, LikedEmitter.transform.rotation);
				LikedCone.renderer.enabled = false;
				(LikedJet.GetComponent(typeof(ParticleEmitter))as ParticleEmitter).emit =false;
				if((((LikedPoutre.GetComponentInChildren(typeof(MonoBehaviour)) as MonoBehaviour).gameObject).GetComponent("FireBeam") as FireBeam).Go==false){
				((((LikedPoutre.GetComponentInChildren(typeof(MonoBehaviour)) as MonoBehaviour).gameObject).GetComponent("FireBeam")) as FireBeam).Go = true;
				
		}
				}
				
					if(
					TimerTQP<40 && TimerTQP != -666){TimerTQP += 1;}
		}
		// While the FireBeam's Go flag is set, its ScaleUpdate runs once for each dispatcher tick.
		if(((((LikedPoutre.GetComponentInChildren(typeof(MonoBehaviour)) as MonoBehaviour).gameObject).GetComponent("FireBeam")) as FireBeam).Go ==true){
	((((LikedPoutre.GetComponentInChildren(typeof(MonoBehaviour)) as MonoBehaviour).gameObject).GetComponent("FireBeam")) as FireBeam).ScaleUpdate();
	}
	
	
		// The limit is the beam object's local y scale times its BoxCollider height; for example,
		// a scale of 2 and a size of 1.5 give 3. Once DistancePoutre falls to that limit, the beam
		// drops its target.
		if((((LikedPoutre.GetComponentInChildren(typeof(MonoBehaviour)) as MonoBehaviour).gameObject).GetComponent("FireBeam") as FireBeam).DistancePoutre<=((LikedPoutre.GetComponentInChildren(typeof(MonoBehaviour)) as MonoBehaviour).gameObject).transform.localScale.y*(((LikedPoutre.GetComponentInChildren(typeof(MonoBehaviour)) as MonoBehaviour).gameObject).collider as BoxCollider).size.y){
			
			(((LikedPoutre.GetComponentInChildren(typeof(MonoBehaviour)) as MonoBehaviour).gameObject).GetComponent("FireBeam")as FireBeam).ObjetAPoucer = null;
			(Reference.Find("TriggerOperator").GetComponent("TriggerDispatcher") as TriggerDispatcher).EndTQPTrigger(this.gameObject);
			// Unregistering before Destroy stops the dispatcher from calling this component again
			// on later ticks.
			Destroy(gameObject);
	}
	}
	}
	
	public virtual void OnTriggerEnter (Collider other){
	}
	
	public virtual void OnTriggerExit (){
	

	}
	
	public virtual void Awake (){
		Main();
	}
	
	public virtual void Main (){
	// Each effect is hidden and the jet emitter is stopped at Awake, with null checks so that
	// unassigned links are skipped.
	if(LikedGraph!=null){LikedGraph.renderer.enabled = false;}
	if(LikedCone!=null){LikedCone.renderer.enabled = false;}
	if(LikedJet!=null){(LikedJet.GetComponent(typeof(ParticleEmitter))as ParticleEmitter).emit =false;}
	}
}
