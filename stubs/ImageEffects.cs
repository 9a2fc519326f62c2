// Stand-in for the image effects of Unity's standard assets (ImageEffectBase, ColorCorrectionEffect, SunShafts): the settings
// the project gives them, kept as state on the camera. Nothing is drawn.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
}

public class ColorCorrectionEffect : ImageEffectBase
{
	public Texture textureRamp;
}

public class SunShafts : MonoBehaviour { }
