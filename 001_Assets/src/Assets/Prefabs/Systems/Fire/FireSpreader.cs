/*
 * Lets a hidden, trigger-based fire object catch fire from neighbouring fires, then widen itself
 * little by little along the surface it sits on until something blocks each side. Awake runs Main,
 * which hides the renderer, sets the layer and ray mask, and registers fires that start lit with
 * the TriggerDispatcher. FakeUpdate does the per-call work: sound, beam and linked-fire spread,
 * growth through raycasts and the end-of-spread check. OnTriggerEnter starts coroutines that wait
 * for a touching fire or an action trigger. The Stop flags, blockers and ParticleTimer carry state
 * from one FakeUpdate call to the next.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class FireSpreader : MonoBehaviour {
	private float DemiColliderX;
	private float DemiColliderY;
	private bool SpawnLeft;
	private bool SpawnRight;
	/// <summary>
	/// StopLeft and StopRight are set when that side found no ground or hit a blocker; when both
	/// are set, FakeUpdate may call EndFeu.
	/// </summary>
	private bool StopLeft;
	private bool StopRight;
	public GameObject FeuPrefab;
	private GameObject Feu;
	private dynamic FeuPos;
	private dynamic FeuEul;
	public GameObject FeedbackFeu;
	public bool Vertical;
	public bool IsIgnited;
	public GameObject LinkedFire;
	public GameObject LinkedPoutre;
	public RaycastHit hit;
	/// <summary>
	/// The object that stopped each side; FakeUpdate checks their names and rotations to decide
	/// whether spreading is over.
	/// </summary>
	private dynamic DaColliderRight;
	private dynamic DaColliderLeft;
	public float ScaleFactor = 0.03f;
	private dynamic PointeurSurCamera;
	/// <summary>
	/// Mask for the short downward probes that check that ground still lies under each edge.
	/// </summary>
	private int layerMask = 4194304;
	/// <summary>
	/// Main inverts this, so the sideways probes hit every layer except the one this bit selects.
	/// </summary>
	private int layerMask2 = 8192;
	/// <summary>
	/// Set once the linked beam is close enough; CheckForFire on another fire reads it before
	/// catching from this one.
	/// </summary>
	private bool ScalingOk;
	/// <summary>
	/// Makes the sound attempt happen once per object: if the source is busy or the fire is off
	/// screen, it is not retried.
	/// </summary>
	private bool SonDone;
	private float TQPTimer;
	/// <summary>
	/// Stays 0 until the first ignited FakeUpdate call, then 1; it gates one-time setup and
	/// OnTriggerEnter's catch check.
	/// </summary>
	private int ParticleTimer;
	/// <summary>
	/// Records that this fire raised the player's EnFeu, so OnTriggerExit lowers it only in that
	/// case.
	/// </summary>
	private bool PersoToUpdate;
	private bool FireDone;

	/// <summary>
	/// Turns a distance into an offset along the object's local up; ToRelativeSide does the same
	/// along local right.
	/// </summary>
	public dynamic ToRelativeUp(dynamic TargetValue) {
		return gameObject.transform.TransformDirection(0, 1, 0) * (TargetValue);
	}
	
	void Awake() {
		Main();
	}
	
	public dynamic ToRelativeSide(dynamic TargetValue) {
		return gameObject.transform.TransformDirection(1, 0, 0) * (TargetValue);
	}
	
	public void FakeUpdate() {
		// Moves the shared audio source to this fire and plays it, only when the fire is on screen
		// and the source is idle.
		if (IsIgnited && !SonDone) {
			SonDone = true;
			if (!Reference.Find("AudioSource Feu").audio.isPlaying)
				if (Camera.main.pixelRect.Contains(Camera.main.WorldToScreenPoint(transform.position))) {
					Reference.Find("AudioSource Feu").transform.position = transform.position;
					Reference.Find("AudioSource Feu").audio.Play();
				}
		}
		// Once the beam's DistancePoutre is within its scaled length, the fire is stretched to
		// beam length plus 1, snapped to the beam's x and y, marks the beam Burning and ends its
		// own spread.
		if (LinkedPoutre != null && IsIgnited)
			if ((dynamic)LinkedPoutre.GetComponent<FireBeam>().DistancePoutre <= LinkedPoutre.transform.localScale.y * ((dynamic)LinkedPoutre.collider).size.y) {
				ScalingOk = true;
				Vector3 scale = transform.localScale;
				scale.x = LinkedPoutre.transform.localScale.y + 1;
				transform.localScale = scale;
				Vector3 position = transform.position;
				position.x = LinkedPoutre.transform.position.x;
				position.y = LinkedPoutre.transform.position.y;
				transform.position = position;
				((FireBeam)LinkedPoutre.GetComponent("FireBeam")).Burning = true;
				Reference.Find("TriggerOperator").GetComponent<TriggerDispatcher>().EndFeu(gameObject);
			}
		// Spreads ignition to LinkedFire once; the IsIgnited check keeps it from being added to
		// the dispatcher twice.
		if (LinkedFire != null && IsIgnited)
			if (((FireSpreader)LinkedFire.GetComponent("FireSpreader")).IsIgnited == false) {
				((FireSpreader)LinkedFire.GetComponent("FireSpreader")).IsIgnited = true;
				Reference.Find("TriggerOperator").GetComponent<TriggerDispatcher>().AddFeu(LinkedFire);
			}
		// Both sides stopped: two "Feu" blockers with equal rotation end the spread; if they are
		// named "Feu" but rotated differently, nothing happens; otherwise it ends only if neither
		// blocker is a beam or named "PoutreScale1front".
		if (StopRight && StopLeft && DaColliderRight != null && DaColliderLeft != null && LinkedPoutre == null)
			if (((dynamic)DaColliderRight.gameObject).name == "Feu" && ((dynamic)DaColliderLeft.gameObject).name == "Feu") {
				if ((dynamic)((dynamic)DaColliderRight.gameObject).transform.rotation == (dynamic)((dynamic)DaColliderLeft.gameObject).transform.rotation)
					Reference.Find("TriggerOperator").GetComponent<TriggerDispatcher>().EndFeu(gameObject);
			}
			else if ((dynamic)((dynamic)DaColliderRight.gameObject).GetComponent("FireBeam") == null && ((dynamic)DaColliderRight.gameObject).name != "PoutreScale1front" && (dynamic)((dynamic)DaColliderLeft.gameObject).GetComponent("FireBeam") == null && ((dynamic)DaColliderLeft.gameObject).name != "PoutreScale1front")
				Reference.Find("TriggerOperator").GetComponent<TriggerDispatcher>().EndFeu(gameObject);
		if (IsIgnited) {
			// One-time setup on the first ignited call: layer 0 and particles on.
			if (ParticleTimer == 0) {
				gameObject.layer = 0;
				ParticleTimer = 1;
				if (FeedbackFeu != null)
					((ParticleEmitter)FeedbackFeu.GetComponent(typeof(ParticleEmitter))).emit = true;
			}
			if (LinkedPoutre == null) {
				// A flat fire still at height scale 1 is raised 0.4 and stretched to 1.8; after
				// that scale.y is not 1, so this runs once.
				if (transform.localScale.y == 1 && !Vertical) {
					transform.position = transform.position + transform.TransformDirection(0f, 1f, 0f) * 0.4f;
					Vector3 scale = transform.localScale;
					scale.y = 1.8f;
					transform.localScale = scale;
				}
				// Emission follows width: scale.x 2 with collider size.x 1 gives 12 to 16
				// particles.
				if (FeedbackFeu != null) {
					((ParticleEmitter)FeedbackFeu.GetComponent(typeof(ParticleEmitter))).minEmission = transform.localScale.x * ((dynamic)collider).size.x * 6;
					((ParticleEmitter)FeedbackFeu.GetComponent(typeof(ParticleEmitter))).maxEmission = transform.localScale.x * ((dynamic)collider).size.x * 8;
					((ParticleEmitter)FeedbackFeu.GetComponent(typeof(ParticleEmitter))).minSize = 4f;
					((ParticleEmitter)FeedbackFeu.GetComponent(typeof(ParticleEmitter))).maxSize = 5f;
				}
				// Half the world-space width and height, e.g. size.x 1 at scale.x 2 gives 1.
				DemiColliderX = ((dynamic)collider).size.x * transform.localScale.x / 2;
				DemiColliderY = ((dynamic)collider).size.y * transform.localScale.y / 2;
				// Left side: cast down 0.2 from 0.1 above the bottom and 0.3 inside the left edge;
				// with ground there, cast 0.1 outward from the left edge.
				if (Physics.Raycast((dynamic)((dynamic)transform.position - ToRelativeUp((DemiColliderY - 0.1f))) - ToRelativeSide((DemiColliderX - 0.3f)), (dynamic)PointeurSurCamera.TransformDirection(-transform.up), out hit, 0.2f, layerMask)) {
					if (Physics.Raycast(transform.position - ToRelativeSide(DemiColliderX), (dynamic)PointeurSurCamera.TransformDirection(-transform.right), out hit, 0.1f, layerMask2))
						if (hit.collider.gameObject.GetComponent("FireBeam") == null)
							if (hit.collider.gameObject.layer == 8 || hit.collider.gameObject.layer == 22 || hit.collider.gameObject.GetComponent("FireSpreader") && hit.collider.gameObject.transform.rotation == transform.rotation) {
								StopLeft = true;
								DaColliderLeft = hit.collider;
								// With only the left blocked, the center moves right by
								// ScaleFactor so growth continues toward the open side.
								if (!StopRight)
									transform.position = transform.position + ToRelativeSide(ScaleFactor);
							}
							else {
								// Nothing blocking: widen by ScaleFactor, 0.03 by default, and
								// clear the stop so the side can resume.
								Vector3 scale = transform.localScale;
								scale.x += ScaleFactor;
								transform.localScale = scale;
								StopLeft = false;
							}
						else {
							Vector3 scale = transform.localScale;
							scale.x += ScaleFactor;
							transform.localScale = scale;
							StopLeft = false;
						}
					else {
						Vector3 scale = transform.localScale;
						scale.x += ScaleFactor;
						transform.localScale = scale;
						StopLeft = false;
					}
				}
				else {
					// No ground under the left edge: stop, use the parent as blocker and shift
					// right unless a wall, layer 22 or another fire lies right, or the right side
					// is stopped.
					StopLeft = true;
					DaColliderLeft = ((Transform)gameObject.transform.parent).gameObject;
					if (!Physics.Raycast((dynamic)transform.position + ToRelativeSide(DemiColliderX), (dynamic)PointeurSurCamera.TransformDirection(transform.right), out hit, 0.1f)) {
						if (!StopRight)
							transform.position = transform.position + ToRelativeSide(ScaleFactor);
					}
					else if (hit.collider.gameObject.layer != 8 && hit.collider.gameObject.layer != 22 && !hit.collider.gameObject.GetComponent("FireSpreader") && !StopRight)
						transform.position = transform.position + ToRelativeSide(ScaleFactor);
				}
				// Mirror of the left-side logic for the right edge, with the directions and shift
				// sign reversed.
				if (Physics.Raycast((dynamic)(((dynamic)transform.position - ToRelativeUp((DemiColliderY - 0.1f))) + ToRelativeSide(DemiColliderX - 0.3f)), (dynamic)PointeurSurCamera.TransformDirection(-transform.up), out hit, 0.2f, layerMask)) {
					if (Physics.Raycast((dynamic)transform.position + ToRelativeSide(DemiColliderX), (dynamic)PointeurSurCamera.TransformDirection(transform.right), out hit, 0.1f, layerMask2))
						if (hit.collider.gameObject.GetComponent("FireBeam") == null)
							if (hit.collider.gameObject.layer == 8 || hit.collider.gameObject.layer == 22 || hit.collider.gameObject.GetComponent("FireSpreader") && hit.collider.gameObject.transform.rotation == transform.rotation) {
								StopRight = true;
								DaColliderRight = hit.collider;
								if (!StopLeft)
									transform.position = transform.position - ToRelativeSide(ScaleFactor);
							}
							else {
								Vector3 scale = transform.localScale;
								scale.x += ScaleFactor;
								transform.localScale = scale;
								StopRight = false;
							}
						else {
							Vector3 scale = transform.localScale;
							scale.x += ScaleFactor;
							transform.localScale = scale;
							StopRight = false;
						}
					else {
						Vector3 scale = transform.localScale;
						scale.x += ScaleFactor;
						transform.localScale = scale;
						StopRight = false;
					}
				}
				else {
					StopRight = true;
					DaColliderRight = gameObject;
					if (!Physics.Raycast((dynamic)transform.position - ToRelativeSide(DemiColliderX), (dynamic)PointeurSurCamera.TransformDirection(-transform.right), out hit, 0.1f)) {
						if (!StopLeft)
							transform.position = transform.position - ToRelativeSide(ScaleFactor);
					}
					else if (hit.collider.gameObject.layer != 8 && hit.collider.gameObject.layer != 22 && !hit.collider.gameObject.GetComponent("FireSpreader") && !StopLeft)
						transform.position = transform.position - ToRelativeSide(ScaleFactor);
				}
			}
		}
		else if (FeedbackFeu != null)
			((ParticleEmitter)FeedbackFeu.GetComponent(typeof(ParticleEmitter))).emit = false;
	}
	
	/// <summary>
	/// Touching fires are only checked while this one has not yet had its first ignited call.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		Component otherFire = other.GetComponent("FireSpreader");
		if (otherFire != null && ParticleTimer == 0)
			StartCoroutine("CheckForFire", otherFire);
		Component trigger = other.GetComponent("ActionTrigger");
		if (trigger != null)
			StartCoroutine("DelayedTriggerFeu", trigger);
		// The player's EnFeu counts overlapping lit fires; entering one raises it.
		if (other.name == "Perso" && IsIgnited) {
			((PlayerController)((dynamic)other).GetComponent("PlayerController")).EnFeu = ((dynamic)((PlayerController)((dynamic)other).GetComponent("PlayerController")).EnFeu + 1);
			PersoToUpdate = true;
		}
	}
	
	/// <summary>
	/// Polls once per frame until the touching fire has had its ignited call and, if it has a beam,
	/// reached it; ignites this fire if it has no beam or its own beam is in range.
	/// </summary>
	public IEnumerator CheckForFire(Component colliderFeu) {
		while (colliderFeu != null) {
			dynamic otherFire = colliderFeu;
			if (otherFire.ParticleTimer != 0)
				if (otherFire.ScalingOk == true && otherFire.LinkedPoutre != null || otherFire.LinkedPoutre == null) {
					if (LinkedPoutre == null) {
						Reference.Find("TriggerOperator").GetComponent<TriggerDispatcher>().AddFeu(gameObject);
						IsIgnited = true;
						break;
					}
					else if ((dynamic)LinkedPoutre.GetComponent<FireBeam>().DistancePoutre <= LinkedPoutre.transform.localScale.y * ((dynamic)LinkedPoutre.collider).size.y) {
						Reference.Find("TriggerOperator").GetComponent<TriggerDispatcher>().AddFeu(gameObject);
						IsIgnited = true;
						break;
					}
				}
			yield return null;
		}
	}
	
	/// <summary>
	/// Stops the waiting loops by name so they do not carry on while disabled.
	/// </summary>
	public void OnDisable() {
		StopCoroutine("CheckForFire");
		StopCoroutine("DelayedTriggerFeu");
	}
	
	/// <summary>
	/// Waits until this fire is lit, beam-linked and the trigger has TriggerFeu set, then fires its
	/// enter action once.
	/// </summary>
	public IEnumerator DelayedTriggerFeu(dynamic omniTrigger) {
		while (omniTrigger != null) {
			if (LinkedPoutre != null && IsIgnited && omniTrigger.TriggerFeu == true) {
				omniTrigger.AplyEnterAction();
				break;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Undoes the increment from OnTriggerEnter; PersoToUpdate prevents a decrement without one.
	/// </summary>
	public void OnTriggerExit(Collider other) {
		if (other.name == "Perso" && PersoToUpdate) {
			((PlayerController)((dynamic)other).GetComponent("PlayerController")).EnFeu = ((dynamic)((PlayerController)((dynamic)other).GetComponent("PlayerController")).EnFeu - 1);
			PersoToUpdate = false;
		}
	}
	
	/// <summary>
	/// Run from Awake; fires marked IsIgnited in the scene register with the dispatcher here
	/// instead of via CheckForFire.
	/// </summary>
	public void Main() {
		renderer.enabled = false;
		if (FeedbackFeu != null)
			((ParticleEmitter)FeedbackFeu.GetComponent(typeof(ParticleEmitter))).emit = false;
		if (IsIgnited)
			Reference.Find("TriggerOperator").GetComponent<TriggerDispatcher>().AddFeu(gameObject);
		gameObject.layer = 13;
		PointeurSurCamera = Reference.Find("CAMERA").transform;
		// Must run once only: a second call would invert the mask back.
		layerMask2 = ~layerMask2;
	}
	
}
