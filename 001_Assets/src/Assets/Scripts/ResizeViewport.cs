using UnityEngine;

// After a resolution change the callers set the camera's near clip plane to 0.5 and wait for it to come back:
// the camera is fitted to the new screen with the proportions it had, and its near clip plane is restored.
public class ResizeViewport : MonoBehaviour {

	private float NearClipPlane;
	private float Aspect;

	public virtual void Awake (){
		NearClipPlane = camera.nearClipPlane;
		Aspect = camera.pixelRect.width / camera.pixelRect.height;
	}

	public virtual void LateUpdate (){
		if(camera.nearClipPlane != 0.5f) return;
		float Part = Aspect * Screen.height / Screen.width;
		if(Part < 1) camera.rect = new Rect((1 - Part) / 2, 0, Part, 1);
		else camera.rect = new Rect(0, (1 - 1 / Part) / 2, 1, 1 / Part);
		camera.nearClipPlane = NearClipPlane;
	}
}
