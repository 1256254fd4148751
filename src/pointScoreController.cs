/*
 * Shows either the saved round score or the best score on a text mesh, chosen by the best flag.
 */
using UnityEngine;

public class pointScoreController : MonoBehaviour {

	public TextMesh pointscore;
	public bool best;

	void Start () {
		if (!best) {
			pointscore.text = PlayerPrefs.GetInt ("scoreRound").ToString ();
		} else {
			pointscore.text = PlayerPrefs.GetInt ("bestScore").ToString ();
		}
	}
	
	void Update () {
	
	}
}
