/*
 * Destroys its own game object on the first fixed update in which no child or grandchild has a
 * playing animation.
 */
using UnityEngine;

public class DestroyOnAnimeEnd : MonoBehaviour 
{
	private bool ThereIs;
	
	public void FixedUpdate () {
	
		// The flag is reset on every step, so one playing animation anywhere keeps the object
		// alive.
		ThereIs = false;
		foreach(Transform myChild_1st in transform)
		{
			if (myChild_1st.childCount > 0)
			{
				foreach(Transform myChild_2nd in myChild_1st.transform)
				{

					if(myChild_2nd.animation != null)
					if(myChild_2nd.animation.isPlaying == true)
					{
						ThereIs = true;
					}
				}
			}
			
			if(myChild_1st.animation != null)
			if(myChild_1st.animation.isPlaying == true)
			{
				ThereIs = true;
			}
		}
		
		if(ThereIs== false)
		{
			MonoBehaviour.Destroy (this.gameObject);
		}
	
	}
}
