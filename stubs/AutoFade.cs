/*
 * Stand-in for the fade-and-load plug-in script: LoadLevel loads the level. The fade itself is
 * drawing, which nothing here does.
 */
using UnityEngine;

public class AutoFade : MonoBehaviour {

	public static void LoadLevel (string level, float fadeOutTime, float fadeInTime, Color color) {
		Application.LoadLevel(level);
	}
}
