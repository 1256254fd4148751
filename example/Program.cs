/*
 * The start: plays the Unity player's part. It loads "logo", then reads commands, one a line:
 * "wait S" plays S seconds, "tap X Y" taps the world point, "escape" presses Escape and "show"
 * prints the level's name and each active object with its x, y and text.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	public static void Main () {
		Levels.Register();
		PlayerPrefs.file = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "dragon", "settings.txt");
		Engine.Load("logo");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words[0] == "wait") {
				Engine.Run(Number(words[1]));
			} else if (words[0] == "tap") {
				Engine.Tap(Number(words[1]), Number(words[2]));
			} else if (words[0] == "escape") {
				Engine.Press(KeyCode.Escape);
			} else if (words[0] == "show") {
				Show();
			}
		}
	}

	static float Number (string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Show () {
		Console.WriteLine(Application.loadedLevelName);
		foreach (GameObject go in Engine.objects) {
			if (go.activeInHierarchy) {
				TextMesh text = go.GetComponent<TextMesh>();
				Vector3 p = go.transform.position;
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} {1:0.##} {2:0.##}{3}", go.name, p.x, p.y, text == null ? "" : " " + text.text));
			}
		}
	}
}
