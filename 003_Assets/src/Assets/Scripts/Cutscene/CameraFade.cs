using UnityEngine;

/// <summary>
/// A fade drawn over a camera's view: a colour, or a texture at an alpha.
/// </summary>
public class CameraFade : MonoBehaviour {
	
	public Color fadeColor = new Color(0, 0, 0, 0);
	public Texture2D fadeTexture;
	
	public void SetFade(float a_alpha, Texture2D a_texture) {
		fadeTexture = a_texture;
		fadeColor = new Color(1, 1, 1, a_alpha);
	}
	
	public void SetFade(Color a_color) {
		fadeTexture = null;
		fadeColor = a_color;
	}
	
	public void ClearFade() {
		fadeTexture = null;
		fadeColor.a = 0;
	}
	
	void OnGUI() {
		if(fadeColor.a <= 0)
			return;
		Rect view = camera.pixelRect;
		GUI.color = fadeColor;
		GUI.DrawTexture(new Rect(view.x, Screen.height - view.yMax, view.width, view.height), fadeTexture != null ? fadeTexture : Texture2D.whiteTexture);
	}
}
