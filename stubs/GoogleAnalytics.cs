/*
 * Stand-in for the analytics plug-in: instance is set when it wakes, and LogScreen prints
 * "screen NAME" instead of sending the screen anywhere.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {

	public static GoogleAnalytics instance;

	void Awake () {
		instance = this;
	}

	public void LogScreen (string title) {
		Engine.Print("screen " + title);
	}
}
