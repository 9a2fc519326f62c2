using UnityEngine;

public class Utils {
	
	/// <summary>
	/// The width / height of an aspect ratio; None is the screen's own.
	/// </summary>
	public static float ConvertRatio(Cutscene.AspectRatio a_ratio) {
		switch(a_ratio) {
			case Cutscene.AspectRatio.Ratio4_3:
				return 4f/3f;
			case Cutscene.AspectRatio.Ratio16_10:
				return 16f/10f;
			case Cutscene.AspectRatio.Ratio16_9:
				return 16f/9f;
			case Cutscene.AspectRatio.Ratio235_1:
				return 2.35f;
			default:
				return (float)Screen.width/(float)Screen.height;
		}
	}
}
