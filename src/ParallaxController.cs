using UnityEngine;

public class ParallaxController : MonoBehaviour {

	public float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.position -= new Vector3 (speed, 0, 0)*Time.deltaTime;
		if (transform.position.x <= -12) {
			transform.position = new Vector3(12,0,0);
		}
		
	}
}
