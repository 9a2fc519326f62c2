using UnityEngine;

/// <summary>
/// A software cursor moved by the mouse or by the pad axes. Its position is kept in screen pixels (mousePosition) and
/// its transform holds the viewport position of its GUITexture.
/// </summary>
public class CustomCursor : MonoBehaviour
{
	public static CustomCursor instance = null;
	
	public static Vector2 mousePosition = Vector2.zero;
	public static bool mouseHasMoved = false; //the cursor moved this frame
	public static bool isCustomCursorVisible = true;
	public static string customCursorState = "Default"; //"Default" in menus, "InGame" while playing
	
	public static string[] axisArray = new string[]{"Axe 1", "Axe 2", "Axe 4", "Axe 5", "Axe 1", "Axe 2"}; //the cursor follows the last two
	public static KeyCode[] buttonArray = new KeyCode[]{KeyCode.Space, KeyCode.JoystickButton0, KeyCode.JoystickButton5, KeyCode.JoystickButton4, KeyCode.A, KeyCode.D, KeyCode.S, KeyCode.W};
	public static KeyCode alternateClickButton = KeyCode.JoystickButton0;
	
	public Texture2D textureDefault;
	public Texture2D textureInGame;
	public float speed = 600; //pixels per second at full pad tilt
	public bool enableLeftRight = false; //the pad may push the cursor into the left and right margins
	public float margin = 100;
	
	private Vector3 _lastMousePosition;
	
	public static bool GenericClick()
	{
		return Input.GetMouseButtonDown(0) || Input.GetKeyDown(alternateClickButton);
	}
	
	public static bool GenericDown()
	{
		return Input.GetMouseButton(0) || Input.GetKey(alternateClickButton);
	}
	
	public static bool GenericUp()
	{
		return Input.GetMouseButtonUp(0) || Input.GetKeyUp(alternateClickButton);
	}
	
	/// <summary>
	/// Activates or deactivates the cursor (it stays where it is while deactivated).
	/// </summary>
	public static void SetActive(bool a_active)
	{
		if (instance != null)
			instance.enabled = a_active;
	}
	
	public static void MoveToWorldPosition(Vector3 a_position, Camera a_camera)
	{
		mousePosition = a_camera.WorldToScreenPoint(a_position);
	}
	
	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		_lastMousePosition = Input.mousePosition;
	}
	
	private void Update()
	{
		mouseHasMoved = false;
		if (Input.mousePosition != _lastMousePosition)
		{
			_lastMousePosition = Input.mousePosition;
			mousePosition = Input.mousePosition;
			mouseHasMoved = true;
		}
		
		Vector2 pad = new Vector2(Input.GetAxis(axisArray[4]), Input.GetAxis(axisArray[5]));
		if (pad.magnitude > 0.2f)
		{
			float border = enableLeftRight ? 0 : margin;
			mousePosition += pad * speed * RealTime.deltaTime;
			mousePosition.x = Mathf.Clamp(mousePosition.x, border, Screen.width - border);
			mouseHasMoved = true;
		}
		mousePosition.x = Mathf.Clamp(mousePosition.x, 0, Screen.width);
		mousePosition.y = Mathf.Clamp(mousePosition.y, 0, Screen.height);
		
		transform.position = new Vector3(mousePosition.x / Screen.width, mousePosition.y / Screen.height, transform.position.z);
		if (guiTexture != null)
		{
			guiTexture.enabled = isCustomCursorVisible;
			guiTexture.texture = customCursorState == "InGame" ? textureInGame : textureDefault;
		}
	}
}
