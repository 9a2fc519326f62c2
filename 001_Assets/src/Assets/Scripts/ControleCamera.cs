/*
 * Moves the camera toward a point two units above the object found as Perso, on every fixed
 * update.
 */
using UnityEngine;

public class ControleCamera : MonoBehaviour {
	
	private GameObject PointeurSurPerso;
	private Vector3 Target = new Vector3(0, 0, 0);
	private int DecalageY = 2;
	private int Mode;
	private float VitesseEnMode2 = 0.075f;
	
	public void Start () {
	
		// Perso is looked up only once, so if it is missing at Start the camera never moves.
		PointeurSurPerso = Reference.Find ("Perso");
	}

	public void FixedUpdate () {
	
		if(PointeurSurPerso!=null)
		{

			Target = PointeurSurPerso.transform.position;
			Target.y += DecalageY;

		if(Mode==0)
		{
			// Mode 0 eases in by moving each axis a tenth of the remaining gap per step, so a
			// 1-unit gap shrinks to 0.9 and then 0.81; gaps within 0.05 are left alone.
			if((Target.x - transform.position.x) > 0.05f || (Target.x - transform.position.x) < -0.05f)
			{
				Vector3 NewPosition = transform.position;
				NewPosition.x += (Target.x - transform.position.x)/10;
				transform.position = NewPosition;
			}
			
			if((Target.y - transform.position.y) > 0.05f || (Target.y - transform.position.y) < -0.05f)
			{
				Vector3 NewPosition = transform.position;
				NewPosition.y += (Target.y - transform.position.y)/10;
				transform.position = NewPosition;
			}
		}
		else
		{
			// Here each axis moves at a steady speed, stepping by VitesseEnMode2 times that axis
			// of the unit direction, and stops once the gap is within one step so it does not
			// overshoot.
			if((Target.x - transform.position.x) > VitesseEnMode2 || (Target.x - transform.position.x) < -VitesseEnMode2)
			{
				Vector3 NewPosition = transform.position;
				NewPosition.x += Vector3.Normalize(Target - transform.position).x * VitesseEnMode2;
				transform.position = NewPosition;
			}
			
			if((Target.y - transform.position.y) > VitesseEnMode2 || (Target.y - transform.position.y) < -VitesseEnMode2)
			{
				Vector3 NewPosition = transform.position;
				NewPosition.y += Vector3.Normalize(Target - transform.position).y * VitesseEnMode2;
				transform.position = NewPosition;
			}
		}
		
		}
	}
}
