/*
 * Animates localScale along an AnimationCurve over duration divided by the absolute speed. A
 * positive speed grows the object from zero toward scaleTo, and a negative speed shrinks it from
 * its current scale toward zero. Scale stops any running animation before starting another.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("OBNORIO/TQP Scaler")]
public class TQPScaler : MonoBehaviour
{
	public bool scaleOnAwake = true;
	public Vector3 scaleTo = Vector3.one;
	
	public AnimationCurve curve = new AnimationCurve();
	
	public float duration = 1;
	
	bool _isScaling = false;
	
	public void Scale(float speed)
	{
		if(_isScaling)
		{
			StopAllCoroutines();
		}
		StartCoroutine(doScale(speed));
	}
	
	// Use this for initialization
	void Start()
	{
		if(scaleOnAwake)
		{
			Scale(1);
		}
	}
	
	IEnumerator doScale(float speed)
	{
		_isScaling = true;
		float delta = 0;
		float timer = 0;
		
		// Example: a duration of 1 and a speed of 2 give 0.5 seconds, and a speed of -1 gives 1
		// second.
		float time = Mathf.Abs(duration * 1 / speed);
		Vector3 newScale = Vector3.zero;
		
		Vector3 from = Vector3.zero;
		Vector3 to = scaleTo;

		// When shrinking, the curve still maps 0 to from and 1 to to, so a curve ending at 1 lands
		// on zero scale.
		if(Mathf.Sign(speed) < 0)
		{
			from = transform.localScale;
			to = Vector3.zero;
		}
		
		while(timer <= time)
		{
			delta = timer/time;
			delta = Mathf.Clamp(delta,0,1);
			
			newScale = from + (to-from) * curve.Evaluate(delta);
			
			transform.localScale = newScale;
			
			timer += Time.deltaTime;
			yield return null;
		}
		
		// Snaps to the curve's value at 1 so the final scale does not depend on frame timing.
		transform.localScale = from + (to-from) * curve.Evaluate(1);
		_isScaling = false;
	}
}
