using UnityEngine;

public class PointsViewController : MonoBehaviour {

	public TextMesh textpoints;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		textpoints.transform.position = new Vector2 (transform.position.x, transform.position.y);
	}

	public void setScore(int valor){
		textpoints.text = valor.ToString ();
	}
}
