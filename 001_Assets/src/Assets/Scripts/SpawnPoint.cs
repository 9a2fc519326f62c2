using UnityEngine;

[System.Serializable]
public class SpawnPoint : MonoBehaviour {
	private GameObject PointeurSurPerso;
	private GameObject PointeurSurCamera;
	private bool SpawnReady = false;
	
	public virtual void Awake (){
		Main();
		if(!Reference.Find("WorldOperator") || Application.loadedLevelName == "Level_12_Welnoto"){
			SpawnReady = true;
		}
		AudioSourceHandler.UpdateSources();
	}
	
	public virtual void Update (){
		bool Temp = true;
		if(Application.isLoadingLevel == false && SpawnReady == Temp){
			PointeurSurPerso = Reference.Find("Perso");
			PointeurSurCamera = Reference.Find("CAMERA");
			if(Reference.Find("WorldOperator") != null){
				(Reference.Find("WorldOperator").GetComponent("Gestion") as Gestion).GetPerso(PointeurSurPerso);
			}
			Destroy(gameObject);
		}
	}
	
	public virtual void Spawn (){
		SpawnReady = true;
	}
	
	public virtual void Main (){
		if(Reference.Find("RenderToTexture")){
			float Temp = Reference.Find("RenderToTexture").transform.eulerAngles.y + 180;
			Vector3 Temp2 = Reference.Find("RenderToTexture").transform.eulerAngles;
			float TempBis;
			Vector3 TempBis2;
			TempBis2 = Temp2;
			TempBis2.y = TempBis = Temp;
			Vector3 TempTer;
			Reference.Find("RenderToTexture").transform.eulerAngles = TempTer = TempBis2;
		}
	}
}
