/*
 * Works out how a player-named capsule collider touching this box collider should be placed and
 * what state its controller script gets. Each trigger entry rebuilds the box's four world corners,
 * sorts them by height and takes the line through the top corner and one neighbour as the surface
 * slope. It classifies the player's side as "Droite", "Gauche", "Bas" or "Haut", runs DeathTest,
 * then snaps or pushes the player and writes fields on its script and on mover components. Every
 * cross-object access goes through the reflection helpers at the end, so member names must match
 * exactly.
 */
using System.Reflection;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class PlatformCollisionHandler : MonoBehaviour {
	/// <summary>
	/// Main sets this to this object when unassigned; its handler's corners and its FireBeam or
	/// "Objet Qui Bouge ++" component are updated on contact.
	/// </summary>
	public GameObject ReportObjetAPoucer;
	private int i;
	private Vector3 RelativeUp;
	private Vector3 RelativeSide;
	private Vector3 EpaisseurUp;
	private Vector3 EpaisseurSide;
	private Vector3 TargetPosition;
	private Vector3 Corner1Position;
	private Vector3 Corner2Position;
	private Vector3 Corner3Position;
	private Vector3 Corner4Position;
	/// <summary>
	/// Holds four corners sorted ascending by y after UpdateCornerPosition, so CornerAt(0) is
	/// lowest and CornerAt(3) highest; it starts empty, so CornerAt fails before the first update.
	/// </summary>
	public Array PosCornerArray = new Array();
	private Vector3 FirstCorner;
	private Vector3 SecondCorner;
	/// <summary>
	/// Slope of the surface line; UpdateCornerPosition forces it to 0 when the two corners' x
	/// differ by less than 0.001 or the slope is within ±0.001.
	/// </summary>
	private float CoefDir;
	private string ScriptName = "PlayerController";
	private bool Dead;
	private bool SameParent;
	private bool[] ProxyArrayCollision = new bool[16];
	private int[] ProxyArrayLayer = new int[16];
	private float ProjectionYDeTargetSup;
	private float ProjectionYDeTargetInf;
	private float DemiColliderOtherX;
	private float DemiColliderOtherY;
	/// <summary>
	/// Starts empty and keeps its last value when none of the classification branches match.
	/// </summary>
	private string WhereIsPerso = string.Empty;
	
	/// <summary>
	/// Only a collider named "Perso" on an object in layer 22 or 10 is handled; the collider must
	/// be a CapsuleCollider, since the casts below throw otherwise.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		if (other.name == "Perso" && (gameObject.layer == 22 || gameObject.layer == 10)){
			UpdateCornerPosition(other);
			// Half extents in world units, e.g. radius 0.5 on x scale 2 gives 1.
			DemiColliderOtherX = ((CapsuleCollider)other).radius * other.transform.lossyScale.x;
			DemiColliderOtherY = ((CapsuleCollider)other).height / 2 * other.transform.lossyScale.y;
			// Evaluates the surface line y = CoefDir·x + (FirstCorner.y − CoefDir·FirstCorner.x)
			// at the player's x, shifted by half its width toward the slope; e.g. CoefDir 0.5,
			// FirstCorner (2,3), x 4, half width 1 gives 0.5·5 + 2 = 4.5. The next line uses the
			// lowest corner for the intercept instead.
			ProjectionYDeTargetSup = CoefDir * (TargetPosition.x + Mathf.Sign(CoefDir) * DemiColliderOtherX) + (FirstCorner.y - CoefDir * FirstCorner.x);
			ProjectionYDeTargetInf = CoefDir * (TargetPosition.x + Mathf.Sign(CoefDir) * DemiColliderOtherX) + (CornerAt(0).y - CoefDir * CornerAt(0).x);
			// Horizontal tests win over vertical ones; the 0.2 margin applies to x, and the
			// vertical tests use 80% of the half height.
			if (TargetPosition.x - 0.2f <= FirstCorner.x && TargetPosition.x - 0.2f <= SecondCorner.x){WhereIsPerso = "Droite";} else if (TargetPosition.x + 0.2f >= FirstCorner.x && TargetPosition.x + 0.2f >= SecondCorner.x){WhereIsPerso = "Gauche";}
			else if (TargetPosition.y - DemiColliderOtherY * 0.8f <= ProjectionYDeTargetInf || TargetPosition.y + DemiColliderOtherY * 0.8f <= ProjectionYDeTargetInf){WhereIsPerso = "Bas";}
			else if (TargetPosition.y - DemiColliderOtherY * 0.8f >= ProjectionYDeTargetSup || TargetPosition.y + DemiColliderOtherY * 0.8f >= ProjectionYDeTargetSup){WhereIsPerso = "Haut";}
			// The player's Dead flag may be set by DeathTest, so it is read back from the script
			// rather than kept locally.
			Dead = false;
			DeathTest(other);
			Dead = System.Convert.ToBoolean(GetMember(other.GetComponent(ScriptName), "Dead"));
			// Reclassifies with a simpler vertical test, so a player at or below the upper line is
			// now "Haut"; otherwise the earlier result stands.
			if (TargetPosition.x - 0.2f <= FirstCorner.x && TargetPosition.x - 0.2f <= SecondCorner.x){WhereIsPerso = "Droite";} else if (TargetPosition.x + 0.2f >= FirstCorner.x && TargetPosition.x + 0.2f >= SecondCorner.x){WhereIsPerso = "Gauche";}
			else if (TargetPosition.y <= ProjectionYDeTargetSup){WhereIsPerso = "Haut";}
			if (!Dead){
				// Launches the player along the box's up axis, e.g. RelativeUp (0,1,0) with
				// SpeedPoutre 2 gives Ejection (0,6,0); an upward launch clears Grounded.
				if (gameObject.layer == 10){
					SetMember(other.gameObject.GetComponent(ScriptName), "Ejection", RelativeUp * 3 * System.Convert.ToSingle(GetMember(gameObject.GetComponent("FireBeam"), "SpeedPoutre")));
					if (((Vector3)GetMember(other.gameObject.GetComponent(ScriptName), "Ejection")).y > 0){SetMember(other.gameObject.GetComponent(ScriptName), "Grounded", false);}
					SetMember(other.gameObject.GetComponent(ScriptName), "JumpValue", 0);
				}
				if (gameObject.layer == 22){
					// Grounds the player and hands it the line's slope, intercept and top-corner
					// height so its script can follow the slope.
					if (WhereIsPerso == "Haut"){
						SetMember(other.gameObject.GetComponent(ScriptName), "Grounded", true);
						SetMember(other.gameObject.GetComponent(ScriptName), "JumpValue", 666);
						SetMember(other.gameObject.GetComponent(ScriptName), "CoefDirDiagonal", CoefDir);
						SetMember(other.gameObject.GetComponent(ScriptName), "OrdoneDiagonal", FirstCorner.y - CoefDir * FirstCorner.x);
						SetMember(other.gameObject.GetComponent(ScriptName), "LimiteDiagonal", FirstCorner.y);
						// Tries the line at the player's edge; if that point lies below the top
						// corner, the shift is undone and the player's centre x is used. For
						// example, with CoefDir −1, FirstCorner (0,1) and x 0.5 shifted to −0.5,
						// the line gives 1.5, so y becomes 1.5 plus half height.
						TargetPosition.x += Mathf.Sign(CoefDir) * DemiColliderOtherX;
						if (FirstCorner.y + CoefDir * (TargetPosition.x - FirstCorner.x) >= FirstCorner.y){
							Vector3 position = other.transform.position;
							position.y = FirstCorner.y + CoefDir * (TargetPosition.x - FirstCorner.x) + DemiColliderOtherY;
							other.transform.position = position;
						} else {
							TargetPosition.x -= Mathf.Sign(CoefDir) * DemiColliderOtherX;
							Vector3 position = other.transform.position;
							position.y = FirstCorner.y + CoefDir * (TargetPosition.x - FirstCorner.x) + DemiColliderOtherY;
							other.transform.position = position;
						}
						// From here CornerAt reads the reporting object's corners, not this box's.
						InvokeMember(ReportObjetAPoucer.GetComponent("PlatformCollisionHandler"), "UpdateCornerPosition", other);
						PosCornerArray = (Array)GetMember(ReportObjetAPoucer.GetComponent("PlatformCollisionHandler"), "PosCornerArray");
						if (ReportObjetAPoucer.GetComponent("FireBeam") != null){
							SetMember(ReportObjetAPoucer.GetComponent("FireBeam"), "ObjetAPoucer", other.gameObject);
							// Allowed x travel is half the horizontal span of two corners plus the
							// player's half width, e.g. corners 4 apart and half width 0.5 give
							// 2.5.
							if (CornerAt(2).y != CornerAt(3).y){
								SetMember(ReportObjetAPoucer.GetComponent("FireBeam"), "DistanceLimiteX", Mathf.Abs((CornerAt(2).x - CornerAt(1).x) / 2) + DemiColliderOtherX);
							} else {
								SetMember(ReportObjetAPoucer.GetComponent("FireBeam"), "DistanceLimiteX", Mathf.Abs((CornerAt(2).x - CornerAt(3).x) / 2) + DemiColliderOtherX);
							}
						}
						SetMember(other.gameObject.GetComponent(ScriptName), "FakeParent", gameObject);
						// A parented box makes the player ride the transform of the object
						// Reference.Find("SOL") returns instead of this one.
						if (gameObject.transform.parent == null){
							SetMember(other.gameObject.GetComponent(ScriptName), "activePlatform", gameObject.transform);
						}else{SetMember(other.gameObject.GetComponent(ScriptName), "activePlatform", Reference.Find("SOL").transform);}
					} 
					// Side contacts count as shared when this box's grandparent or parent is the
					// player's parent.
					if (WhereIsPerso == "Droite" || WhereIsPerso == "Gauche"){
						if (gameObject.transform.parent != null){
							if (gameObject.transform.parent.transform.parent == other.gameObject.transform.parent){SameParent = true;}else{SameParent = false;}
						}else{SameParent = false;}
						if (SameParent == false){
							if (gameObject.transform.parent == other.gameObject.transform.parent){SameParent = true;}else{SameParent = false;}
						}
						// For a beam or a box that reports elsewhere, a level top edge or a slope
						// rising toward the contact side cancels the shared case.
						if (gameObject.GetComponent("FireBeam") != null || ReportObjetAPoucer != gameObject){
							if (CornerAt(3).y == CornerAt(2).y){SameParent = false;}
							if (WhereIsPerso == "Droite" && CoefDir > 0){SameParent = false;}
							if (WhereIsPerso == "Gauche" && CoefDir < 0){SameParent = false;}
						}
						// Same snap onto the line as the "Haut" case, but only FakeParent is set
						// on the player.
						if (SameParent){
							TargetPosition.x += Mathf.Sign(CoefDir) * DemiColliderOtherX;
							if (FirstCorner.y + CoefDir * (TargetPosition.x - FirstCorner.x) >= FirstCorner.y){
								Vector3 position = other.transform.position;
								position.y = FirstCorner.y + CoefDir * (TargetPosition.x - FirstCorner.x) + DemiColliderOtherY;
								other.transform.position = position;
							} else {
								TargetPosition.x -= Mathf.Sign(CoefDir) * DemiColliderOtherX;
								Vector3 position = other.transform.position;
								position.y = FirstCorner.y + CoefDir * (TargetPosition.x - FirstCorner.x) + DemiColliderOtherY;
								other.transform.position = position;
							}
							SetMember(other.gameObject.GetComponent(ScriptName), "FakeParent", gameObject);
						}
						// When this box's centre lies outside the player's vertical extent, the
						// player is pushed to the box's side edge with a 0.1 gap on the side away
						// from the box; only boxes whose up axis is exactly vertical or horizontal
						// are handled.
						if (CornerAt(3).y == CornerAt(2).y || ReportObjetAPoucer.GetComponent("FireBeam") != null){
							if (transform.position.y >= other.transform.position.y + DemiColliderOtherY || transform.position.y <= other.transform.position.y - DemiColliderOtherY){
								Debug.Log(RelativeUp);
								if (RelativeUp == new Vector3(0, 1, 0) || RelativeUp == new Vector3(0, -1, 0)){
									Vector3 position = other.transform.position;
									position.x = (transform.position + EpaisseurSide).x - Mathf.Sign(transform.position.x - TargetPosition.x) * (DemiColliderOtherX + 0.1f);
									other.transform.position = position;
								}
								if (RelativeUp == new Vector3(-1, 0, 0) || RelativeUp == new Vector3(1, 0, 0)){
									Vector3 position = other.transform.position;
									position.x = (transform.position + EpaisseurUp).x - Mathf.Sign(transform.position.x - TargetPosition.x) * (DemiColliderOtherX + 0.1f);
									other.transform.position = position;
								}
							}
							// Refreshes the reporter's corners, then gives any mover on it the
							// player and their current horizontal distance.
							InvokeMember(ReportObjetAPoucer.GetComponent("PlatformCollisionHandler"), "UpdateCornerPosition", other);
							PosCornerArray = (Array)GetMember(ReportObjetAPoucer.GetComponent("PlatformCollisionHandler"), "PosCornerArray");
							if (ReportObjetAPoucer.GetComponent("Objet Qui Bouge ++") != null){
								SetMember(ReportObjetAPoucer.GetComponent("Objet Qui Bouge ++"), "ObjetAPoucer", other.gameObject);
								SetMember(ReportObjetAPoucer.GetComponent("Objet Qui Bouge ++"), "DistanceLimiteX", Mathf.Abs(transform.position.x - other.transform.position.x));
							}
							if (ReportObjetAPoucer.GetComponent("FireBeam") != null){
								SetMember(ReportObjetAPoucer.GetComponent("FireBeam"), "ObjetAPoucer", other.gameObject);
								SetMember(ReportObjetAPoucer.GetComponent("FireBeam"), "DistanceLimiteX", Mathf.Abs(transform.position.x - other.transform.position.x));
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Accepts any object exposing a transform field or property. Corners come from the BoxCollider
	/// size times lossy scale; FirstCorner is always the highest corner, paired with the next
	/// corner whose x lies across the centre. For an unrotated 4×2 box at the origin, corners (2,1)
	/// and (−2,1) give slope 0.
	/// </summary>
	public void UpdateCornerPosition(object other){
		TargetPosition = ((Transform)GetMember(other, "transform")).position;
		RelativeUp = gameObject.transform.TransformDirection(0, 1, 0);
		RelativeSide = gameObject.transform.TransformDirection(1, 0, 0);
		EpaisseurUp = RelativeUp * (GetComponent<BoxCollider>().size.y * transform.lossyScale.y) / 2;
		EpaisseurSide = RelativeSide * (GetComponent<BoxCollider>().size.x * transform.lossyScale.x) / 2;
		Corner1Position = transform.position + EpaisseurUp + EpaisseurSide;
		Corner2Position = transform.position + EpaisseurUp - EpaisseurSide;
		Corner3Position = transform.position - EpaisseurUp + EpaisseurSide;
		Corner4Position = transform.position - EpaisseurUp - EpaisseurSide;
		PosCornerArray = new Array(Corner1Position, Corner2Position, Corner3Position, Corner4Position);
		PosCornerArray = Trieur(PosCornerArray);
		// When none of these four tests pass, FirstCorner and SecondCorner keep their previous
		// values.
		if (transform.position.x < CornerAt(3).x && transform.position.x > CornerAt(2).x){
			FirstCorner = CornerAt(3);
			SecondCorner = CornerAt(2);
		} else if (transform.position.x > CornerAt(3).x && transform.position.x < CornerAt(2).x){
			FirstCorner = CornerAt(3);
			SecondCorner = CornerAt(2);
		} else if (transform.position.x < CornerAt(3).x && transform.position.x > CornerAt(1).x){
			FirstCorner = CornerAt(3);
			SecondCorner = CornerAt(1);
		} else if (transform.position.x > CornerAt(3).x && transform.position.x < CornerAt(1).x){
			FirstCorner = CornerAt(3);
			SecondCorner = CornerAt(1);
		}
		// Avoids dividing by a near-zero x difference.
		if ((FirstCorner.x - SecondCorner.x >= 0.001f || FirstCorner.x - SecondCorner.x <= -0.001f)){CoefDir = (FirstCorner.y - SecondCorner.y) / (FirstCorner.x - SecondCorner.x);
		}else {CoefDir = 0;}
		if (CoefDir <= 0.001f && CoefDir >= -0.001f){CoefDir = 0;}
	}
	
	/// <summary>
	/// Only the first matching side is checked; each side reads one fixed slot of the player's
	/// arrays and requires layer 8 there before setting Dead.
	/// </summary>
	public void DeathTest(object other){
		ProxyArrayCollision = (bool[])GetMember(ScriptOf(other), "ThereIsSomethingHere");
		ProxyArrayLayer = (int[])GetMember(ScriptOf(other), "TheThingIsOfLayer");
		if (WhereIsPerso == "Gauche" && ProxyArrayCollision[2] && ProxyArrayLayer[2] == 8){
			Debug.Log("5");
			SetMember(ScriptOf(other), "Dead", true);
		} else if (WhereIsPerso == "Droite" && ProxyArrayCollision[5] && ProxyArrayLayer[5] == 8){
			Debug.Log("2");
			SetMember(ScriptOf(other), "Dead", true);
		} else if (WhereIsPerso == "Bas" && ProxyArrayCollision[11] && ProxyArrayLayer[11] == 8){
			Debug.Log("11");
			SetMember(ScriptOf(other), "Dead", true);
		} else if (WhereIsPerso == "Haut" && ProxyArrayCollision[8] && ProxyArrayLayer[8] == 8){
			Debug.Log("8");
			SetMember(ScriptOf(other), "Dead", true);
		}
	}
	
	/// <summary>
	/// Reuses the half extents stored by the last OnTriggerEnter, so before any contact both are 0
	/// and no offset is applied. When the edge point lies below the top corner, the player is still
	/// placed but its diagonal fields are zeroed.
	/// </summary>
	public void ReplaceTarget(object Target){
		UpdateCornerPosition(Target);
		TargetPosition.x += Mathf.Sign(CoefDir) * DemiColliderOtherX;
		Transform targetTransform = (Transform)GetMember(Target, "transform");
		if (FirstCorner.y + CoefDir * (TargetPosition.x - FirstCorner.x) >= FirstCorner.y){
			Vector3 position = targetTransform.position;
			position.y = FirstCorner.y + CoefDir * (TargetPosition.x - FirstCorner.x) + DemiColliderOtherY;
			targetTransform.position = position;
			SetMember(ScriptOf(Target), "CoefDirDiagonal", CoefDir);
			SetMember(ScriptOf(Target), "OrdoneDiagonal", FirstCorner.y - CoefDir * FirstCorner.x);
			SetMember(ScriptOf(Target), "LimiteDiagonal", FirstCorner.y);
		} else {
			Vector3 position = targetTransform.position;
			position.y = FirstCorner.y + CoefDir * (TargetPosition.x - FirstCorner.x) + DemiColliderOtherY;
			targetTransform.position = position;
			SetMember(ScriptOf(Target), "CoefDirDiagonal", 0);
			SetMember(ScriptOf(Target), "OrdoneDiagonal", 0);
			SetMember(ScriptOf(Target), "LimiteDiagonal", 0);
		}
	}
	
	/// <summary>
	/// Exchange sort in place on the given Array, ascending by y; the same instance is returned.
	/// For heights 1, −1, 1, −1 the order becomes −1, −1, 1, 1.
	/// </summary>
	public Array Trieur(object ToBeSorted) {
		Vector3 temp; //on crée une variable de type Vector3
		Array Array1 = new Array();
		Array1 = (Array)ToBeSorted; //on remplit notre tableau de type array avec le tableau donné par l'utilisateur. Comme c'est de type Vector3 que j'utilise le tri se fait sur la variable Y des vectors3
		for (int a = 0; a < Array1.length - 1; a++){ 
		  for (int b = a + 1; b < Array1.length; b++){ 
			if (((Vector3)Array1[a]).y > ((Vector3)Array1[b]).y) { 
			  temp = (Vector3)Array1[a]; 
			  Array1[a] = Array1[b]; 
			  Array1[b] = temp; 
			} 
		  } 
		} 
		return Array1;
	}
	
	public void Awake(){
		Main();
	}
	
	/// <summary>
	/// Runs from Awake, so the reporter default is set before any contact; it also makes this
	/// collider non-trigger.
	/// </summary>
	public void Main(){
		if (ReportObjetAPoucer == null){
			ReportObjetAPoucer = gameObject;}
			GetComponent<Collider>().isTrigger = false;
	}
	
	private Vector3 CornerAt(int index){
		return (Vector3)PosCornerArray[index];
	}
	
	/// <summary>
	/// Resolves the player's controller script through the target's gameObject member.
	/// </summary>
	private Component ScriptOf(object target){
		return ((GameObject)GetMember(target, "gameObject")).GetComponent(ScriptName);
	}
	
	/// <summary>
	/// Looks for a public field first, then a public property; if neither exists, GetProperty
	/// returns null and the call throws.
	/// </summary>
	private static object GetMember(object target, string memberName){
		FieldInfo field = target.GetType().GetField(memberName);
		if (field != null){return field.GetValue(target);}
		return target.GetType().GetProperty(memberName).GetValue(target, null);
	}
	
	/// <summary>
	/// Values are converted to the member's type first, so the int 0 or 666 passed above can fill a
	/// float field.
	/// </summary>
	private static void SetMember(object target, string memberName, object value){
		FieldInfo field = target.GetType().GetField(memberName);
		if (field != null){
			field.SetValue(target, ConvertTo(value, field.FieldType));
			return;
		}
		PropertyInfo property = target.GetType().GetProperty(memberName);
		property.SetValue(target, ConvertTo(value, property.PropertyType), null);
	}
	
	/// <summary>
	/// Finds a public method by name alone, so overloaded names throw AmbiguousMatchException.
	/// </summary>
	private static void InvokeMember(object target, string methodName, params object[] args){
		target.GetType().GetMethod(methodName).Invoke(target, args);
	}
	
	/// <summary>
	/// Nulls, values already of the target type and non-IConvertible values such as Vector3 or
	/// GameObject pass through unchanged; others go through Convert.ChangeType.
	/// </summary>
	private static object ConvertTo(object value, System.Type type){
		if (value == null || type.IsInstanceOfType(value) || !(value is System.IConvertible)){return value;}
		return System.Convert.ChangeType(value, type);
	}
}
