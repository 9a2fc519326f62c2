using UnityEngine;

public class Geom {
	
	/// <summary>
	/// The point at a_t (0 to 1) of the cubic Bezier curve from a_p0 to a_p1 with the control points a_t0 and a_t1.
	/// </summary>
	public static Vector3 GetBezier(Vector3 a_p0, Vector3 a_t0, Vector3 a_t1, Vector3 a_p1, float a_t) {
		float u = 1f - a_t;
		return a_p0*(u*u*u) + a_t0*(3f*u*u*a_t) + a_t1*(3f*u*a_t*a_t) + a_p1*(a_t*a_t*a_t);
	}
}
