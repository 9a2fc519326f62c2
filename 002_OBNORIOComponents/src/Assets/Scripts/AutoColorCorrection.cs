/*
 * Watches the loaded level name in LateUpdate. When it changes, the component takes the first item
 * whose LevelName matches and gives each named camera object a ColorCorrectionEffect using the
 * shared shader and that item's ramp, adding the effect where it is missing. The object persists
 * across loads, so it sees every level change.
 */
using UnityEngine;

public class AutoColorCorrection : MonoBehaviour {
	
	public Shader ColorShader;
	public AutoColorCorrectionItem[] colorCorrections;
	public string[] camerasName;
	/// <summary>
	/// Starts empty so the first LateUpdate runs the lookup.
	/// </summary>
	string _levelName = string.Empty;
	void LateUpdate()
	{
		
		if(_levelName != Application.loadedLevelName)
		{
			_levelName = Application.loadedLevelName;
			for(int i = 0 ; i < colorCorrections.Length; ++i)
			{
				if(colorCorrections[i].LevelName == _levelName)
				{
					for(int j = 0 ; j < camerasName.Length; ++j)
					{
						if(camerasName[j] != string.Empty)
						{
							GameObject go = Reference.Find(camerasName[j]);
							if(go != null && go.camera != null)
							{	
								ColorCorrectionEffect col = go.camera.GetComponent<ColorCorrectionEffect>();
								if(col == null)
								{
									col = go.AddComponent<ColorCorrectionEffect>();
								}
								col.shader = ColorShader;
								col.textureRamp = colorCorrections[i].Ramp;
							}
						}
					}
					// Only the first matching item is applied, even if more items share the level
					// name.
					break;
				}
			}
		}
	}
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
[System.Serializable]
public class AutoColorCorrectionItem
{
	public string LevelName;
	public Texture2D Ramp;
}
