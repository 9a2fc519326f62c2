/*
 * Marks the point where the player's session is set up after a level loads. Awake turns the
 * RenderToTexture object 180 degrees around y and decides whether spawning may proceed. Update
 * then waits until no level is loading and hands the player object to Gestion once. Spawn lets
 * other code release the wait.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPoint : MonoBehaviour {
	private GameObject PointeurSurPerso;
	private GameObject PointeurSurCamera;
	private bool SpawnReady = false;
	
	public virtual void Awake (){
		Main();
		// Spawning proceeds at once when there is no WorldOperator or in the named level.
		// Otherwise it waits for Spawn.
		if(!Reference.Find("WorldOperator") || Application.loadedLevelName == "Level_12_Welnoto"){
			SpawnReady = true;
		}
		AudioSourceHandler.UpdateSources();
	}
	
	public virtual void Update (){
		if(Application.isLoadingLevel == false && SpawnReady){
			PointeurSurPerso = Reference.Find("Perso");
			PointeurSurCamera = Reference.Find("CAMERA");
			if(Reference.Find("WorldOperator") != null){
				(Reference.Find("WorldOperator").GetComponent("Gestion") as Gestion).GetPerso(PointeurSurPerso);
			}
			// Destroying itself makes the hand-off happen only once.
			Destroy(gameObject);
		}
	}
	
	public virtual void Spawn (){
		SpawnReady = true;
	}
	
	public virtual void Main (){
		if(Reference.Find("RenderToTexture")){
			Vector3 angles = Reference.Find("RenderToTexture").transform.eulerAngles;
			angles.y += 180;
			Reference.Find("RenderToTexture").transform.eulerAngles = angles;
		}
	}
}
